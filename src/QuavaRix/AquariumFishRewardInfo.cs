/*
 * Holds a float FishRewardPerTime, a DateTime FishRewardStartAt and an integer RemainFishReward,
 * and converts them to and from a Thrift struct with fields 1 (double), 2 (i64) and 3 (i32).
 * Setters flag each field in __isset, and Write emits only flagged ones. It has no base class and
 * appears as a nested struct inside the acknowledgement messages, whose Read and Write call its
 * Read and Write between their own field begin and end.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AquariumFishRewardInfo : TBase
  {
    /// <summary>
    /// Stored as a float but carried as a Thrift double; widening on write is exact, so a value
    /// written and read back here is unchanged.
    /// </summary>
    private float _FishRewardPerTime;
    private DateTime _FishRewardStartAt;
    private int _RemainFishReward;

    public float FishRewardPerTime
    {
      get
      {
        return _FishRewardPerTime;
      }
      set
      {
        __isset.FishRewardPerTime = true;
        this._FishRewardPerTime = value;
      }
    }

    public DateTime FishRewardStartAt
    {
      get
      {
        return _FishRewardStartAt;
      }
      set
      {
        __isset.FishRewardStartAt = true;
        this._FishRewardStartAt = value;
      }
    }

    public int RemainFishReward
    {
      get
      {
        return _RemainFishReward;
      }
      set
      {
        __isset.RemainFishReward = true;
        this._RemainFishReward = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool FishRewardPerTime;
      public bool FishRewardStartAt;
      public bool RemainFishReward;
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
              if (field.Type == TType.Double)
              {
                // Narrowing to float rounds any double with more precision than a float holds, and
                // a double beyond float's range becomes infinity; for example, 0.1 read here
                // becomes 0.100000001490116.
                FishRewardPerTime = (float)ip.ReadDouble();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64)
              {
                // Ticks count 100-nanosecond intervals; a value outside 0 to
                // DateTime.MaxValue.Ticks throws here, and the result has Kind Unspecified
                // whatever kind was written.
                FishRewardStartAt = new DateTime(ip.ReadI64());
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                RemainFishReward = ip.ReadI32();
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
        TStruct struc = new TStruct("AquariumFishRewardInfo");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.FishRewardPerTime)
        {
          field.Name = "FishRewardPerTime";
          field.Type = TType.Double;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteDouble(FishRewardPerTime);
          op.WriteFieldEnd();
        }
        if (__isset.FishRewardStartAt)
        {
          field.Name = "FishRewardStartAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Only Ticks are written, so a Utc or Local kind is lost and the reader gets the same
          // clock reading with Kind Unspecified.
          op.WriteI64(FishRewardStartAt.Ticks);
          op.WriteFieldEnd();
        }
        if (__isset.RemainFishReward)
        {
          field.Name = "RemainFishReward";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(RemainFishReward);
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
