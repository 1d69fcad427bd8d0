/*
 * Carries the request to remove a hack in the chance shop for one sale item: one I32 field, ID 1,
 * encoded and decoded through a Thrift protocol the same way as ChanceShopOpenReq.
 */
using System;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class ChanceShopRemoveHackReq : ReqBase, TBase
  {
    private int _SaleItemRef;
    private Isset __isset;

    public ChanceShopRemoveHackReq() {
    }

    public int SaleItemRef {
      get {
        return _SaleItemRef;
      }
      set {
        // Assigning raises the flag that Write checks. Without an assignment the field is omitted
        // and a reader keeps SaleItemRef at 0.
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
          // Field ID 1 with type I32 is the only accepted field. Every other ID or type is skipped
          // so the reader keeps its place in the stream.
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
        TStruct struc = new TStruct("ChanceShopRemoveHackReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.SaleItemRef) {
          field.Name = "SaleItemRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(SaleItemRef);
          op.WriteFieldEnd();
        }
        // The stop marker follows the optional field even when nothing was written, so an empty
        // request is still a valid struct.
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
