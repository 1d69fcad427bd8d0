/*
 * Holds one chat entry with a sender id, a level value, a nickname, a message text and a channel
 * number, and converts it to and from a Thrift protocol stream. Each property setter records in a
 * private flag struct that its field was assigned. Write emits only flagged fields and also drops
 * strings that are null or empty. Read walks the stream field by field and assigns through the
 * same setters, so on a fresh instance the flags show which fields arrived.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class ChatChangeMegaphoneMessage : TBase
  {
    private long _SenderId;
    private short _LevelPoint;
    private string _Nickname;
    private string _Message;
    private int _ChannelRef;
    /// <summary>
    /// Per-field assignment flags, all false at construction; nothing in this class clears a flag
    /// once set, so an assigned numeric field is written by every later Write, even when its value
    /// is zero.
    /// </summary>
    private ChatChangeMegaphoneMessage.Isset __isset;
    public ChatChangeMegaphoneMessage()
    {
    }

    public long SenderId
    {
      get
      {
        return _SenderId;
      }
      set
      {
        // The flag, not the value, decides whether Write emits field 1, so SenderId = 0 is still
        // sent.
        __isset.SenderId = true;
        this._SenderId = value;
      }
    }

    public short LevelPoint
    {
      get
      {
        return _LevelPoint;
      }
      set
      {
        __isset.LevelPoint = true;
        this._LevelPoint = value;
      }
    }

    public string Nickname
    {
      get
      {
        return _Nickname;
      }
      set
      {
        __isset.Nickname = true;
        this._Nickname = value;
      }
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

    public int ChannelRef
    {
      get
      {
        return _ChannelRef;
      }
      set
      {
        __isset.ChannelRef = true;
        this._ChannelRef = value;
      }
    }

    /// <summary>
    /// Decodes fields until the Stop marker, matching each by numeric ID and expected wire type.
    /// Fields absent from the stream keep whatever value this instance already held, and if an ID
    /// appears twice the later value wins.
    /// </summary>
    public void Read (TProtocol ip)
    {
      // Paired with the decrement in the finally block so the protocol's nesting counter stays
      // balanced even when decoding throws partway.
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
              // A field with the right ID but another wire type is skipped rather than misread,
              // leaving SenderId and its flag unchanged.
              if (field.Type == TType.I64) {
                SenderId = ip.ReadI64();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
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
            case 5:
              if (field.Type == TType.I32) {
                ChannelRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are skipped whole, so a stream with extra fields still decodes.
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

    /// <summary>
    /// Writes the struct header, then each flagged field in ID order, then the Stop marker Read
    /// looks for; the one TField is reused, and each block sets Name, Type and ID before
    /// WriteFieldBegin.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("ChatChangeMegaphoneMessage");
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
        if (__isset.LevelPoint) {
          field.Name = "LevelPoint";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(LevelPoint);
          op.WriteFieldEnd();
        }
        // Strings need both the flag and non-empty content: after Nickname = "", the flag is true
        // but nothing is written, so a reader sees Nickname as null with its flag false.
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
        if (__isset.ChannelRef) {
          field.Name = "ChannelRef";
          field.Type = TType.I32;
          field.ID = 5;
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
      public bool SenderId;
      public bool LevelPoint;
      public bool Nickname;
      public bool Message;
      public bool ChannelRef;
    }
  }

}
