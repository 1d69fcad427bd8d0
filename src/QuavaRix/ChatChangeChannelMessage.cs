/*
 * Holds a public message posted in a chat channel: the channel reference, sender ID, level point,
 * nickname and message text, under field IDs 1 to 5. Setters flag each field as assigned, and Read
 * assigns through them. Write sends the numeric fields whenever they are flagged, while the two
 * strings need a flag and non-empty text. An empty nickname or message is therefore dropped on
 * encode and comes back as null.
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
  /// 채팅 서버 채널내 공개 메세지
  /// </summary>
  public class ChatChangeChannelMessage : TBase
  {
    private int _ChannelRef;
    private long _SenderId;
    private short _LevelPoint;
    private string _Nickname;
    private string _Message;
    /// <summary>
    /// Each flag starts false and is raised only by its setter, so a field never assigned is never
    /// written.
    /// </summary>
    private Isset __isset;

    public ChatChangeChannelMessage() {
    }

    public int ChannelRef {
      get {
        return _ChannelRef;
      }
      set {
        __isset.ChannelRef = true;
        this._ChannelRef = value;
      }
    }

    public long SenderId {
      get {
        return _SenderId;
      }
      set {
        __isset.SenderId = true;
        this._SenderId = value;
      }
    }

    public short LevelPoint {
      get {
        return _LevelPoint;
      }
      set {
        __isset.LevelPoint = true;
        this._LevelPoint = value;
      }
    }

    public string Nickname {
      get {
        return _Nickname;
      }
      set {
        __isset.Nickname = true;
        this._Nickname = value;
      }
    }

    public string Message {
      get {
        return _Message;
      }
      set {
        __isset.Message = true;
        this._Message = value;
      }
    }


    public void Read (TProtocol ip)
    {
      // This struct's nesting level adds to the one counted by ChatChangeBase when it is read as
      // field 1 there.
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
          // IDs here start with ChannelRef at 1. ChatChangeGroupMessage has no ChannelRef and puts
          // SenderId at 1, so the two structs cannot be decoded as each other.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                ChannelRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64) {
                SenderId = ip.ReadI64();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              // LevelPoint travels as a 16-bit integer, so its range is -32768 to 32767.
              if (field.Type == TType.I16) {
                LevelPoint = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              // Text is accepted only when the wire type is String. Any other type is skipped, and
              // Nickname stays null with its flag false.
              if (field.Type == TType.String) {
                Nickname = ip.ReadString();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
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
        TStruct struc = new TStruct("ChatChangeChannelMessage");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Numeric fields are written whenever flagged, so a ChannelRef of 0 that was assigned is
        // still sent.
        if (__isset.ChannelRef) {
          field.Name = "ChannelRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ChannelRef);
          op.WriteFieldEnd();
        }
        if (__isset.SenderId) {
          field.Name = "SenderId";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI64(SenderId);
          op.WriteFieldEnd();
        }
        if (__isset.LevelPoint) {
          field.Name = "LevelPoint";
          field.Type = TType.I16;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI16(LevelPoint);
          op.WriteFieldEnd();
        }
        // An assigned Nickname of "" is not written. The reader then leaves Nickname null and
        // unflagged, so "" and null look the same after a round trip.
        if (__isset.Nickname && !string.IsNullOrEmpty(Nickname)) {
          field.Name = "Nickname";
          field.Type = TType.String;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteString(Nickname);
          op.WriteFieldEnd();
        }
        // The same rule applies to Message: an assigned empty text is omitted just like a null
        // one.
        if (__isset.Message && !string.IsNullOrEmpty(Message)) {
          field.Name = "Message";
          field.Type = TType.String;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteString(Message);
          op.WriteFieldEnd();
        }
        // Closes the field sequence so Read's loop stops after the fifth field at most.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool ChannelRef;
      public bool SenderId;
      public bool LevelPoint;
      public bool Nickname;
      public bool Message;
    }
  }
}
