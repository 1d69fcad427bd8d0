/*
 * Carries a channel number to switch to and moves it to and from a Thrift protocol stream as a
 * 32-bit integer in field 1. Assigning ChannelRef marks it, Write emits it only when marked, and
 * Read assigns through the setter.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class ChatChannelSwitchReq : ReqBase, TBase
  {
    private int _ChannelRef;
    private ChatChannelSwitchReq.Isset __isset;
    public ChatChannelSwitchReq()
    {
    }

    public int ChannelRef
    {
      get
      {
        return _ChannelRef;
      }
      set
      {
        // The flag decides serialization, so ChannelRef = 0 is sent, while a never-assigned
        // ChannelRef is omitted; both cases read back as 0 through the getter.
        __isset.ChannelRef = true;
        this._ChannelRef = value;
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
              // A field 1 of any other wire type is skipped, leaving ChannelRef and its flag
              // unchanged.
              if (field.Type == TType.I32) {
                ChannelRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              // Unknown IDs are skipped so extra fields do not stop decoding.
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
        TStruct struc = new TStruct("ChatChannelSwitchReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.ChannelRef) {
          field.Name = "ChannelRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ChannelRef);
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
      public bool ChannelRef;
    }
  }

}
