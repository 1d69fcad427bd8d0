/*
 * Describes a letter with a number, a GrPos position, a LetterState and a removal time, encoded as
 * Thrift fields 1 to 4. Setters flag each field as present, and Write emits only flagged fields,
 * dropping a null position. Read fills the fields by id and skips unknown or mistyped ones. The
 * removal time travels as a 64-bit tick count, so both sides must agree on the DateTime tick
 * scale.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class Letter : TBase
  {
    private int _LetterNo;
    private GrPos _Pos;
    private LetterState _State;
    /// <summary>
    /// A DateTime has no null state, so an unset time reads as DateTime's default until field 4
    /// arrives.
    /// </summary>
    private DateTime _WillRemoveAt;

    public int LetterNo
    {
      get
      {
        return _LetterNo;
      }
      set
      {
        __isset.LetterNo = true;
        this._LetterNo = value;
      }
    }

    public GrPos Pos
    {
      get
      {
        return _Pos;
      }
      set
      {
        __isset.Pos = true;
        this._Pos = value;
      }
    }

    public LetterState State
    {
      get
      {
        return _State;
      }
      set
      {
        __isset.State = true;
        this._State = value;
      }
    }

    public DateTime WillRemoveAt
    {
      get
      {
        return _WillRemoveAt;
      }
      set
      {
        __isset.WillRemoveAt = true;
        this._WillRemoveAt = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool LetterNo;
      public bool Pos;
      public bool State;
      public bool WillRemoveAt;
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
                LetterNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                Pos = new GrPos();
                Pos.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                // The integer is cast to LetterState without checking that it names a member.
                State = (LetterState)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I64)
              {
                // The 64-bit value is used as DateTime ticks, counted in 100-nanosecond units from
                // year 1, and the resulting Kind is Unspecified. A negative or too-large count
                // makes the constructor throw.
                WillRemoveAt = new DateTime(ip.ReadI64());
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
        TStruct struc = new TStruct("Letter");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Fields are written in id order, 1 to 4, and each is guarded by its own flag.
        if (__isset.LetterNo)
        {
          field.Name = "LetterNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(LetterNo);
          op.WriteFieldEnd();
        }
        // A position that is flagged but null is left out rather than written as an empty struct.
        if (Pos != null && __isset.Pos)
        {
          field.Name = "Pos";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          Pos.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.State)
        {
          field.Name = "State";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32((int)State);
          op.WriteFieldEnd();
        }
        if (__isset.WillRemoveAt)
        {
          field.Name = "WillRemoveAt";
          field.Type = TType.I64;
          field.ID = 4;
          op.WriteFieldBegin(field);
          // Ticks carries no Kind, so a local time and a UTC time with the same clock reading
          // encode identically. For example, one second after midnight of year 1 is 10,000,000
          // ticks.
          op.WriteI64(WillRemoveAt.Ticks);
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
