/*
 * Holds a player profile as a Thrift struct under field IDs 1 to 6: nickname, gender, avatar
 * outfit, level, guild name and an integer reference. Setters flag each field as assigned. Write
 * sends a field only when it is flagged, and the two strings must also be non-empty and Outfit
 * non-null. Outfit is a nested struct handled by AvatarOutfit's own Read and Write, and Gender
 * travels as its underlying 32-bit integer.
 */
namespace QuavaRix
{
  /// <summary>
  ///  Peer Information 
  /// </summary>
  public class PeerInfo : Thrift.Protocol.TBase
  {
    private string _Nickname;
    /// <summary>
    /// Gender is an enum carried on the wire as I32 and cast in both directions.
    /// </summary>
    private QuavaRix.Blueprint.Gender _Gender;
    private AvatarOutfit _Outfit;
    private short _LevelPoint;
    private string _GuildName;
    private int _FameRef;
    /// <summary>
    /// No constructor is declared, so every flag starts false and an untouched instance writes an
    /// empty struct.
    /// </summary>
    private Isset __isset;

    /// <summary>
    ///  ニックネーム 
    /// </summary>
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

    /// <summary>
    ///  性別 
    /// </summary>
    public QuavaRix.Blueprint.Gender Gender
    {
      get
      {
        return _Gender;
      }
      set
      {
        __isset.Gender = true;
        this._Gender = value;
      }
    }

    /// <summary>
    ///  アバター見た目情報 
    /// </summary>
    public AvatarOutfit Outfit
    {
      get
      {
        return _Outfit;
      }
      set
      {
        // Null also raises the flag, and Write skips a null Outfit on its own.
        __isset.Outfit = true;
        this._Outfit = value;
      }
    }

    /// <summary>
    ///  キャラクターレベル 
    /// </summary>
    public short LevelPoint
    {
      get
      {
        return _LevelPoint;
      }
      set
      {
        // LevelPoint is a short, so it ranges from -32768 to 32767 and is sent as I16.
        __isset.LevelPoint = true;
        this._LevelPoint = value;
      }
    }

    /// <summary>
    ///  所属ギルド名 
    /// </summary>
    public string GuildName
    {
      get
      {
        return _GuildName;
      }
      set
      {
        __isset.GuildName = true;
        this._GuildName = value;
      }
    }

    /// <summary>
    ///  棋名ID 
    /// </summary>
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

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // The nested Outfit.Read raises the depth again, so each level of nesting adds one to the
      // protocol's counter until its finally block undoes it.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.String) {
                Nickname = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // The integer is cast without a range check, so a number with no named Gender
                // member is stored as is; for example, reading 7 yields (Gender)7.
                Gender = (QuavaRix.Blueprint.Gender)iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // Each ID 3 builds a new AvatarOutfit that replaces the old one, and its Read
                // consumes the nested fields up to that struct's own Stop marker.
                Outfit = new AvatarOutfit();
                Outfit.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I16) {
                LevelPoint = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.String) {
                GuildName = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.I32) {
                FameRef = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("PeerInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // For example, with Nickname set to null or "", nothing is written for ID 1 and the
        // reader's Nickname stays null.
        if (!string.IsNullOrEmpty(Nickname) && __isset.Nickname) {
          field.Name = "Nickname";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Nickname);
          oprot.WriteFieldEnd();
        }
        if (__isset.Gender) {
          field.Name = "Gender";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          // Casting back to int mirrors the cast in Read, so the numeric value round-trips
          // unchanged even when it has no named member.
          oprot.WriteI32((int)Gender);
          oprot.WriteFieldEnd();
        }
        // The null test comes before Outfit.Write, because a flagged null Outfit would otherwise
        // be dereferenced.
        if (Outfit != null && __isset.Outfit) {
          field.Name = "Outfit";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          Outfit.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (__isset.LevelPoint) {
          field.Name = "LevelPoint";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(LevelPoint);
          oprot.WriteFieldEnd();
        }
        if (!string.IsNullOrEmpty(GuildName) && __isset.GuildName) {
          field.Name = "GuildName";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(GuildName);
          oprot.WriteFieldEnd();
        }
        // FameRef is written whenever it is flagged, so 0 is sent and arrives as a set field
        // rather than as an absent one.
        if (__isset.FameRef) {
          field.Name = "FameRef";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(FameRef);
          oprot.WriteFieldEnd();
        }
        // WriteFieldStop ends the field list so the reader's loop stops after the last field sent.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    private struct Isset
    {
      public bool Nickname;
      public bool Gender;
      public bool Outfit;
      public bool LevelPoint;
      public bool GuildName;
      public bool FameRef;
    }
  }
}
