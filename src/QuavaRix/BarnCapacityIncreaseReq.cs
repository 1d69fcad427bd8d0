/*
 * Carries one optional 32-bit integer, WareHouseRef, as a Thrift struct. Assigning the property
 * marks it present, Write emits field 1 only when it is marked, and Read fills it from field 1
 * when the wire type is I32 and skips every other field.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class BarnCapacityIncreaseReq : ReqBase, TBase
  {
    private int _WareHouseRef;

    public int WareHouseRef
    {
      get
      {
        return _WareHouseRef;
      }
      set
      {
        // Write checks this flag, so a value left at its default of 0 is never sent, while an
        // explicitly assigned 0 is.
        __isset.WareHouseRef = true;
        this._WareHouseRef = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool WareHouseRef;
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
          switch (field.ID)
          {
            case 1:
              // A field 1 that arrives with another wire type is skipped rather than converted, so
              // WareHouseRef and its flag stay as they were.
              if (field.Type == TType.I32)
              {
                WareHouseRef = ip.ReadI32();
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
        TStruct struc = new TStruct("BarnCapacityIncreaseReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.WareHouseRef)
        {
          field.Name = "WareHouseRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(WareHouseRef);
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
