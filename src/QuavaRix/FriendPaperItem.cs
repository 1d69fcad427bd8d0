/*
 * Describes one avatar entry as a Thrift struct with field IDs 1 to 8: ids, level points,
 * nickname, two enum values, a town id, a fame reference and a login time. Read dispatches on
 * field ID and checks the wire type before decoding, so a known ID carrying an unexpected type is
 * skipped and its property stays unset. Write emits each field whose presence flag was set, in ID
 * order, and the login time travels as the DateTime tick count.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FriendPaperItem : TBase
  {
    private long _AvatarId;
    private short _LevelPoint;
    private string _Nickname;
    private AvatarRelation _Relation;
    private FriendState _State;
    private long _TownId;
    private int _FameRef;
    private DateTime _LoginAt;

    public long AvatarId
    {
      get
      {
        return _AvatarId;
      }
      set
      {
        __isset.AvatarId = true;
        this._AvatarId = value;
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

    public AvatarRelation Relation
    {
      get
      {
        return _Relation;
      }
      set
      {
        __isset.Relation = true;
        this._Relation = value;
      }
    }

    public FriendState State
    {
      get
      {
        return _State;
      }
      set
      {
        __isset.State = true;
        this._State = value;
      }
    }

    public long TownId
    {
      get
      {
        return _TownId;
      }
      set
      {
        __isset.TownId = true;
        this._TownId = value;
      }
    }

    public int FameRef
    {
      get
      {
        return _FameRef;
      }
      set
      {
        __isset.FameRef = true;
        this._FameRef = value;
      }
    }

    public DateTime LoginAt
    {
      get
      {
        return _LoginAt;
      }
      set
      {
        __isset.LoginAt = true;
        this._LoginAt = value;
      }
    }

    /// <summary>
    /// Presence flags let value-type fields tell "never set" apart from a set zero. A LevelPoint of
    /// 0 assigned through the setter is still written, while an untouched one is omitted.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool AvatarId;
      public bool LevelPoint;
      public bool Nickname;
      public bool Relation;
      public bool State;
      public bool TownId;
      public bool FameRef;
      public bool LoginAt;
    }

    public void Read(TProtocol ip)
    {
      // Balanced by the decrement in finally, so a thrown decode error never leaves the protocol's
      // depth counter raised for later messages.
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
          // IDs outside 1 to 8 fall to the default branch and are skipped, which keeps the stream
          // aligned on data this type does not know.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I64)
              {
                AvatarId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I16)
              {
                // ReadI16 bounds LevelPoint to the range -32768 through 32767 on the wire.
                LevelPoint = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.String)
              {
                Nickname = ip.ReadString();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32)
              {
                // The cast accepts any 32-bit value, including ones with no named member in
                // AvatarRelation, and stores it unchanged.
                Relation = (AvatarRelation)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I32)
              {
                State = (FriendState)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I64)
              {
                TownId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.I32)
              {
                FameRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.I64)
              {
                // Ticks are 100-nanosecond units, so a wire value of 10,000,000 gives one second
                // past DateTime.MinValue. The DateTime constructor throws
                // ArgumentOutOfRangeException for values below zero or above
                // DateTime.MaxValue.Ticks, and the result always has DateTimeKind.Unspecified.
                LoginAt = new DateTime(ip.ReadI64());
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
        TStruct struc = new TStruct("FriendPaperItem");
        op.WriteStructBegin(struc);
        // One TField is reused for every field; each branch overwrites its name, type and ID
        // before WriteFieldBegin.
        TField field = new TField();
        if (__isset.AvatarId)
        {
          field.Name = "AvatarId";
          field.Type = TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI64(AvatarId);
          op.WriteFieldEnd();
        }
        if (__isset.LevelPoint)
        {
          field.Name = "LevelPoint";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(LevelPoint);
          op.WriteFieldEnd();
        }
        // Nickname needs both a non-null value and its flag. A setter call with null marks it
        // present, yet nothing is written, so the reader treats it as absent.
        if (Nickname != null && __isset.Nickname)
        {
          field.Name = "Nickname";
          field.Type = TType.String;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteString(Nickname);
          op.WriteFieldEnd();
        }
        if (__isset.Relation)
        {
          field.Name = "Relation";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Relation);
          op.WriteFieldEnd();
        }
        if (__isset.State)
        {
          field.Name = "State";
          field.Type = TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI32((int)State);
          op.WriteFieldEnd();
        }
        if (__isset.TownId)
        {
          field.Name = "TownId";
          field.Type = TType.I64;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI64(TownId);
          op.WriteFieldEnd();
        }
        if (__isset.FameRef)
        {
          field.Name = "FameRef";
          field.Type = TType.I32;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteI32(FameRef);
          op.WriteFieldEnd();
        }
        if (__isset.LoginAt)
        {
          field.Name = "LoginAt";
          field.Type = TType.I64;
          field.ID = 8;
          op.WriteFieldBegin(field);
          // Only Ticks crosses the wire, so DateTimeKind is not carried: a value written as UTC
          // comes back as Unspecified.
          op.WriteI64(LoginAt.Ticks);
          op.WriteFieldEnd();
        }
        // The stop marker is what ends the field loop in Read; without it the reader would keep
        // taking the following bytes as field headers.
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
