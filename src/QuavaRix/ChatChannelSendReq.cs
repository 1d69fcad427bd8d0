/*
 * Carries one chat message text for a channel send and moves it to and from a Thrift protocol
 * stream as field 1. Assigning Message marks it as set. Write sends it only when set and
 * non-empty, and Read fills it through the same setter.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class ChatChannelSendReq : ReqBase, TBase
  {
    private string _Message;
    private ChatChannelSendReq.Isset __isset;
    public ChatChannelSendReq()
    {
    }

    public string Message
    {
      get
      {
        return _Message;
      }
      set
      {
        __isset.Message = true;
        this._Message = value;
      }
    }

    public void Read (TProtocol ip)
    {
      // Balanced by the finally block so the protocol's depth counter is restored even if reading
      // throws.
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
              if (field.Type == TType.String) {
                Message = ip.ReadString();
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
        TStruct struc = new TStruct("ChatChannelSendReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A null or empty Message produces a struct holding only the Stop marker, and the receiver
        // then sees Message as null, so an empty send and an unset one look the same on the far
        // side.
        if (__isset.Message && !string.IsNullOrEmpty(Message)) {
          field.Name = "Message";
          field.Type = TType.String;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteString(Message);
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
      public bool Message;
    }
  }

}
