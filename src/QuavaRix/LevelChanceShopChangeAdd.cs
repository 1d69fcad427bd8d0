/*
 * Holds a sale item reference and an expiry time, and converts them to and from a Thrift struct,
 * carrying the time as an I64 tick count. The setters flag each field, Write emits only flagged
 * fields, and Read rebuilds them through the setters while skipping unknown IDs and mismatched
 * types.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;


namespace QuavaRix
{
  /// <summary>
  /// 机会商店变更添加
  /// </summary>
  public class LevelChanceShopChangeAdd : TBase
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
        __isset.SaleItemRef = true;
        this._SaleItemRef = value;
      }
    }

    private DateTime _ExpireAt;
    /// <summary>
    /// 过期时间
    /// </summary>
    public DateTime ExpireAt
    {
      get {
        return _ExpireAt;
      }
      set {
        __isset.ExpireAt = true;
        // Leaving ExpireAt at default(DateTime) keeps it unflagged and unwritten. Assigning that
        // same value explicitly flags it and sends 0 ticks.
        this._ExpireAt = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool SaleItemRef;
      public bool ExpireAt;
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
                SaleItemRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64) {
                // The ticks become a DateTime with Kind Unspecified, so whether the sender marked
                // the time as UTC or local is not restored. A count outside the DateTime range
                // throws ArgumentOutOfRangeException. For example, 864,000,000,000 ticks is
                // exactly one day past DateTime.MinValue.
                ExpireAt = new DateTime(ip.ReadI64());
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              // Unknown fields are skipped, so a sender with extra fields can still be read.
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
        TStruct struc = new TStruct("LevelChanceShopChangeAdd");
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
        // Only the flag is checked, because DateTime is a value type and cannot be null.
        if (__isset.ExpireAt) {
          field.Name = "ExpireAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Ticks count 100-nanosecond units, so the instant comes back to the exact tick but
          // without its Kind.
          op.WriteI64(ExpireAt.Ticks);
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
