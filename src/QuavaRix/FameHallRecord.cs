/*
 * Represents one entry of the hall: rank, score, avatar ID, nickname, level, gender and an outfit
 * struct. It is serialized as a Thrift struct with field IDs 1 to 7. Each setter flags its field
 * as present. Write emits only flagged fields and also drops an empty Nickname or a null Outfit.
 * Read dispatches on the field ID, checks the wire type, and hands the nested outfit to
 * AvatarOutfit's own Read, so that struct is parsed one nesting level below this one.
 */
using System;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
public class FameHallRecord : TBase
{
  #region Fields

  /// <summary>
  /// 排名
  /// </summary>
  private int _Rank;

  /// <summary>
  /// 名声值
  /// </summary>
  private long _Score;

  /// <summary>
  /// 头像编号
  /// </summary>
  private long _AvatarId;

  /// <summary>
  /// 昵称
  /// </summary>
  private string _Nickname;

  /// <summary>
  /// 等级
  /// </summary>
  private short _LevelPoint;

  /// <summary>
  /// 性别
  /// </summary>
  private QuavaRix.Blueprint.Gender _Gender;

  /// <summary>
  /// 装扮列表
  /// </summary>
  private AvatarOutfit _Outfit;
  /// <summary>
  /// One flag per property, set by each setter and therefore by Read. Write checks these flags to
  /// decide which fields go on the wire.
  /// </summary>
  private Isset __isset;
  [Serializable]
  private struct Isset {
    public bool Rank;
    public bool Score;
    public bool AvatarId;
    public bool Nickname;
    public bool LevelPoint;
    public bool Gender;
    public bool Outfit;
  }
  #endregion

  #region Properties

  /// <summary>
  /// 排名
  /// </summary>
  public int Rank {
    get {
      return _Rank;
    }
    set {
      __isset.Rank = true;
      this._Rank = value;
    }
  }

  /// <summary>
  /// 名声值
  /// </summary>
  public long Score {
    get {
      return _Score;
    }
    set {
      __isset.Score = true;
      this._Score = value;
    }
  }

  /// <summary>
  /// 头像编号
  /// </summary>
  public long AvatarId {
    get {
      return _AvatarId;
    }
    set {
      __isset.AvatarId = true;
      this._AvatarId = value;
    }
  }

  /// <summary>
  /// 昵称
  /// </summary>
  public string Nickname {
    get {
      return _Nickname;
    }
    set {
      __isset.Nickname = true;
      this._Nickname = value;
    }
  }

  /// <summary>
  /// 等级
  /// </summary>
  public short LevelPoint {
    get {
      return _LevelPoint;
    }
    set {
      __isset.LevelPoint = true;
      this._LevelPoint = value;
    }
  }

  /// <summary>
  /// 性别
  /// </summary>
  public QuavaRix.Blueprint.Gender Gender {
    get {
      return _Gender;
    }
    set {
      __isset.Gender = true;
      this._Gender = value;
    }
  }

  /// <summary>
  /// 装扮列表
  /// </summary>
  public AvatarOutfit Outfit {
    get {
      return _Outfit;
    }
    set {
      __isset.Outfit = true;
      this._Outfit = value;
    }
  }

  #endregion

  #region TBase

  public void Read (TProtocol ip)
  {
    // This depth is raised before the nested AvatarOutfit.Read raises it again, which lets the
    // protocol bound how deeply structs nest. The finally block lowers it even if parsing throws.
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
              Rank = ip.ReadI32();
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I64) {
              Score = ip.ReadI64();
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I64) {
              AvatarId = ip.ReadI64();
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.String) {
              Nickname = ip.ReadString();
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I16) {
              LevelPoint = ip.ReadI16();
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I32) {
              // Gender travels as a plain I32 and is cast without a check. A number the enum does
              // not define still becomes a Gender value; for example, 7 becomes (Gender)7.
              Gender = (QuavaRix.Blueprint.Gender)ip.ReadI32();
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          case 7:
            if (field.Type == TType.Struct) {
              // A new AvatarOutfit is created for each occurrence of field 7, so a repeated field
              // 7 replaces the earlier outfit instead of merging into it.
              Outfit = new AvatarOutfit();
              Outfit.Read(ip);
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
      TStruct struc = new TStruct("FameHallRecord");
      op.WriteStructBegin(struc);
      if (__isset.Rank) {
        TField field = new TField();
        field.Name = "Rank";
        field.Type = TType.I32;
        field.ID = 1;
        op.WriteFieldBegin(field);
        op.WriteI32(Rank);
        op.WriteFieldEnd();
      }
      if (__isset.Score) {
        TField field = new TField();
        field.Name = "Score";
        field.Type = TType.I64;
        field.ID = 2;
        op.WriteFieldBegin(field);
        op.WriteI64(Score);
        op.WriteFieldEnd();
      }
      if (__isset.AvatarId) {
        TField field = new TField();
        field.Name = "AvatarId";
        field.Type = TType.I64;
        field.ID = 3;
        op.WriteFieldBegin(field);
        op.WriteI64(AvatarId);
        op.WriteFieldEnd();
      }
      // A Nickname that is assigned but null or empty is omitted, and the receiver leaves Nickname
      // null with its flag unset.
      if (__isset.Nickname && !string.IsNullOrEmpty(Nickname)) {
        TField field = new TField();
        field.Name = "Nickname";
        field.Type = TType.String;
        field.ID = 4;
        op.WriteFieldBegin(field);
        op.WriteString(Nickname);
        op.WriteFieldEnd();
      }
      if (__isset.LevelPoint) {
        TField field = new TField();
        field.Name = "LevelPoint";
        field.Type = TType.I16;
        field.ID = 5;
        op.WriteFieldBegin(field);
        op.WriteI16(LevelPoint);
        op.WriteFieldEnd();
      }
      if (__isset.Gender) {
        TField field = new TField();
        field.Name = "Gender";
        field.Type = TType.I32;
        field.ID = 6;
        op.WriteFieldBegin(field);
        // The enum is written as its underlying int, which matches the I32 cast in Read.
        op.WriteI32((int)Gender);
        op.WriteFieldEnd();
      }
      // An Outfit assigned as null is skipped. Otherwise its own Write emits the nested struct
      // between this field's begin and end markers.
      if (__isset.Outfit && Outfit != null) {
        TField field = new TField();
        field.Name = "Outfit";
        field.Type = TType.Struct;
        field.ID = 7;
        op.WriteFieldBegin(field);
        Outfit.Write(op);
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
  #endregion
    }
}
