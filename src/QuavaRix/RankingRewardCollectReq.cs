/*
 * Holds the request to collect a ranking reward: a period, a category and a turn id, sent as a
 * Thrift struct with the same flag-tracking scheme as the ack. Setters raise Isset flags, and
 * Write emits only flagged fields in ID order. Read assigns through the setters and skips unknown
 * or mistyped fields.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class RankingRewardCollectReq : ReqBase, TBase
  {
    private QuavaRix.Blueprint.RankingPeriod _Period;
    private QuavaRix.Blueprint.RankingCategory _Category;
    private long _TurnId;

    public QuavaRix.Blueprint.RankingPeriod Period
    {
      get
      {
        return _Period;
      }
      set
      {
        __isset.Period = true;
        this._Period = value;
      }
    }

    public QuavaRix.Blueprint.RankingCategory Category
    {
      get
      {
        return _Category;
      }
      set
      {
        __isset.Category = true;
        this._Category = value;
      }
    }

    public long TurnId
    {
      get
      {
        return _TurnId;
      }
      set
      {
        __isset.TurnId = true;
        this._TurnId = value;
      }
    }

    /// <summary>
    /// All three members are value types, so Write has no null checks. A field the caller never
    /// assigned is omitted entirely rather than sent as zero, which lets the receiver tell an unset
    /// TurnId from a TurnId of 0.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Period;
      public bool Category;
      public bool TurnId;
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
                // Both enum casts accept any 32-bit value, so a number with no named member is
                // kept and echoed back by Write unchanged.
                Period = (QuavaRix.Blueprint.RankingPeriod)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                Category = (QuavaRix.Blueprint.RankingCategory)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              // TurnId must arrive as a 64-bit integer. If it arrives as I32, the type check fails
              // and the field is skipped, leaving TurnId at its prior value and flag rather than
              // widening it.
              if (field.Type == TType.I64)
              {
                TurnId = ip.ReadI64();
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
        TStruct struc = new TStruct("RankingRewardCollectReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Period)
        {
          field.Name = "Period";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Period);
          op.WriteFieldEnd();
        }
        if (__isset.Category)
        {
          field.Name = "Category";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Category);
          op.WriteFieldEnd();
        }
        if (__isset.TurnId)
        {
          field.Name = "TurnId";
          field.Type = TType.I64;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI64(TurnId);
          op.WriteFieldEnd();
        }
        // With no flags set, the output is only the struct framing and this stop marker.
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
