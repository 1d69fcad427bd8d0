/*
 * Describes one box of a bingo card as a Thrift struct of seven optional fields: a state and an
 * action stored as enums, a 16-bit box number, and four 32-bit integers for goal, coin reward,
 * experience reward and value. Each setter marks its field present. Write emits the present fields
 * in ID order 1 through 7, and Read fills fields as they arrive, in any order. Bingo creates and
 * reads these instances when it decodes its box list.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class BingoBox : TBase
  {
    private BingoBoxState _BoxState;
    private QuavaRix.Blueprint.BingoAction _Action;
    private short _BoxNo;
    private int _GoalValue;
    private int _RewardCoin;
    private int _RewardExp;
    private int _Value;

    public BingoBoxState BoxState
    {
      get
      {
        return _BoxState;
      }
      set
      {
        __isset.BoxState = true;
        this._BoxState = value;
      }
    }

    public QuavaRix.Blueprint.BingoAction Action
    {
      get
      {
        return _Action;
      }
      set
      {
        __isset.Action = true;
        this._Action = value;
      }
    }

    public short BoxNo
    {
      get
      {
        return _BoxNo;
      }
      set
      {
        __isset.BoxNo = true;
        this._BoxNo = value;
      }
    }

    public int GoalValue
    {
      get
      {
        return _GoalValue;
      }
      set
      {
        __isset.GoalValue = true;
        this._GoalValue = value;
      }
    }

    public int RewardCoin
    {
      get
      {
        return _RewardCoin;
      }
      set
      {
        __isset.RewardCoin = true;
        this._RewardCoin = value;
      }
    }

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
    /// Each property has one flag. The flags start false and are only ever set to true, either by
    /// the setters or by Read, which assigns through them.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool BoxState;
      public bool Action;
      public bool BoxNo;
      public bool GoalValue;
      public bool RewardCoin;
      public bool RewardExp;
      public bool Value;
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
              // Enums travel as I32, and the cast keeps any integer, so a number with no named
              // BingoBoxState member is stored as it is rather than rejected.
              if (field.Type == TType.I32)
              {
                BoxState = (BingoBoxState)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                // Action uses the BingoAction enum from the Blueprint namespace and is converted
                // the same way, with no check that the number is a defined member.
                Action = (QuavaRix.Blueprint.BingoAction)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              // BoxNo is expected as I16, unlike the I32 fields around it, so an I32 sent as field
              // 3 is skipped and BoxNo keeps its earlier value.
              if (field.Type == TType.I16)
              {
                BoxNo = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32)
              {
                GoalValue = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I32)
              {
                RewardCoin = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I32)
              {
                RewardExp = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.I32)
              {
                Value = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // IDs outside 1 to 7 are skipped along with their whole contents, so the loop stays
            // aligned on the next field header.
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
        TStruct struc = new TStruct("BingoBox");
        op.WriteStructBegin(struc);
        // One TField is reused, and each block overwrites Name, Type and ID before passing it to
        // WriteFieldBegin.
        TField field = new TField();
        if (__isset.BoxState)
        {
          field.Name = "BoxState";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // The enum is written as its underlying integer, the inverse of the cast in Read, so a
          // round trip keeps even undefined values.
          op.WriteI32((int)BoxState);
          op.WriteFieldEnd();
        }
        if (__isset.Action)
        {
          field.Name = "Action";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Action);
          op.WriteFieldEnd();
        }
        if (__isset.BoxNo)
        {
          field.Name = "BoxNo";
          // This wire type must match Read's I16 check for field 3, or the receiving side skips
          // the value.
          field.Type = TType.I16;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI16(BoxNo);
          op.WriteFieldEnd();
        }
        if (__isset.GoalValue)
        {
          field.Name = "GoalValue";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(GoalValue);
          op.WriteFieldEnd();
        }
        if (__isset.RewardCoin)
        {
          field.Name = "RewardCoin";
          field.Type = TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI32(RewardCoin);
          op.WriteFieldEnd();
        }
        if (__isset.RewardExp)
        {
          field.Name = "RewardExp";
          field.Type = TType.I32;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI32(RewardExp);
          op.WriteFieldEnd();
        }
        if (__isset.Value)
        {
          field.Name = "Value";
          field.Type = TType.I32;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteI32(Value);
          op.WriteFieldEnd();
        }
        // The stop field is written even when no flags are set, which yields an empty struct that
        // Read decodes back to all defaults.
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
