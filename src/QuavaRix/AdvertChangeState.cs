/*
 * Holds one advert's state update, an int advert id and a reward time, and converts it to and from
 * the Thrift wire form. Each property setter records in __isset that its value was assigned. Read
 * assigns through those setters, and Write emits only the fields that are flagged, so a value
 * never assigned is left out rather than sent as zero. The reward time travels as a 64-bit tick
 * count.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  /// <summary>
  /// 広告状態の更新
  /// </summary>
  public class AdvertChangeState : TBase
  {
    private int _AdvertRef;
    /// <summary>
    /// 広告ID
    /// </summary>
    public int AdvertRef
    {
      get
      {
        return _AdvertRef;
      }
      set
      {
        // Setting the flag is what makes Write include field 1, so assigning 0 counts as set and
        // is sent.
        __isset.AdvertRef = true;
        this._AdvertRef = value;
      }
    }

    private DateTime _WillAdvertRewardAt;
    /// <summary>
    /// 広告報酬獲得予定日時
    /// </summary>
    public DateTime WillAdvertRewardAt
    {
      get
      {
        return _WillAdvertRewardAt;
      }
      set
      {
        __isset.WillAdvertRewardAt = true;
        this._WillAdvertRewardAt = value;
      }
    }

    /// <summary>
    /// One flag per field, all false on construction, so a fresh instance writes a struct holding
    /// only the stop marker.
    /// </summary>
    private struct Isset
    {
      public bool AdvertRef;
      public bool WillAdvertRewardAt;
    }

    private Isset __isset;

    public AdvertChangeState()
    {
    }

    public void Read(TProtocol ip)
    {
      // Raises the protocol's nesting count for this struct, and the finally block lowers it again
      // even when a read throws.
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
              if (field.Type == TType.I32) {
                AdvertRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64) {
                // DateTime(long) throws ArgumentOutOfRangeException for tick counts outside
                // DateTime's range. No Kind is carried on the wire, so the rebuilt value is always
                // Unspecified.
                WillAdvertRewardAt = new DateTime(ip.ReadI64());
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
        TStruct struc = new TStruct("AdvertChangeState");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.AdvertRef) {
          field.Name = "AdvertRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(AdvertRef);
          op.WriteFieldEnd();
        }
        if (__isset.WillAdvertRewardAt) {
          field.Name = "WillAdvertRewardAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Only Ticks is written, so a Utc or Local value arrives with the same ticks but Kind
          // Unspecified.
          op.WriteI64(WillAdvertRewardAt.Ticks);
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
