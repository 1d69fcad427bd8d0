/*
 * Holds a sale item reference and an expiry time for a collect change, and converts them to and
 * from a Thrift struct. The time travels as I64 ticks in field 2, and the reference as I32 in
 * field 1. Setters flag fields, Write emits only flagged ones, and Read restores them through the
 * setters while skipping anything unexpected.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;


namespace QuavaRix
{
  /// <summary>
  /// 机会商店变更收回
  /// </summary>
  public class LevelChanceShopChangeCollect : TBase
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
        // Any assignment flags the field, so an explicit 0 is written rather than left out.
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
        // A DateTime is never null, so this flag is the only thing that decides whether field 2 is
        // written.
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
                // DateTime(long) produces Kind Unspecified, and it throws
                // ArgumentOutOfRangeException for tick counts outside the range DateTime can hold.
                // For example, 0 ticks reads back as DateTime.MinValue, with the flag set.
                ExpireAt = new DateTime(ip.ReadI64());
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // Called for every field, whether it was read or skipped, to keep the framing aligned.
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
        TStruct struc = new TStruct("LevelChanceShopChangeCollect");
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
        if (__isset.ExpireAt) {
          field.Name = "ExpireAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Only the tick count is sent, so two values that differ only in Kind write identical
          // bytes.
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
