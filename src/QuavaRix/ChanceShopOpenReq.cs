/*
 * Carries the request to open the chance shop for one sale item: a single I32 field with ID 1,
 * which Read decodes and Write encodes through a Thrift protocol.
 */
using System;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class ChanceShopOpenReq : ReqBase, TBase
  {
    private int _SaleItemRef;
    private Isset __isset;

    public ChanceShopOpenReq() {
    }

    public int SaleItemRef {
      get {
        return _SaleItemRef;
      }
      set {
        // This flag is raised only by this setter, including when Read assigns the value. Write
        // checks it, so a request whose SaleItemRef was never assigned goes out with no field.
        __isset.SaleItemRef = true;
        this._SaleItemRef = value;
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
          // Anything other than an I32 under ID 1 is skipped. A mistyped field therefore leaves
          // SaleItemRef at 0 and unflagged, the same as when it is absent.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                SaleItemRef = ip.ReadI32();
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

    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("ChanceShopOpenReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A value of 0 is still written once assigned, because only the flag decides, not the
        // number.
        if (__isset.SaleItemRef) {
          field.Name = "SaleItemRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(SaleItemRef);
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

    private struct Isset {
      public bool SaleItemRef;
    }
  }

}
