/*
 * Serialises a ranch number, a build time and a RanchState value as Thrift fields 1 to 3. All
 * three are value types, so Write includes each one exactly when its setter has run. The build
 * time crosses the wire as a 64-bit tick count and the state as a 32-bit enum number.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class RanchChangeState : TBase
  {
    private int _RanchNo;
    /// <summary>
    /// Only the tick count is sent, so the DateTime Kind does not survive a round trip: a Utc value
    /// reads back with Kind Unspecified.
    /// </summary>
    private DateTime _BuildAt;
    private RanchState _State;

    public int RanchNo
    {
      get
      {
        return _RanchNo;
      }
      set
      {
        __isset.RanchNo = true;
        this._RanchNo = value;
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

    public RanchState State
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

    private Isset __isset;
    private struct Isset
    {
      public bool RanchNo;
      public bool BuildAt;
      public bool State;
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
                RanchNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64)
              {
                // The DateTime constructor throws ArgumentOutOfRangeException for a negative tick
                // count or one above DateTime.MaxValue.Ticks. That exception leaves Read after
                // finally has restored the depth count.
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
                // As with any enum cast, an integer with no matching RanchState member is stored
                // unchanged.
                State = (RanchState)ip.ReadI32();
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
        TStruct struc = new TStruct("RanchChangeState");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.RanchNo)
        {
          field.Name = "RanchNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(RanchNo);
          op.WriteFieldEnd();
        }
        if (__isset.BuildAt)
        {
          field.Name = "BuildAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Ticks count 100-nanosecond intervals, so one second is 10,000,000 ticks; Read's new
          // DateTime(ticks) reverses this exactly.
          op.WriteI64(BuildAt.Ticks);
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
