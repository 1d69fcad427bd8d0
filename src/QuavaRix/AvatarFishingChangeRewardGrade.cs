/*
 * Carries two int values as a Thrift struct: RewardGrade under field ID 1 and RewardSize under ID
 * 2. AvatarFishingChangeBase reads and writes it as its field 2. Read stores values through the
 * setters and Write checks the resulting Isset flags, so a round trip reproduces exactly the
 * fields that were present.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AvatarFishingChangeRewardGrade : TBase
  {
    private int _RewardGrade;
    private int _RewardSize;

    public int RewardGrade
    {
      get
      {
        return _RewardGrade;
      }
      set
      {
        __isset.RewardGrade = true;
        this._RewardGrade = value;
      }
    }

    public int RewardSize
    {
      get
      {
        return _RewardSize;
      }
      set
      {
        __isset.RewardSize = true;
        this._RewardSize = value;
      }
    }

    /// <summary>
    /// No member exposes these flags. Outside code cannot tell a RewardSize of 0 that was received
    /// from one never set, because both read back as 0.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool RewardGrade;
      public bool RewardSize;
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
          // A known ID with the wrong type falls through to Skip. For example, RewardGrade sent as
          // I64 is read past and dropped, and the loop moves on to the next header.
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
                RewardGrade = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                RewardSize = ip.ReadI32();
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
        TStruct struc = new TStruct("AvatarFishingChangeRewardGrade");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.RewardGrade)
        {
          field.Name = "RewardGrade";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(RewardGrade);
          op.WriteFieldEnd();
        }
        if (__isset.RewardSize)
        {
          field.Name = "RewardSize";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(RewardSize);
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
