/*
 * Carries a partial update of one 뽑기 이벤트 as a six-field Thrift struct, which
 * MoneyAccumulationEventChangeBase nests as its field 1. Each setter flags its field. Write sends
 * only flagged fields in ID order, and Read flags what it finds, so a receiver can tell which of
 * the six values the sender supplied. Fields 1 to 3 share their IDs and wire types with the same
 * fields of MoneyAccumulationEvent, while Value and RewardStepNo appear only here.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  /// <summary>
  /// 뽑기 이벤트 일부 변화
  /// </summary>
  public class MoneyAccumulationEventChangeState : TBase
  {
    private int _MoneyAccumulationEventRef;
    private QuavaRix.Blueprint.MoneyAccumulationEventPeriod _Period;
    private QuavaRix.Blueprint.MoneyAccumulationEventCategory _Category;
    private int _Value;
    private short _RewardStepNo;
    private QuavaRix.Blueprint.MoneyAccumulationEventMoney _Money;

    /// <summary>
    /// 뽑기 이벤트 (MoneyAccumulationEventRef),int,1,I32
    /// </summary>
    public int MoneyAccumulationEventRef
    {
      get
      {
        return _MoneyAccumulationEventRef;
      }
      set
      {
        // Setting the property flags it, so a zero is sent as an explicit 0 rather than left out;
        // no member unsets a flag once it is raised.
        __isset.MoneyAccumulationEventRef = true;
        this._MoneyAccumulationEventRef = value;
      }
    }

    /// <summary>
    /// 주차/연속 (Period),MoneyAccumulationEventPeriod,2,I32
    /// </summary>
    public QuavaRix.Blueprint.MoneyAccumulationEventPeriod Period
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

    /// <summary>
    /// 유형 (Category),MoneyAccumulationEventCategory,3,I32
    /// </summary>
    public QuavaRix.Blueprint.MoneyAccumulationEventCategory Category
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

    /// <summary>
    /// 스텝 스탬프 횟수 (Value),int,4,I32
    /// </summary>
    public int Value
    {
      get
      {
        return _Value;
      }
      set
      {
        __isset.Value = true;
        this._Value = value;
      }
    }

    /// <summary>
    /// 보상 스탭 번호 (RewardStepNo),short,5,I16
    /// </summary>
    public short RewardStepNo
    {
      get
      {
        return _RewardStepNo;
      }
      set
      {
        __isset.RewardStepNo = true;
        this._RewardStepNo = value;
      }
    }

    /// <summary>
    /// 화폐 종류 (Money),MoneyAccumulationEventMoney,6,I32
    /// </summary>
    public QuavaRix.Blueprint.MoneyAccumulationEventMoney Money
    {
      get
      {
        return _Money;
      }
      set
      {
        __isset.Money = true;
        this._Money = value;
      }
    }


    /// <summary>
    /// Flags start false and are never cleared, so a reused instance keeps its earlier flags for
    /// fields missing from a later stream.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool MoneyAccumulationEventRef;
      public bool Period;
      public bool Category;
      public bool Value;
      public bool RewardStepNo;
      public bool Money;
    }

    /// <summary>
    /// Reads fields by ID until Stop; a matching ID with an unexpected wire type is skipped, which
    /// leaves that property and its flag untouched.
    /// </summary>
    public void Read (TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                MoneyAccumulationEventRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                // Any int is accepted, and the enum keeps numbers that name no member.
                Period = (QuavaRix.Blueprint.MoneyAccumulationEventPeriod)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32) {
                Category = (QuavaRix.Blueprint.MoneyAccumulationEventCategory)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32) {
                // Value is a plain I32 with no range check, so negative numbers pass through
                // unchanged.
                Value = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              // RewardStepNo must arrive as I16; if a sender writes it as I32, the field is
              // skipped here and stays unset.
              if (field.Type == TType.I16) {
                RewardStepNo = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I32) {
                Money = (QuavaRix.Blueprint.MoneyAccumulationEventMoney)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              // Unknown IDs are skipped whole, so fields added to this struct elsewhere do not
              // break the read.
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

    /// <summary>
    /// Every field here is a value type, so the flag alone decides whether a field is emitted, and
    /// there is no null or empty check as in MoneyAccumulationEvent.
    /// </summary>
    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("MoneyAccumulationEventChangeState");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.MoneyAccumulationEventRef) {
          field.Name = "MoneyAccumulationEventRef";
          field.Type = TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(MoneyAccumulationEventRef);
          oprot.WriteFieldEnd();
        }
        if (__isset.Period) {
          field.Name = "Period";
          field.Type = TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)Period);
          oprot.WriteFieldEnd();
        }
        if (__isset.Category) {
          field.Name = "Category";
          field.Type = TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)Category);
          oprot.WriteFieldEnd();
        }
        if (__isset.Value) {
          field.Name = "Value";
          field.Type = TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Value);
          oprot.WriteFieldEnd();
        }
        if (__isset.RewardStepNo) {
          field.Name = "RewardStepNo";
          field.Type = TType.I16;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(RewardStepNo);
          oprot.WriteFieldEnd();
        }
        if (__isset.Money) {
          field.Name = "Money";
          field.Type = TType.I32;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          // Money uses ID 6 here but ID 7 in MoneyAccumulationEvent, so code that maps between the
          // two structs has to match the fields by name, not by ID.
          oprot.WriteI32((int)Money);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

  }

}
