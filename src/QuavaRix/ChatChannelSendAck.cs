/*
 * Carries a chat result code and the time after which sending is allowed, and moves both to and
 * from a Thrift protocol stream. Setters flag each field, Write emits only flagged fields, and
 * Read assigns through the setters. The result travels as its integer value and the time as its
 * DateTime tick count.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class ChatChannelSendAck : AckBase, TBase
  {
    private ChatResult _Result;
    private DateTime _CanSendAt;
    private ChatChannelSendAck.Isset __isset;
    public ChatChannelSendAck()
    {
    }

    public ChatResult Result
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

    public DateTime CanSendAt
    {
      get
      {
        return _CanSendAt;
      }
      set
      {
        __isset.CanSendAt = true;
        this._CanSendAt = value;
      }
    }

    public void Read (TProtocol ip)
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
                // The cast accepts any 32-bit value, including ones that name no ChatResult
                // member, so Result may hold an unnamed code.
                Result = (ChatResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64) {
                // Rebuilds the time from ticks, 100-nanosecond units counted from
                // DateTime.MinValue; the result has Kind Unspecified whatever Kind the sender
                // used, and a tick count outside DateTime's range makes the constructor throw.
                CanSendAt = new DateTime(ip.ReadI64());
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

    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("ChatChannelSendAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        if (__isset.CanSendAt) {
          field.Name = "CanSendAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Only Ticks is written, so the Kind is lost: a UTC value arrives with the same tick
          // count but Kind Unspecified, and the receiver must know which clock the sender used.
          op.WriteI64(CanSendAt.Ticks);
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

    private struct Isset
    {
      public bool Result;
      public bool CanSendAt;
    }
  }

}
