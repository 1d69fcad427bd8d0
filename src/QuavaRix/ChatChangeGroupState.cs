/*
 * Carries a change of chat group state as one enum value, sent as an I32 under field ID 1. Read
 * and Write use the same flag-driven pattern as the other chat change structs.
 */
using System;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  /// <summary>
  /// 채팅 서버 그룹 상태 변경 메세지
  /// </summary>
  public class ChatChangeGroupState : TBase
  {
    private ChatGroupState _ChatGroupState;
    /// <summary>
    /// Stays false until ChatGroupState is assigned. Without it, Write sends an empty struct and
    /// the reader keeps the enum's default value.
    /// </summary>
    private Isset __isset;

    public ChatChangeGroupState() {
    }

    public ChatGroupState ChatGroupState {
      get {
        return _ChatGroupState;
      }
      set {
        __isset.ChatGroupState = true;
        this._ChatGroupState = value;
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
                // The cast keeps whatever 32-bit number arrives, even one with no named
                // ChatGroupState member. A field of any other type is skipped.
                ChatGroupState = (ChatGroupState)ip.ReadI32();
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
        TStruct struc = new TStruct("ChatChangeGroupState");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // The enum goes out as its underlying integer, so both sides must agree on the numbering
        // of ChatGroupState.
        if (__isset.ChatGroupState) {
          field.Name = "ChatGroupState";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)ChatGroupState);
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
      public bool ChatGroupState;
    }
  }
}
