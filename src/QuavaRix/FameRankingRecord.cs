/*
 * One ranking row for Thrift transfer: rank, avatar id, level points, nickname and score. These
 * are sent as field IDs 1 to 5 with types I32, I64, I32, String and I64. Each setter raises a flag
 * in Isset, and Write emits a field only when its flag is set; the nickname must also be non-null.
 * Read accepts a value only when its wire type matches, and skips any mismatch or unknown ID, so
 * extra fields from a sender do not stop the read. Read and Write are independent and can be
 * called in any order on the same instance.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FameRankingRecord : TBase
  {
    private int _Rank;
    private long _AvatarId;
    private int _LevelPoint;
    /// <summary>
    /// May be null; a null nickname is never written, even when its flag is set.
    /// </summary>
    private string _Nickname;
    private long _Score;

    public int Rank
    {
      get
      {
        return _Rank;
      }
      set
      {
        __isset.Rank = true;
        this._Rank = value;
      }
    }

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

    public int LevelPoint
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

    public long Score
    {
      get
      {
        return _Score;
      }
      set
      {
        __isset.Score = true;
        this._Score = value;
      }
    }

    /// <summary>
    /// Value-typed fields rely on these flags alone to decide whether they are written, because
    /// their default of 0 is also a legitimate value.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Rank;
      public bool AvatarId;
      public bool LevelPoint;
      public bool Nickname;
      public bool Score;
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
              if (field.Type == TType.I32)
              {
                // A rank arriving with a type other than I32, such as I64, is skipped rather than
                // narrowed, and Rank stays unassigned.
                Rank = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64)
              {
                AvatarId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                LevelPoint = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.String)
              {
                // Each occurrence of field 4 replaces the previous nickname.
                Nickname = ip.ReadString();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I64)
              {
                Score = ip.ReadI64();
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
        TStruct struc = new TStruct("FameRankingRecord");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Written in ID order 1 to 5, each field only if its flag is set.
        if (__isset.Rank)
        {
          field.Name = "Rank";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(Rank);
          op.WriteFieldEnd();
        }
        if (__isset.AvatarId)
        {
          field.Name = "AvatarId";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI64(AvatarId);
          op.WriteFieldEnd();
        }
        if (__isset.LevelPoint)
        {
          field.Name = "LevelPoint";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(LevelPoint);
          op.WriteFieldEnd();
        }
        // Both conditions are needed: the flag alone would let a null assigned through the setter
        // reach WriteString.
        if (Nickname != null && __isset.Nickname)
        {
          field.Name = "Nickname";
          field.Type = TType.String;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteString(Nickname);
          op.WriteFieldEnd();
        }
        // Score is 64-bit both on the wire and in memory, so no narrowing happens, unlike Rank and
        // LevelPoint, which are I32.
        if (__isset.Score)
        {
          field.Name = "Score";
          field.Type = TType.I64;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI64(Score);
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
