/*
 * Describes one accumulation event entry: an event reference, a period, a category, a Value, a
 * reward step number and a currency, sent as fields 1 to 6 of a Thrift struct. Period, Category
 * and Money are enums from QuavaRix.Blueprint that travel as plain I32 values, cast to the enum on
 * read and to int on write. Each setter flags its field. Read assigns through the setters only
 * when the ID and the wire type match, and Write emits only the flagged fields, in ID order.
 */
using Thrift.Protocol;

namespace QuavaRix
{

  public class AvatarMoneyAccumulationEvent : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    private int _MoneyAccumulationEventRef;
    private QuavaRix.Blueprint.MoneyAccumulationEventPeriod _Period;
    private QuavaRix.Blueprint.MoneyAccumulationEventCategory _Category;
    private int _Value;
    private short _RewardStepNo;
    private QuavaRix.Blueprint.MoneyAccumulationEventMoney _Money;
    /// <summary>
    /// There are six flags, one per property, and each is independent of the others.
    /// </summary>
    private Isset __isset;

    public AvatarMoneyAccumulationEvent()
    {
    }

    public int MoneyAccumulationEventRef
    {
      get
      {
        return _MoneyAccumulationEventRef;
      }
      set
      {
        __isset.MoneyAccumulationEventRef = true;
        this._MoneyAccumulationEventRef = value;
      }
    }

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


    public void Read (Thrift.Protocol.TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                MoneyAccumulationEventRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // The cast does no check. An int with no matching enum member is stored as that
                // raw number, and Write sends it back unchanged.
                Period = (QuavaRix.Blueprint.MoneyAccumulationEventPeriod)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // Category is sent as I32 too. A field 3 arriving as I16 or I64 is skipped, which
                // leaves Category at its default enum value of 0 and unflagged.
                Category = (QuavaRix.Blueprint.MoneyAccumulationEventCategory)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Value = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              // RewardStepNo is the only 16-bit field in this struct, so its wire type must be
              // I16, unlike the five I32 fields.
              if (field.Type == Thrift.Protocol.TType.I16) {
                RewardStepNo = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // Money is cast in the same unchecked way as Period and Category, so any int read
                // here is kept.
                Money = (QuavaRix.Blueprint.MoneyAccumulationEventMoney)ip.ReadI32();
              } else { 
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

    public void Write(Thrift.Protocol.TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("AvatarMoneyAccumulationEvent");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Fields 1 to 6 are written in ascending ID order, each only if flagged. For example, an
        // instance with only Period and Value set writes fields 2 and 4 and then the stop marker.
        if (__isset.MoneyAccumulationEventRef) {
          field.Name = "MoneyAccumulationEventRef";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(MoneyAccumulationEventRef);
          op.WriteFieldEnd();
        }
        if (__isset.Period) {
          field.Name = "Period";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // The enum is converted to its int value and sent as I32, the type Read expects for
          // field 2.
          op.WriteI32((int)Period);
          op.WriteFieldEnd();
        }
        if (__isset.Category) {
          field.Name = "Category";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Category);
          op.WriteFieldEnd();
        }
        if (__isset.Value) {
          field.Name = "Value";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(Value);
          op.WriteFieldEnd();
        }
        if (__isset.RewardStepNo) {
          field.Name = "RewardStepNo";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI16(RewardStepNo);
          op.WriteFieldEnd();
        }
        if (__isset.Money) {
          field.Name = "Money";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Money);
          op.WriteFieldEnd();
        }
        // The stop marker tells the reader's loop to end after whichever of the six fields were
        // written.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        // Lowering the depth in finally keeps the protocol's nesting counter balanced, whether
        // Write finishes normally or throws.
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset
    {
      public bool MoneyAccumulationEventRef;
      public bool Period;
      public bool Category;
      public bool Value;
      public bool RewardStepNo;
      public bool Money;
    }

  }

} // QuavaRix
