/*
 * Holds a chat entry with sender id, level value, nickname and message text plus eight integer
 * references, and converts it to and from a Thrift protocol stream. Each setter marks a private
 * flag. Write emits only flagged fields in ascending ID order from 1 to 12 and skips null or empty
 * strings. Read assigns through the same setters and skips fields whose ID or wire type it does
 * not expect. IDs 1 to 4 match the plain megaphone message, but ChannelRef sits at ID 12 here, not
 * ID 5.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class ChatChangeSpecialMegaphoneMessage : TBase
  {
    private long _SenderId;
    private short _LevelPoint;
    private string _Nickname;
    private string _Message;
    private int _HairRef;
    private int _FaceRef;
    private int _BodyRef;
    private int _HeadAccRef;
    private int _BodyAccRef;
    private int _HairColorRef;
    private int _SkinColorRef;
    private int _ChannelRef;
    /// <summary>
    /// Twelve flags, one per property, all false on construction; each is set by its matching
    /// setter and never cleared by this class.
    /// </summary>
    private ChatChangeSpecialMegaphoneMessage.Isset __isset;
    public ChatChangeSpecialMegaphoneMessage()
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
        // Travels on the wire as I16, matching the short type, so any value from -32768 to 32767
        // survives a round trip unchanged.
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

    public int HairRef
    {
      get
      {
        return _HairRef;
      }
      set
      {
        // HairRef through SkinColorRef follow the same pattern: the flag, not the value, controls
        // serialization, so assigning 0 still sends the field.
        __isset.HairRef = true;
        this._HairRef = value;
      }
    }

    public int FaceRef
    {
      get
      {
        return _FaceRef;
      }
      set
      {
        __isset.FaceRef = true;
        this._FaceRef = value;
      }
    }

    public int BodyRef
    {
      get
      {
        return _BodyRef;
      }
      set
      {
        __isset.BodyRef = true;
        this._BodyRef = value;
      }
    }

    public int HeadAccRef
    {
      get
      {
        return _HeadAccRef;
      }
      set
      {
        __isset.HeadAccRef = true;
        this._HeadAccRef = value;
      }
    }

    public int BodyAccRef
    {
      get
      {
        return _BodyAccRef;
      }
      set
      {
        __isset.BodyAccRef = true;
        this._BodyAccRef = value;
      }
    }

    public int HairColorRef
    {
      get
      {
        return _HairColorRef;
      }
      set
      {
        __isset.HairColorRef = true;
        this._HairColorRef = value;
      }
    }

    public int SkinColorRef
    {
      get
      {
        return _SkinColorRef;
      }
      set
      {
        __isset.SkinColorRef = true;
        this._SkinColorRef = value;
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
    /// Loops over fields until Stop; each case checks the expected wire type before reading, so a
    /// field with the right ID but wrong type is skipped and its flag stays as it was. Fields
    /// absent from the stream keep their prior values.
    /// </summary>
    public void Read (TProtocol ip)
    {
      // The finally block undoes this increment, keeping the protocol's depth counter balanced if
      // any read throws.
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
            // ID 5 is HairRef here; a payload from ChatChangeMegaphoneMessage puts ChannelRef at
            // ID 5 with type I32, so decoding it with this class stores the channel number in
            // HairRef and leaves ChannelRef unset.
            case 5:
              if (field.Type == TType.I32) {
                HairRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I32) {
                FaceRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.I32) {
                BodyRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.I32) {
                HeadAccRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == TType.I32) {
                BodyAccRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 10:
              if (field.Type == TType.I32) {
                HairColorRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 11:
              if (field.Type == TType.I32) {
                SkinColorRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // ChannelRef is read only from ID 12.
            case 12:
              if (field.Type == TType.I32) {
                ChannelRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Any ID outside 1 to 12 is skipped as a whole value, so wider payloads still decode.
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
    /// Emits the struct header, then each flagged field in ascending ID order, then the Stop marker
    /// that ends Read's loop. One TField is reused, and each block sets Name, Type and ID before
    /// WriteFieldBegin, so reordering blocks keeps the output valid but changes field order on the
    /// wire.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("ChatChangeSpecialMegaphoneMessage");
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
        // Nickname and Message need the flag and a non-empty value; an empty string is treated
        // like an unassigned one, so the receiver decodes it as null with its flag false.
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
        // The eight integer references, IDs 5 to 12, are all I32 and are written whenever flagged,
        // zero included; with only HairRef = 3 and ChannelRef = 7 set, the output holds fields 5
        // and 12 and nothing between them.
        if (__isset.HairRef) {
          field.Name = "HairRef";
          field.Type = TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI32(HairRef);
          op.WriteFieldEnd();
        }
        if (__isset.FaceRef) {
          field.Name = "FaceRef";
          field.Type = TType.I32;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI32(FaceRef);
          op.WriteFieldEnd();
        }
        if (__isset.BodyRef) {
          field.Name = "BodyRef";
          field.Type = TType.I32;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteI32(BodyRef);
          op.WriteFieldEnd();
        }
        if (__isset.HeadAccRef) {
          field.Name = "HeadAccRef";
          field.Type = TType.I32;
          field.ID = 8;
          op.WriteFieldBegin(field);
          op.WriteI32(HeadAccRef);
          op.WriteFieldEnd();
        }
        if (__isset.BodyAccRef) {
          field.Name = "BodyAccRef";
          field.Type = TType.I32;
          field.ID = 9;
          op.WriteFieldBegin(field);
          op.WriteI32(BodyAccRef);
          op.WriteFieldEnd();
        }
        if (__isset.HairColorRef) {
          field.Name = "HairColorRef";
          field.Type = TType.I32;
          field.ID = 10;
          op.WriteFieldBegin(field);
          op.WriteI32(HairColorRef);
          op.WriteFieldEnd();
        }
        if (__isset.SkinColorRef) {
          field.Name = "SkinColorRef";
          field.Type = TType.I32;
          field.ID = 11;
          op.WriteFieldBegin(field);
          op.WriteI32(SkinColorRef);
          op.WriteFieldEnd();
        }
        if (__isset.ChannelRef) {
          field.Name = "ChannelRef";
          field.Type = TType.I32;
          field.ID = 12;
          op.WriteFieldBegin(field);
          op.WriteI32(ChannelRef);
          op.WriteFieldEnd();
        }
        // Stop is written even when no flag is set, giving a struct with no fields that Read
        // decodes into a fresh instance with all defaults.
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
      public bool HairRef;
      public bool FaceRef;
      public bool BodyRef;
      public bool HeadAccRef;
      public bool BodyAccRef;
      public bool HairColorRef;
      public bool SkinColorRef;
      public bool ChannelRef;
    }
  }

}
