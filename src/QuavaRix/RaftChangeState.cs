/*
 * Describes a raft state change: a RaftState enum sent as a 32-bit integer, plus two timestamps
 * sent as 64-bit integers. Timestamps travel as DateTime.Ticks, the count of 100-nanosecond
 * intervals since DateTime.MinValue, and Read rebuilds them with the DateTime(long) constructor.
 * As in the other structs, a field is written only if its setter ran.
 */
using System;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class RaftChangeState : Thrift.Protocol.TBase
  {
    private RaftState _RaftState;
    /// <summary>
    /// An unset DateTime holds DateTime.MinValue, which is zero ticks; the flag, not the value,
    /// tells whether a time was given.
    /// </summary>
    private DateTime _WillOpenAt;
    private DateTime _WillCloseAt;
    private Isset __isset;
    public RaftState RaftState
    {
      get
      {
        return _RaftState;
      }
      set
      {
        __isset.RaftState = true;
        this._RaftState = value;
      }
    }

    public DateTime WillOpenAt
    {
      get
      {
        return _WillOpenAt;
      }
      set
      {
        __isset.WillOpenAt = true;
        this._WillOpenAt = value;
      }
    }

    public DateTime WillCloseAt
    {
      get
      {
        return _WillCloseAt;
      }
      set
      {
        __isset.WillCloseAt = true;
        this._WillCloseAt = value;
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
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                // The integer is cast without a range check, so undeclared values pass through.
                RaftState = (RaftState)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64) {
                // Only ticks travel, so the rebuilt DateTime has Kind Unspecified and any UTC or
                // local marking from the sender is lost. A tick count outside DateTime's range
                // makes the constructor throw ArgumentOutOfRangeException.
                WillOpenAt = new DateTime(ip.ReadI64());
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I64) {
                WillCloseAt = new DateTime(ip.ReadI64());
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
        TStruct struc = new TStruct("RaftChangeState");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.RaftState) {
          field.Name = "RaftState";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)RaftState);
          op.WriteFieldEnd();
        }
        if (__isset.WillOpenAt) {
          field.Name = "WillOpenAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Ticks ignores Kind, so both ends must agree on which clock the value uses. For
          // example, 10,000,000 ticks is one second after DateTime.MinValue.
          op.WriteI64(WillOpenAt.Ticks);
          op.WriteFieldEnd();
        }
        if (__isset.WillCloseAt) {
          field.Name = "WillCloseAt";
          field.Type = TType.I64;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI64(WillCloseAt.Ticks);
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

    private struct Isset {
      public bool RaftState;
      public bool WillOpenAt;
      public bool WillCloseAt;
    }
  }
}
