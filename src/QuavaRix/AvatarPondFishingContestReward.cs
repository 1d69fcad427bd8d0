/*
 * Carries a rank together with experience and fame amounts, all 32-bit integers under Thrift IDs 1
 * to 3. Read loops over incoming fields until the Stop marker and routes each one by ID. Write
 * emits, in ID order, each field whose setter has run, then the Stop marker that Read relies on to
 * end its loop.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AvatarPondFishingContestReward : TBase
  {
    private int _RewardExp;
    private int _Rank;
    private int _RewardFame;

    public int RewardExp
    {
      get
      {
        return _RewardExp;
      }
      set
      {
        __isset.RewardExp = true;
        this._RewardExp = value;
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

    /// <summary>
    /// The flags track assignment, not value: setting Rank to 0 marks it present, and Write then
    /// sends it.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool RewardExp;
      public bool Rank;
      public bool RewardFame;
    }

    /// <summary>
    /// Read does not clear earlier state, so on a reused instance a field missing from the input
    /// keeps its old value and its flag.
    /// </summary>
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
                // If field 1 appears twice, each read overwrites the previous one and the last
                // value wins.
                RewardExp = ip.ReadI32();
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
        TStruct struc = new TStruct("AvatarPondFishingContestReward");
        op.WriteStructBegin(struc);
        // One TField is reused for every field, and each block sets Name, Type and ID again before
        // WriteFieldBegin, so nothing carries over between fields.
        TField field = new TField();
        if (__isset.RewardExp)
        {
          field.Name = "RewardExp";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(RewardExp);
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
        // The Stop marker is written even when no field is set. The result is a struct holding
        // only a Stop marker, which Read accepts, leaving every flag false.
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
