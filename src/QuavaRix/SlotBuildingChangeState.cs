/*
 * Describes a slot building's state with four optional fields: a state enum, a BuildAt timestamp,
 * and two I32 values, SlotBuildingNo and SlotBuildingRef. All are serialized with Thrift under the
 * same set-flag rules as the other structs. The DateTime travels as its Ticks count in an I64
 * field and is rebuilt from that count on read, so only the tick value round-trips.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class SlotBuildingChangeState : TBase
  {
    private SlotBuildingState _State;
    /// <summary>
    /// DateTimeKind is not sent, so a value read back always has Kind Unspecified. A UTC time
    /// written and read returns the same ticks but is no longer marked UTC.
    /// </summary>
    private DateTime _BuildAt;
    private int _SlotBuildingNo;
    private int _SlotBuildingRef;

    public SlotBuildingState State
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

    public DateTime BuildAt
    {
      get
      {
        return _BuildAt;
      }
      set
      {
        __isset.BuildAt = true;
        this._BuildAt = value;
      }
    }

    public int SlotBuildingNo
    {
      get
      {
        return _SlotBuildingNo;
      }
      set
      {
        __isset.SlotBuildingNo = true;
        this._SlotBuildingNo = value;
      }
    }

    public int SlotBuildingRef
    {
      get
      {
        return _SlotBuildingRef;
      }
      set
      {
        __isset.SlotBuildingRef = true;
        this._SlotBuildingRef = value;
      }
    }

    /// <summary>
    /// One flag per field. For example, a change that sets only State and SlotBuildingNo is written
    /// with fields 1 and 3 alone.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool State;
      public bool BuildAt;
      public bool SlotBuildingNo;
      public bool SlotBuildingRef;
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
                // The cast does not check that the number is a defined SlotBuildingState member,
                // so any I32 is kept as is.
                State = (SlotBuildingState)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64)
              {
                // new DateTime(long) throws ArgumentOutOfRangeException when the count is negative
                // or above DateTime.MaxValue.Ticks. That exception leaves Read after finally
                // restores the recursion depth.
                BuildAt = new DateTime(ip.ReadI64());
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                SlotBuildingNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32)
              {
                SlotBuildingRef = ip.ReadI32();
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
        TStruct struc = new TStruct("SlotBuildingChangeState");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.State)
        {
          field.Name = "State";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)State);
          op.WriteFieldEnd();
        }
        if (__isset.BuildAt)
        {
          field.Name = "BuildAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Ticks counts 100-nanosecond intervals from DateTime.MinValue. For example, one second
          // after MinValue is written as 10000000.
          op.WriteI64(BuildAt.Ticks);
          op.WriteFieldEnd();
        }
        if (__isset.SlotBuildingNo)
        {
          field.Name = "SlotBuildingNo";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(SlotBuildingNo);
          op.WriteFieldEnd();
        }
        // SlotBuildingNo and SlotBuildingRef are independent flags, so either can be sent without
        // the other.
        if (__isset.SlotBuildingRef)
        {
          field.Name = "SlotBuildingRef";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(SlotBuildingRef);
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
