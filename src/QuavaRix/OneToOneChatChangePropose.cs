/*
 * Carries a nickname, an expiry time and a proposer id for Thrift transport. The expiry DateTime
 * is sent as its tick count in an i64 field and rebuilt from ticks on read. The nickname is
 * written only when non-null, and the two value fields whenever their setters have run. Read
 * assigns through the setters, so every field it sees also becomes flagged for a later Write.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class OneToOneChatChangePropose : TBase
  {
    private string _Nickname;
    private DateTime _ProposeExpireAt;
    private long _ProposerId;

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

    public DateTime ProposeExpireAt
    {
      get
      {
        return _ProposeExpireAt;
      }
      set
      {
        __isset.ProposeExpireAt = true;
        this._ProposeExpireAt = value;
      }
    }

    public long ProposerId
    {
      get
      {
        return _ProposerId;
      }
      set
      {
        __isset.ProposerId = true;
        this._ProposerId = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Nickname;
      public bool ProposeExpireAt;
      public bool ProposerId;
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
              if (field.Type == TType.String)
              {
                Nickname = ip.ReadString();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64)
              {
                // Rebuilt from ticks alone, so the DateTime comes back with Kind Unspecified even
                // if a UTC or local value was written. A tick count outside DateTime's range makes
                // the constructor throw ArgumentOutOfRangeException.
                ProposeExpireAt = new DateTime(ip.ReadI64());
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I64)
              {
                // Fields 2 and 3 are both i64 and share a wire type, so only the ID tells them
                // apart; swapping IDs would read an id as a time.
                ProposerId = ip.ReadI64();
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
        TStruct struc = new TStruct("OneToOneChatChangePropose");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A nickname assigned as null is left out even though its flag is set.
        if (Nickname != null && __isset.Nickname)
        {
          field.Name = "Nickname";
          field.Type = TType.String;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteString(Nickname);
          op.WriteFieldEnd();
        }
        if (__isset.ProposeExpireAt)
        {
          field.Name = "ProposeExpireAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Ticks count 100-nanosecond units, so the value written carries full DateTime
          // precision; a default DateTime that was assigned writes 0.
          op.WriteI64(ProposeExpireAt.Ticks);
          op.WriteFieldEnd();
        }
        if (__isset.ProposerId)
        {
          field.Name = "ProposerId";
          field.Type = TType.I64;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI64(ProposerId);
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
