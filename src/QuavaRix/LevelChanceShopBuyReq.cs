/*
 * Holds the sale item reference for a buy request and converts it to and from a Thrift struct with
 * a single I32 field, ID 1. The setter flags the field, Write emits it only when flagged, and Read
 * assigns it through the setter while skipping other IDs and types.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;


namespace QuavaRix
{
  /// <summary>
  /// 机会商店购买
  /// </summary>
  public class LevelChanceShopBuyReq : ReqBase, TBase
  {
    private int _SaleItemRef;
    /// <summary>
    /// 在售商品编号
    /// </summary>
    public int SaleItemRef
    {
      get {
        return _SaleItemRef;
      }
      set {
        // Setting 0 still marks the field present, so 0 is sent, not omitted.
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
                // Any 32-bit value is accepted here without a range check.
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
        // Runs even if reading fails, so the protocol's depth count is restored.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("LevelChanceShopBuyReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // An unassigned reference leaves only the stop marker in the output, and a reader then
        // sees 0 with the flag false.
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
