/*
 * Holds one keepnet change as two optional nested structs, an add and a remove, and moves them to
 * and from a Thrift protocol stream. Each setter raises a private presence flag. Read assigns
 * through those setters. Write emits a member only when its flag is set and its value is non-null,
 * so a round trip keeps exactly the members that were present. Both Read and Write bracket their
 * work with the protocol's recursion-depth counter.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FishKeepnetChangeBase : TBase
  {
    private FishKeepnetChangeAdd _FishKeepnetChangeAdd;
    private FishKeepnetChangeRemove _FishKeepnetChangeRemove;

    public FishKeepnetChangeAdd FishKeepnetChangeAdd
    {
      get
      {
        return _FishKeepnetChangeAdd;
      }
      set
      {
        // Marks the add member present. Assigning null still sets the flag, but Write also checks
        // for null and then omits field 1.
        __isset.FishKeepnetChangeAdd = true;
        this._FishKeepnetChangeAdd = value;
      }
    }

    public FishKeepnetChangeRemove FishKeepnetChangeRemove
    {
      get
      {
        return _FishKeepnetChangeRemove;
      }
      set
      {
        __isset.FishKeepnetChangeRemove = true;
        this._FishKeepnetChangeRemove = value;
      }
    }

    /// <summary>
    /// Presence flags start false and nothing here clears them, so a member assigned once, even by
    /// Read, stays eligible for Write.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool FishKeepnetChangeAdd;
      public bool FishKeepnetChangeRemove;
    }

    public void Read(TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
          {
            break;
          }
          // Fields are matched by numeric ID, not by name, and may arrive in any order. If ID 1
          // appears twice, the later struct replaces the first.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.Struct)
              {
                FishKeepnetChangeAdd = new FishKeepnetChangeAdd();
                FishKeepnetChangeAdd.Read(ip);
              }
              else
              {
                // A field with ID 1 but a non-struct wire type is consumed and discarded so the
                // stream stays aligned, and the add member stays unassigned.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                FishKeepnetChangeRemove = new FishKeepnetChangeRemove();
                FishKeepnetChangeRemove.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // Unknown IDs are consumed and dropped, so a sender can include fields this class
              // has no property for.
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      }
      finally
      {
        // Runs even when a nested Read throws, so the shared protocol's depth counter returns to
        // its value on entry.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("FishKeepnetChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Needs both checks: the setter flags a null assignment too, and writing a null struct
        // would fail on the Write call below.
        if (FishKeepnetChangeAdd != null && __isset.FishKeepnetChangeAdd)
        {
          field.Name = "FishKeepnetChangeAdd";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          FishKeepnetChangeAdd.Write(op);
          op.WriteFieldEnd();
        }
        if (FishKeepnetChangeRemove != null && __isset.FishKeepnetChangeRemove)
        {
          field.Name = "FishKeepnetChangeRemove";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          FishKeepnetChangeRemove.Write(op);
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }
  }
}
