/*
 * Holds a public message posted inside a chat group: sender ID, level point, nickname and message
 * text under field IDs 1 to 4. Setters flag assigned fields, Read fills them through those
 * setters, and Write sends flagged fields. Strings are sent only when they are neither null nor
 * empty. It is ChatChangeChannelMessage without ChannelRef, and every later field ID is one lower
 * than there.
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
  /// 채팅 서버 그룹 내 공개 메세지
  /// </summary>
  public class ChatChangeGroupMessage : TBase
  {
    private long _SenderId;
    private short _LevelPoint;
    private string _Nickname;
    private string _Message;
    /// <summary>
    /// A new instance has all four flags false, and Write checks them before each numeric field.
    /// </summary>
    private Isset __isset;

    public ChatChangeGroupMessage() {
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
      // Adds this struct's level to the protocol's nesting count when it is read as field 2 of
      // ChatChangeBase.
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
          // SenderId is ID 1 here, whereas it is ID 2 in ChatChangeChannelMessage. Mixing the two
          // structs would put values in the wrong properties or skip them.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I64) {
                SenderId = ip.ReadI64();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              // LevelPoint must arrive as I16. An I32 under ID 2 would be skipped, not narrowed.
              if (field.Type == TType.I16) {
                LevelPoint = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.String) {
                Nickname = ip.ReadString();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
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
        TStruct struc = new TStruct("ChatChangeGroupMessage");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.SenderId) {
          field.Name = "SenderId";
          field.Type = TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI64(SenderId);
          op.WriteFieldEnd();
        }
        // LevelPoint is written whenever flagged, including a value of 0.
        if (__isset.LevelPoint) {
          field.Name = "LevelPoint";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(LevelPoint);
          op.WriteFieldEnd();
        }
        // Empty or null strings are omitted even when flagged, so the receiver sees them as null
        // and unflagged.
        if (__isset.Nickname && !string.IsNullOrEmpty(Nickname)) {
          field.Name = "Nickname";
          field.Type = TType.String;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteString(Nickname);
          op.WriteFieldEnd();
        }
        if (__isset.Message && !string.IsNullOrEmpty(Message)) {
          field.Name = "Message";
          field.Type = TType.String;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteString(Message);
          op.WriteFieldEnd();
        }
        // Terminates the field list so the reader exits its loop.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool SenderId;
      public bool LevelPoint;
      public bool Nickname;
      public bool Message;
    }
  }
}
