/*
 * Wraps one chat server change as five optional nested structs under field IDs 1 to 5. Read walks
 * the field headers until the stop marker. For each recognised struct field it creates a new
 * instance and passes the same protocol to that instance's Read, which consumes the nested bytes
 * before the next header. Write emits, in ID order 1 to 5, each member whose flag is set and whose
 * value is not null. The depth counter raised here is raised again inside the nested Read and
 * Write of ChatChangeChannelMessage, ChatChangeGroupMessage and ChatChangeGroupState.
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
  /// 채팅 서버 변경 유형은 멤버 변수 중 하나만 유효한 값이 들어가며 채팅 서버 변경 유형으로 해당 멤버 변수의 유효성을 판단한다.
  /// </summary>
  public class ChatChangeBase : TBase
  {
    private ChatChangeChannelMessage _ChatChangeChannelMessage;
    private ChatChangeGroupMessage _ChatChangeGroupMessage;
    private ChatChangeMegaphoneMessage _ChatChangeMegaphoneMessage;
    private ChatChangeSpecialMegaphoneMessage _ChatChangeSpecialMegaphoneMessage;
    private ChatChangeGroupState _ChatChangeGroupState;
    /// <summary>
    /// Read and Write do not limit the object to one member. If several struct fields arrive, all
    /// of them are decoded, flagged and written back.
    /// </summary>
    private Isset __isset;

    public ChatChangeBase() {
    }

    public ChatChangeChannelMessage ChatChangeChannelMessage {
      get {
        return _ChatChangeChannelMessage;
      }
      set {
        // Assigning null still raises the flag. Write's null check is what keeps such a member off
        // the wire.
        __isset.ChatChangeChannelMessage = true;
        this._ChatChangeChannelMessage = value;
      }
    }

    public ChatChangeGroupMessage ChatChangeGroupMessage {
      get {
        return _ChatChangeGroupMessage;
      }
      set {
        __isset.ChatChangeGroupMessage = true;
        this._ChatChangeGroupMessage = value;
      }
    }

    public ChatChangeMegaphoneMessage ChatChangeMegaphoneMessage {
      get {
        return _ChatChangeMegaphoneMessage;
      }
      set {
        __isset.ChatChangeMegaphoneMessage = true;
        this._ChatChangeMegaphoneMessage = value;
      }
    }

    public ChatChangeSpecialMegaphoneMessage ChatChangeSpecialMegaphoneMessage {
      get {
        return _ChatChangeSpecialMegaphoneMessage;
      }
      set {
        __isset.ChatChangeSpecialMegaphoneMessage = true;
        this._ChatChangeSpecialMegaphoneMessage = value;
      }
    }

    public ChatChangeGroupState ChatChangeGroupState {
      get {
        return _ChatChangeGroupState;
      }
      set {
        __isset.ChatChangeGroupState = true;
        this._ChatChangeGroupState = value;
      }
    }


    public void Read (TProtocol ip)
    {
      // Counts one nesting level for this wrapper. Each nested Read adds its own level on top of
      // this one.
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
          // Each case only accepts a Struct wire type. A member sent with any other type is
          // skipped and stays null with its flag false.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.Struct) {
                // The property is assigned before Read runs, so the flag is already set even if
                // the nested Read throws partway through.
                ChatChangeChannelMessage = new ChatChangeChannelMessage();
                ChatChangeChannelMessage.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct) {
                ChatChangeGroupMessage = new ChatChangeGroupMessage();
                ChatChangeGroupMessage.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct) {
                ChatChangeMegaphoneMessage = new ChatChangeMegaphoneMessage();
                ChatChangeMegaphoneMessage.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.Struct) {
                ChatChangeSpecialMegaphoneMessage = new ChatChangeSpecialMegaphoneMessage();
                ChatChangeSpecialMegaphoneMessage.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // ID 5 carries ChatChangeGroupState, a struct holding a single enum value, not a text
            // message like IDs 1 to 4.
            case 5:
              if (field.Type == TType.Struct) {
                ChatChangeGroupState = new ChatChangeGroupState();
                ChatChangeGroupState.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are skipped rather than rejected, so a reader that knows only IDs 1 to 5
            // can still decode a stream that carries more.
            default: 
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // Every field, including skipped ones, must be closed here before the next header is
          // read.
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
        TStruct struc = new TStruct("ChatChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Both the flag and a non-null value are required. A member set to null is treated like
        // one never assigned.
        if (__isset.ChatChangeChannelMessage && ChatChangeChannelMessage != null) {
          field.Name = "ChatChangeChannelMessage";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          ChatChangeChannelMessage.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.ChatChangeGroupMessage && ChatChangeGroupMessage != null) {
          field.Name = "ChatChangeGroupMessage";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          ChatChangeGroupMessage.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.ChatChangeMegaphoneMessage && ChatChangeMegaphoneMessage != null) {
          field.Name = "ChatChangeMegaphoneMessage";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          ChatChangeMegaphoneMessage.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.ChatChangeSpecialMegaphoneMessage && ChatChangeSpecialMegaphoneMessage != null) {
          field.Name = "ChatChangeSpecialMegaphoneMessage";
          field.Type = TType.Struct;
          field.ID = 4;
          op.WriteFieldBegin(field);
          ChatChangeSpecialMegaphoneMessage.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.ChatChangeGroupState && ChatChangeGroupState != null) {
          field.Name = "ChatChangeGroupState";
          field.Type = TType.Struct;
          field.ID = 5;
          op.WriteFieldBegin(field);
          ChatChangeGroupState.Write(op);
          op.WriteFieldEnd();
        }
        // The stop marker and struct end are written even when no member was written, giving an
        // empty but valid struct.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool ChatChangeChannelMessage;
      public bool ChatChangeGroupMessage;
      public bool ChatChangeMegaphoneMessage;
      public bool ChatChangeSpecialMegaphoneMessage;
      public bool ChatChangeGroupState;
    }
  }
}
