/*
 * Carries one shop number as a Thrift struct and converts it to and from a protocol stream. The
 * property setter records that the value was assigned, and Write emits field 1 only when it was.
 * Read fills the property back in through the setter, which sets the flag again, so a decoded
 * object writes out the same field.
 */
using System;

using Thrift.Protocol;

namespace QuavaRix
{
  public class ShopItemUpdateReq : ReqBase, TBase
  {
    private int _ShopNo;

    /// <summary>
    /// Flags default to false, so a newly created request writes an empty struct until ShopNo is
    /// assigned, even if it is assigned 0.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool ShopNo;
    }

    public int ShopNo
    {
      get
      {
        return _ShopNo;
      }
      set
      {
        __isset.ShopNo = true;
        this._ShopNo = value;
      }
    }
    public void Read (TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // A field with ID 1 but a type other than I32 is skipped rather than read, and
              // ShopNo stays unchanged.
              if (field.Type == TType.I32) {
                ShopNo = ip.ReadI32();
              } else { 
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
        TStruct struc = new TStruct("ShopItemUpdateReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.ShopNo) {
          field.Name = "ShopNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ShopNo);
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
