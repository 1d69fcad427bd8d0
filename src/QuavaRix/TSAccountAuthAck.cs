/*
 * Decodes and encodes an authentication reply holding a result code, a 64-bit session id and a
 * server timestamp as a Thrift struct. Each setter marks its field present, and Write emits only
 * marked fields, in ID order. Read maps field 1 to the TSAccountAuthResult enum, field 2 to the
 * session id and field 3 to a DateTime built from ticks.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class TSAccountAuthAck : AckBase, TBase
  {
    private TSAccountAuthResult _Result;
    private long _SessionId;
    private DateTime _ServerTime;

    public TSAccountAuthResult Result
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

    public long SessionId
    {
      get
      {
        return _SessionId;
      }
      set
      {
        __isset.SessionId = true;
        this._SessionId = value;
      }
    }

    public DateTime ServerTime
    {
      get
      {
        return _ServerTime;
      }
      set
      {
        __isset.ServerTime = true;
        this._ServerTime = value;
      }
    }

    /// <summary>
    /// This lets a session id of 0 or a default DateTime be sent explicitly, while unassigned
    /// fields are omitted.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool SessionId;
      public bool ServerTime;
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
                // The int is cast without range checking, so an unlisted result code still lands
                // in Result.
                Result = (TSAccountAuthResult)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64)
              {
                SessionId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I64)
              {
                // The I64 is treated as DateTime ticks, counted in 100-nanosecond units. A value
                // outside DateTime's tick range makes the constructor throw, and the result always
                // has Kind Unspecified.
                ServerTime = new DateTime(ip.ReadI64());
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
        TStruct struc = new TStruct("TSAccountAuthAck");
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
        if (__isset.SessionId)
        {
          field.Name = "SessionId";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI64(SessionId);
          op.WriteFieldEnd();
        }
        if (__isset.ServerTime)
        {
          field.Name = "ServerTime";
          field.Type = TType.I64;
          field.ID = 3;
          op.WriteFieldBegin(field);
          // Only Ticks is sent, so the Kind is lost. For example, a UTC time and a local time with
          // the same clock reading encode to the same number.
          op.WriteI64(ServerTime.Ticks);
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
