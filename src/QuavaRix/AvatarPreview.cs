/*
 * Holds a summary of one avatar as ten values and converts it to and from Thrift fields 1 through
 * 10. Each property setter records in the private Isset struct that its value was given, and Write
 * checks those flags so only assigned fields go on the wire. Read assigns through the same
 * setters, so every field it decodes is marked set and re-encodes. Outfit is a nested struct that
 * reads and writes itself on the same protocol, while Gender and Relation travel as 32-bit
 * integers cast to and from their enum types.
 */
namespace QuavaRix
{

  public class AvatarPreview : Thrift.Protocol.TBase
  {
    /// <summary>
    /// LevelPoint, GameFriendCount and FollowerCount are stored as short and sent as I16, so each
    /// holds -32768 to 32767; a larger int cannot be assigned without an explicit cast.
    /// </summary>
    private short _LevelPoint;
    private string _Nickname;
    private QuavaRix.Blueprint.Gender _Gender;
    private AvatarOutfit _Outfit;
    private string _Greeting;
    private long _TownId;
    private short _GameFriendCount;
    private short _FollowerCount;
    private AvatarRelation _Relation;
    private int _FameRef;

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

    /// <summary>
    /// 별명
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

    public AvatarOutfit Outfit
    {
      get
      {
        return _Outfit;
      }
      set
      {
        __isset.Outfit = true;
        this._Outfit = value;
      }
    }

    public string Greeting
    {
      get
      {
        return _Greeting;
      }
      set
      {
        __isset.Greeting = true;
        this._Greeting = value;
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

    public short GameFriendCount
    {
      get
      {
        return _GameFriendCount;
      }
      set
      {
        __isset.GameFriendCount = true;
        this._GameFriendCount = value;
      }
    }

    public short FollowerCount
    {
      get
      {
        return _FollowerCount;
      }
      set
      {
        __isset.FollowerCount = true;
        this._FollowerCount = value;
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


    /// <summary>
    /// All flags start false, so a freshly constructed preview writes nothing but the stop marker,
    /// and default values such as 0 are sent only after they are assigned.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool LevelPoint;
      public bool Nickname;
      public bool Gender;
      public bool Outfit;
      public bool Greeting;
      public bool TownId;
      public bool GameFriendCount;
      public bool FollowerCount;
      public bool Relation;
      public bool FameRef;
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // The depth counter covers nested structs such as Outfit; the finally block lowers it again
      // even when a read throws, keeping the protocol's count balanced for the next message.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          // Fields may arrive in any order and the loop ends only on the Stop type; a field
          // missing from the stream leaves its property and flag as they were before Read was
          // called.
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I16) {
                LevelPoint = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                Nickname = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // The cast does not check the integer against the enum's named members, so a value
                // outside them is stored as is and written back unchanged by Write.
                Gender = (QuavaRix.Blueprint.Gender)iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // A new AvatarOutfit is created for every occurrence, so a repeated field 4
                // replaces the earlier outfit rather than merging into it.
                Outfit = new AvatarOutfit();
                Outfit.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.String) {
                Greeting = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.I64) {
                TownId = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.I16) {
                GameFriendCount = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              if (field.Type == Thrift.Protocol.TType.I16) {
                FollowerCount = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 9:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Relation = (AvatarRelation)iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 10:
              if (field.Type == Thrift.Protocol.TType.I32) {
                FameRef = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Unknown field IDs, for example 11, are consumed and discarded, so a sender that
            // defines more fields can still be read.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AvatarPreview");
        oprot.WriteStructBegin(struc);
        // One TField instance is reused; each block below sets Name, Type and ID before
        // WriteFieldBegin, so no header value from a previous field carries over.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Fields are written in ascending ID order, matching the order of the cases in Read,
        // though Read accepts them in any order.
        if (__isset.LevelPoint)
        {
          field.Name = "LevelPoint";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(LevelPoint);
          oprot.WriteFieldEnd();
        }
        // Strings are written only when set and non-empty: an empty Nickname is dropped, and the
        // receiver then reads Nickname as null with its flag false.
        if (__isset.Nickname && !string.IsNullOrEmpty(Nickname))
        {
          field.Name = "Nickname";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Nickname);
          oprot.WriteFieldEnd();
        }
        if (__isset.Gender)
        {
          field.Name = "Gender";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)Gender);
          oprot.WriteFieldEnd();
        }
        // Outfit is left out when null even if its flag was raised by assigning null, so
        // WriteFieldBegin is never followed by a missing struct.
        if (Outfit != null && __isset.Outfit)
        {
          field.Name = "Outfit";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          Outfit.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (__isset.Greeting && !string.IsNullOrEmpty(Greeting))
        {
          field.Name = "Greeting";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Greeting);
          oprot.WriteFieldEnd();
        }
        if (__isset.TownId)
        {
          field.Name = "TownId";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(TownId);
          oprot.WriteFieldEnd();
        }
        if (__isset.GameFriendCount)
        {
          field.Name = "GameFriendCount";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(GameFriendCount);
          oprot.WriteFieldEnd();
        }
        if (__isset.FollowerCount)
        {
          field.Name = "FollowerCount";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(FollowerCount);
          oprot.WriteFieldEnd();
        }
        if (__isset.Relation)
        {
          field.Name = "Relation";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)Relation);
          oprot.WriteFieldEnd();
        }
        if (__isset.FameRef)
        {
          field.Name = "FameRef";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(FameRef);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }
  }

}
