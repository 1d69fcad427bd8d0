using System;
using Thrift.Protocol;

namespace QuavaRix
{
  /// <summary>
  /// Serializes a result code (field 1, I32) and an expiry moment (field 2, I64 ticks). The setters
  /// mark presence, Write emits only marked fields, and Read sets both properties through their
  /// setters. The DateTime travels as its raw Ticks count, so both ends must interpret ticks in the
  /// same time base.
  /// </summary>
  public class OneToOneChatProposeAck : AckBase, TBase
  {
    private OneToOneChatResult _Result;
    /// <summary>
    /// Only the tick count is sent. The DateTimeKind is not part of the wire value.
    /// </summary>
    private DateTime _ProposeExpireAt;

    public OneToOneChatResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        this._Result = value;
      }
    }

    public DateTime ProposeExpireAt
    {
      get
      {
        return _ProposeExpireAt;
      }
      set
      {
        __isset.ProposeExpireAt = true;
        this._ProposeExpireAt = value;
      }
    }

    /// <summary>
    /// Presence flags. An unassigned ProposeExpireAt is omitted rather than sent as
    /// DateTime.MinValue.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool ProposeExpireAt;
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
                Result = (OneToOneChatResult)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64)
              {
                // Rebuilds the DateTime from the tick count. The result always has
                // DateTimeKind.Unspecified. A count outside DateTime's range makes the constructor
                // throw ArgumentOutOfRangeException, which aborts Read after the finally block
                // restores the depth.
                ProposeExpireAt = new DateTime(ip.ReadI64());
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
        TStruct struc = new TStruct("OneToOneChatProposeAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        if (__isset.ProposeExpireAt)
        {
          field.Name = "ProposeExpireAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Example: a value 600000000 ticks after DateTime.MinValue, which is one minute, is
          // written as the I64 600000000. Reading that number back yields the same tick value.
          op.WriteI64(ProposeExpireAt.Ticks);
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
