/*
 * Serialises a reward change made of two integers, GoalAchieveEventRef and RewardStep, as Thrift
 * I32 fields 1 and 2. Setters record presence, and Read fills the properties through those setters
 * while skipping unknown or mistyped fields. Write sends only what was recorded, so an object read
 * from a stream writes back the same set of recognised fields it received.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class GoalAchieveEventChangeReward : TBase
  {
    private int _GoalAchieveEventRef;
    private int _RewardStep;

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

    /// <summary>
    /// Both flags start false, so a new instance writes only the Stop marker.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool GoalAchieveEventRef;
      public bool RewardStep;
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
                GoalAchieveEventRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                RewardStep = ip.ReadI32();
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
          // Called after every field, skipped ones included, so each field is closed before the
          // next ReadFieldBegin.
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
        TStruct struc = new TStruct("GoalAchieveEventChangeReward");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // An explicit GoalAchieveEventRef or RewardStep of 0 is still sent, because the flag, not
        // the value, gates each write.
        if (__isset.GoalAchieveEventRef)
        {
          field.Name = "GoalAchieveEventRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(GoalAchieveEventRef);
          op.WriteFieldEnd();
        }
        if (__isset.RewardStep)
        {
          field.Name = "RewardStep";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(RewardStep);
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
