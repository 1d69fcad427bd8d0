/*
 * Carries a box number, an integer value and a BingoBoxState, and serializes them as three
 * optional i32 fields with IDs 1 to 3. Setters raise flags in Isset, and Write emits only flagged
 * fields. As a result, a field left at its default of 0 is omitted unless it was explicitly
 * assigned. The enum travels as its underlying integer, cast on both sides.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class BingoChangeBoxState : TBase
  {
    private int _BoxNo;
    private int _Value;
    private BingoBoxState _BoxState;

    public int BoxNo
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

    /// <summary>
    /// One flag per property, set only by the property setters, which Read also uses, so received
    /// fields count as assigned.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool BoxNo;
      public bool Value;
      public bool BoxState;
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
                // Going through the setter means a received 0 is still marked set and is written
                // back, unlike a BoxNo that was never assigned.
                BoxNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                Value = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                // The integer is cast to the enum without a range check, so a number with no named
                // BingoBoxState member is kept as that raw number.
                BoxState = (BingoBoxState)ip.ReadI32();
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
        TStruct struc = new TStruct("BingoChangeBoxState");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Value types have no null check here; the flag alone decides, so BoxNo = 0 assigned
        // explicitly is written while an unassigned BoxNo is left out.
        if (__isset.BoxNo)
        {
          field.Name = "BoxNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(BoxNo);
          op.WriteFieldEnd();
        }
        if (__isset.Value)
        {
          field.Name = "Value";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(Value);
          op.WriteFieldEnd();
        }
        if (__isset.BoxState)
        {
          field.Name = "BoxState";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          // The enum is written as its underlying int with wire type I32, matching the I32 check
          // in Read's case 3.
          op.WriteI32((int)BoxState);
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
