/*
 * Wraps a change to the friend list as two optional nested structs: an addition in field 1 and a
 * removal in field 2. Read and Write treat them independently, so either, both or neither may be
 * present, and nothing here enforces exactly one. Each nested struct is decoded and encoded by its
 * own Read or Write on the same protocol, and this class raises the recursion depth around the
 * whole wrapper.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FriendChangeBase : TBase
  {
    private FriendChangeAdd _FriendChangeAdd;
    private FriendChangeRemove _FriendChangeRemove;

    public FriendChangeAdd FriendChangeAdd
    {
      get
      {
        return _FriendChangeAdd;
      }
      set
      {
        __isset.FriendChangeAdd = true;
        this._FriendChangeAdd = value;
      }
    }

    public FriendChangeRemove FriendChangeRemove
    {
      get
      {
        return _FriendChangeRemove;
      }
      set
      {
        __isset.FriendChangeRemove = true;
        this._FriendChangeRemove = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool FriendChangeAdd;
      public bool FriendChangeRemove;
    }

    public void Read(TProtocol ip)
    {
      // Raising the depth before any read and lowering it in finally keeps the protocol's depth
      // count balanced, even when a nested Read throws.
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
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.Struct)
              {
                // A new FriendChangeAdd is created for every occurrence, so a repeated field 1
                // keeps only its last copy.
                FriendChangeAdd = new FriendChangeAdd();
                FriendChangeAdd.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                FriendChangeRemove = new FriendChangeRemove();
                FriendChangeRemove.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // IDs other than 1 and 2 are skipped whole, including any nested structs they
              // contain, so fields this class does not know are ignored.
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      }
      finally
      {
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("FriendChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A struct field is written only when it is non-null and flagged. A null that was assigned
        // sets the flag but is still left out.
        if (FriendChangeAdd != null && __isset.FriendChangeAdd)
        {
          field.Name = "FriendChangeAdd";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          FriendChangeAdd.Write(op);
          op.WriteFieldEnd();
        }
        // The same rule as field 1 applies: the field is left out when it is null, even if its
        // flag is set.
        if (FriendChangeRemove != null && __isset.FriendChangeRemove)
        {
          field.Name = "FriendChangeRemove";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          FriendChangeRemove.Write(op);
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
