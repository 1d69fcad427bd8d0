/*
 * Holds a water bucket count and the time it was last updated, serialised as a Thrift struct and
 * nested inside the crop-watering reply. Setters mark Isset flags, and Write sends only flagged
 * fields. The timestamp is carried as DateTime ticks in an I64 field and rebuilt from those ticks
 * on read.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FarmWaterBucketInfo : TBase
  {
    private int _FarmWaterBucketCount;
    private DateTime _FarmWaterBucketLastUpdateAt;

    public int FarmWaterBucketCount
    {
      get
      {
        return _FarmWaterBucketCount;
      }
      set
      {
        __isset.FarmWaterBucketCount = true;
        this._FarmWaterBucketCount = value;
      }
    }

    public DateTime FarmWaterBucketLastUpdateAt
    {
      get
      {
        return _FarmWaterBucketLastUpdateAt;
      }
      set
      {
        __isset.FarmWaterBucketLastUpdateAt = true;
        this._FarmWaterBucketLastUpdateAt = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool FarmWaterBucketCount;
      public bool FarmWaterBucketLastUpdateAt;
    }

    public void Read(TProtocol ip)
    {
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
              if (field.Type == TType.I32)
              {
                FarmWaterBucketCount = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64)
              {
                // The I64 becomes DateTime ticks, so 0 gives DateTime.MinValue. The Kind is always
                // Unspecified, and a tick count outside the DateTime range throws
                // ArgumentOutOfRangeException.
                FarmWaterBucketLastUpdateAt = new DateTime(ip.ReadI64());
              }
              else
              {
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
        TStruct struc = new TStruct("FarmWaterBucketInfo");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A count of 0 that was explicitly assigned is still sent, since only the flag is checked.
        if (__isset.FarmWaterBucketCount)
        {
          field.Name = "FarmWaterBucketCount";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(FarmWaterBucketCount);
          op.WriteFieldEnd();
        }
        if (__isset.FarmWaterBucketLastUpdateAt)
        {
          field.Name = "FarmWaterBucketLastUpdateAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Only Ticks is written, so any Utc or Local Kind is lost and reads back as Unspecified,
          // though the tick value itself is exact.
          op.WriteI64(FarmWaterBucketLastUpdateAt.Ticks);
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
