/*
 * Asks for a shop upgrade by shop number, serialized as a Thrift struct with a single optional I32
 * field. Setting ShopNo marks it for Write, and Read assigns it through the setter when field 1
 * arrives as an I32.
 */
using System;

using Thrift.Protocol;

namespace QuavaRix
{
  public class ShopUpgradeReq : ReqBase, TBase
  {
    private int _ShopNo;

    /// <summary>
    /// Without an assignment the flag stays false and Write sends only the stop marker, so the
    /// receiver sees no ShopNo at all.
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
              if (field.Type == TType.I32) {
                // Reading through the property rather than the field sets the flag, so a decoded
                // request re-encodes with ShopNo present.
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
        TStruct struc = new TStruct("ShopUpgradeReq");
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
