/*
 * Carries a result code and an optional reward struct over a Thrift protocol. Each property setter
 * raises a matching flag in __isset, and Write emits only flagged fields, so a value never
 * assigned is left off the wire. Read assigns through those setters, so a decoded object writes
 * back the fields it received. The nested reward is handled by its own Read and Write.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class PondFishingContestRewardInfoAck : AckBase, TBase
  {
    private PondFishingContestResult _Result;
    private AvatarPondFishingContestReward _Reward;

    public PondFishingContestResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        this._Result = value;
      }
    }

    public AvatarPondFishingContestReward Reward
    {
      get
      {
        return _Reward;
      }
      set
      {
        __isset.Reward = true;
        this._Reward = value;
      }
    }

    /// <summary>
    /// One flag per field; all start false, and only the property setters turn them on.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool Reward;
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
                // The int is cast without a range check, so a code unknown to
                // PondFishingContestResult is kept as its raw number.
                Result = (PondFishingContestResult)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                // A fresh reward replaces any earlier one, so if field 2 appears twice the last
                // copy wins.
                Reward = new AvatarPondFishingContestReward();
                Reward.Read(ip);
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
        TStruct struc = new TStruct("PondFishingContestRewardInfoAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // Setting the reward to null still raises its flag, so this null test is what stops Write
        // being called on nothing; such a reward is simply omitted.
        if (Reward != null && __isset.Reward)
        {
          field.Name = "Reward";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          Reward.Write(op);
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
