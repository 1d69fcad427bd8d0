/*
 * Describes one entry holding a town id, owner id, close time and nickname, exchanged as a Thrift
 * struct with field IDs 1 to 4. Every setter raises a flag in __isset, and Read assigns through
 * those setters. Write emits a field only when its flag is set, and for the nickname only when it
 * is also non-null. The close time travels as a 64-bit tick count, not as a date type.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class PondFishingPaperItem : TBase
  {
    private long _TownId;
    private long _OwnerId;
    private DateTime _WillCloseAt;
    private string _Nickname;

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

    public long OwnerId
    {
      get
      {
        return _OwnerId;
      }
      set
      {
        __isset.OwnerId = true;
        this._OwnerId = value;
      }
    }

    public DateTime WillCloseAt
    {
      get
      {
        return _WillCloseAt;
      }
      set
      {
        __isset.WillCloseAt = true;
        this._WillCloseAt = value;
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

    private Isset __isset;
    private struct Isset
    {
      public bool TownId;
      public bool OwnerId;
      public bool WillCloseAt;
      public bool Nickname;
    }

    public void Read(TProtocol ip)
    {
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
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I64)
              {
                TownId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64)
              {
                OwnerId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I64)
              {
                // The tick count becomes a DateTime whose Kind is Unspecified, since the wire
                // value carries no time zone. Ticks of 0 give DateTime.MinValue, and a negative or
                // too-large count makes the constructor throw ArgumentOutOfRangeException.
                WillCloseAt = new DateTime(ip.ReadI64());
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.String)
              {
                Nickname = ip.ReadString();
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
        TStruct struc = new TStruct("PondFishingPaperItem");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Flags, not values, decide what is written. An id explicitly set to 0 is sent, while one
        // never set is omitted and the reader keeps its default of 0.
        if (__isset.TownId)
        {
          field.Name = "TownId";
          field.Type = TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI64(TownId);
          op.WriteFieldEnd();
        }
        if (__isset.OwnerId)
        {
          field.Name = "OwnerId";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI64(OwnerId);
          op.WriteFieldEnd();
        }
        if (__isset.WillCloseAt)
        {
          field.Name = "WillCloseAt";
          field.Type = TType.I64;
          field.ID = 3;
          op.WriteFieldBegin(field);
          // Only Ticks is written, so a Utc or Local Kind on the sender is lost; both sides must
          // agree on the time zone the value means.
          op.WriteI64(WillCloseAt.Ticks);
          op.WriteFieldEnd();
        }
        // Setting Nickname to null raises its flag, so this null check is what keeps WriteString
        // from being handed null; such a nickname is left out.
        if (Nickname != null && __isset.Nickname)
        {
          field.Name = "Nickname";
          field.Type = TType.String;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteString(Nickname);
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
  }
}
