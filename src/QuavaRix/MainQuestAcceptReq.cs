/*
 * Encodes and decodes a request to accept a main quest. The request carries a single 32-bit quest
 * reference as Thrift field 1. Its setter raises a presence flag, and Write emits the field only
 * when that flag is set. Read assigns through the same setter, and it skips unknown field IDs or a
 * field 1 that is not an I32.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class MainQuestAcceptReq : ReqBase, TBase
  {
    private int _MainQuestRef;

    public int MainQuestRef
    {
      get
      {
        return _MainQuestRef;
      }
      set
      {
        __isset.MainQuestRef = true;
        this._MainQuestRef = value;
      }
    }

    /// <summary>
    /// Since MainQuestRef is an int, the flag is what separates an explicit 0 from an absent field.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool MainQuestRef;
    }

    /// <summary>
    /// Reading stops at the Stop marker, and the recursion depth is always restored in finally.
    /// </summary>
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
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                MainQuestRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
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
        TStruct struc = new TStruct("MainQuestAcceptReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Without the flag the struct is written with no fields, just the Stop marker, and a
        // reader then sees MainQuestRef as 0 with its flag down.
        if (__isset.MainQuestRef)
        {
          field.Name = "MainQuestRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(MainQuestRef);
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
