/*
 * Carries three int values and an expiry time as a Thrift struct. The expiry crosses the wire as a
 * 64-bit tick count, since the protocol offers no date type. Read rebuilds it with the
 * DateTime(long) constructor and Write sends DateTime.Ticks, so the round trip keeps the instant
 * to the tick but not the DateTimeKind. As elsewhere, setters flag their fields and Write sends
 * only flagged ones.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AvatarGoalAchieveEvent : TBase
  {
    private int _RewardStep;
    private int _ActionValue;
    private int _GoalAchieveEventRef;
    /// <summary>
    /// Holds DateTime.MinValue, 0 ticks, until set. If ExpireAt is never assigned, Write leaves it
    /// out instead of sending 0.
    /// </summary>
    private DateTime _ExpireAt;

    public int RewardStep
    {
      get
      {
        return _RewardStep;
      }
      set
      {
        __isset.RewardStep = true;
        this._RewardStep = value;
      }
    }

    public int ActionValue
    {
      get
      {
        return _ActionValue;
      }
      set
      {
        __isset.ActionValue = true;
        this._ActionValue = value;
      }
    }

    public int GoalAchieveEventRef
    {
      get
      {
        return _GoalAchieveEventRef;
      }
      set
      {
        __isset.GoalAchieveEventRef = true;
        this._GoalAchieveEventRef = value;
      }
    }

    public DateTime ExpireAt
    {
      get
      {
        return _ExpireAt;
      }
      set
      {
        __isset.ExpireAt = true;
        this._ExpireAt = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool RewardStep;
      public bool ActionValue;
      public bool GoalAchieveEventRef;
      public bool ExpireAt;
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
                RewardStep = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                ActionValue = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                GoalAchieveEventRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              // Only an I64 header is accepted here. A negative tick count or one above
              // DateTime.MaxValue.Ticks makes the constructor throw ArgumentOutOfRangeException.
              // Read then exits through its finally block, and fields decoded before this one are
              // already assigned.
              if (field.Type == TType.I64)
              {
                // The result always has DateTimeKind.Unspecified, whatever kind the writer's value
                // had. ToUniversalTime would then shift it as if it were local time.
                ExpireAt = new DateTime(ip.ReadI64());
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
        TStruct struc = new TStruct("AvatarGoalAchieveEvent");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.RewardStep)
        {
          field.Name = "RewardStep";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(RewardStep);
          op.WriteFieldEnd();
        }
        if (__isset.ActionValue)
        {
          field.Name = "ActionValue";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(ActionValue);
          op.WriteFieldEnd();
        }
        if (__isset.GoalAchieveEventRef)
        {
          field.Name = "GoalAchieveEventRef";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(GoalAchieveEventRef);
          op.WriteFieldEnd();
        }
        if (__isset.ExpireAt)
        {
          field.Name = "ExpireAt";
          field.Type = TType.I64;
          field.ID = 4;
          op.WriteFieldBegin(field);
          // Ticks are 100-nanosecond units, so one second past DateTime.MinValue is sent as
          // 10000000, with no time zone attached.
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
