/*
 * Holds an advert reference and the time its reward becomes due, and converts both to and from a
 * Thrift field stream. Each setter raises a matching flag in __isset, and Write emits only flagged
 * fields, so a value never assigned is left out rather than sent as zero. Read fills the
 * properties through the same setters, so every field it decodes is flagged and will be written
 * again.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class Advert : TBase
  {
    private int _AdvertRef;
    private DateTime _WillAdvertRewardAt;

    public int AdvertRef
    {
      get
      {
        return _AdvertRef;
      }
      set
      {
        __isset.AdvertRef = true;
        this._AdvertRef = value;
      }
    }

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
    /// One flag per property, all false at first because the struct's fields default to false. Read
    /// never clears a flag, so reading into a used instance keeps earlier values for fields the
    /// stream lacks.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool AdvertRef;
      public bool WillAdvertRewardAt;
    }

    public void Read(TProtocol ip)
    {
      // Raised before the try and lowered in finally, so the protocol's nesting depth stays
      // balanced even when decoding throws.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          // The Stop marker ends the struct; fields before it may come in any order.
          if (field.Type == TType.Stop)
          {
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                AdvertRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64)
              {
                // The timestamp travels as DateTime ticks in 100-nanosecond units, so 10,000,000
                // becomes one second after DateTime.MinValue. The rebuilt value has Unspecified
                // kind, and ticks outside DateTime's range make the constructor throw.
                WillAdvertRewardAt = new DateTime(ip.ReadI64());
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown field IDs are skipped whole, so the fields after them still decode.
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
        TStruct struc = new TStruct("Advert");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.AdvertRef)
        {
          field.Name = "AdvertRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(AdvertRef);
          op.WriteFieldEnd();
        }
        if (__isset.WillAdvertRewardAt)
        {
          field.Name = "WillAdvertRewardAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Only Ticks is written, so the Kind of the original DateTime does not travel.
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
