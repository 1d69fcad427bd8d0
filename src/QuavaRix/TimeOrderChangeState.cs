/*
 * Carries an order-state enum, an expiry time and a 32-bit order reference over a Thrift protocol
 * under field IDs 1 to 3. Only assigned fields are written. Read fills fields through the setters,
 * so the flags follow whatever the input contained. The expiry travels as a 64-bit tick count
 * rather than as a structured date.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class TimeOrderChangeState : TBase
  {
    private TimeOrderState _State;
    /// <summary>
    /// Only the tick count crosses the wire, so DateTimeKind is not kept. A UTC value comes back
    /// with Kind Unspecified but the same ticks.
    /// </summary>
    private DateTime _ExpireAt;
    private int _TimeOrderRef;

    public TimeOrderState State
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

    public int TimeOrderRef
    {
      get
      {
        return _TimeOrderRef;
      }
      set
      {
        __isset.TimeOrderRef = true;
        this._TimeOrderRef = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool State;
      public bool ExpireAt;
      public bool TimeOrderRef;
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
                // The raw int32 is cast to TimeOrderState without checking that it is a defined
                // member.
                State = (TimeOrderState)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64)
              {
                // The DateTime constructor throws ArgumentOutOfRangeException for ticks below zero
                // or above DateTime.MaxValue.Ticks. Such a value aborts Read, and the finally
                // block still restores the depth counter.
                ExpireAt = new DateTime(ip.ReadI64());
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                TimeOrderRef = ip.ReadI32();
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
        TStruct struc = new TStruct("TimeOrderChangeState");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // State is a value type, so only the flag decides whether it is sent. Assigning the enum's
        // default value still causes it to be written.
        if (__isset.State)
        {
          field.Name = "State";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)State);
          op.WriteFieldEnd();
        }
        if (__isset.ExpireAt)
        {
          field.Name = "ExpireAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Ticks count 100-nanosecond intervals, so a time one hour after DateTime.MinValue is
          // written as 36000000000.
          op.WriteI64(ExpireAt.Ticks);
          op.WriteFieldEnd();
        }
        if (__isset.TimeOrderRef)
        {
          field.Name = "TimeOrderRef";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(TimeOrderRef);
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
