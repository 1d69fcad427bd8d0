/*
 * Carries a purchase request for a special-item-event sale item as a single integer reference. It
 * converts that reference to and from a Thrift protocol stream, using the same set-flag scheme as
 * the reply type.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class SpecialItemEventBuyReq : ReqBase, TBase
  {

    public SpecialItemEventBuyReq() {
    }

    private int _SaleItemRef;
    public int SaleItemRef {
      get {
        return _SaleItemRef;
      }
      set {
        // Raising the flag here lets Write tell an explicit 0 apart from a value that was never
        // assigned.
        __isset.SaleItemRef = true;
        this._SaleItemRef = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool SaleItemRef;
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
                // Only an I32 in field 1 is accepted. Any other type or ID is skipped, leaving the
                // reference at its previous value.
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
        TStruct struc = new TStruct("SpecialItemEventBuyReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // An unset reference is omitted entirely, so a reader sees no field 1 and keeps its own
        // default.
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

  }
}
