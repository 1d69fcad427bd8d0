/*
 * Records a player's rank and a fame reward, keyed by a 64-bit player id, as Thrift fields 1 to 3.
 * All three are value types, so Write relies only on the presence flags that the setters raise.
 * Read assigns through those setters, which makes each decoded field present again. Fields absent
 * from the stream stay at 0 and unflagged, so they are not written back.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class PondFishingContestChangePlayerRank : TBase
  {
    private long _PlayerId;
    private int _Rank;
    private int _RewardFame;

    public long PlayerId
    {
      get
      {
        return _PlayerId;
      }
      set
      {
        __isset.PlayerId = true;
        this._PlayerId = value;
      }
    }

    public int Rank
    {
      get
      {
        return _Rank;
      }
      set
      {
        // A Rank of 0 assigned through the setter is still sent, so on the wire an explicit 0
        // differs from an absent rank.
        __isset.Rank = true;
        this._Rank = value;
      }
    }

    public int RewardFame
    {
      get
      {
        return _RewardFame;
      }
      set
      {
        __isset.RewardFame = true;
        this._RewardFame = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool PlayerId;
      public bool Rank;
      public bool RewardFame;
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
              // PlayerId travels as I64, while Rank and RewardFame travel as I32. A field with a
              // mismatched wire type is skipped rather than converted.
              if (field.Type == TType.I64)
              {
                PlayerId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                Rank = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                RewardFame = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // Unknown IDs are skipped, so fields sent beside these three do not break decoding.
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
        TStruct struc = new TStruct("PondFishingContestChangePlayerRank");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Fields go out in ID order 1, 2, 3. For PlayerId 42, Rank 1 and no reward, Write emits
        // fields 1 and 2 and then the stop marker.
        if (__isset.PlayerId)
        {
          field.Name = "PlayerId";
          field.Type = TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI64(PlayerId);
          op.WriteFieldEnd();
        }
        if (__isset.Rank)
        {
          field.Name = "Rank";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(Rank);
          op.WriteFieldEnd();
        }
        if (__isset.RewardFame)
        {
          field.Name = "RewardFame";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(RewardFame);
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
