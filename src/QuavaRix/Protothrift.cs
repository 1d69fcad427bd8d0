/*
 * Declares the ranking messages that travel over Thrift: requests, acknowledgements and the
 * records they carry, each with its own Read and Write. Every class keeps private backing fields
 * plus a private Isset struct of flags, and every property setter raises its flag. Write emits
 * only flagged fields; reference fields are also skipped when null, and empty strings or empty
 * lists are skipped too. Read loops over incoming fields by numeric ID and assigns through the
 * setters, so whatever it reads comes out flagged. Nested structs and lists are handled by calling
 * the element type's own Read or Write on the same protocol. Each of those calls raises and lowers
 * the protocol's recursion depth counter inside try/finally.
 */
namespace QuavaRix {
    /// <summary>
    /// Records a change of reward-collect state for one ranking turn: which period and category the
    /// turn belongs to, the turn ID, and the new state. The field IDs 1 to 4 and their wire types
    /// are what Read and Write agree on. Changing an ID or a type on one side alone makes the other
    /// side skip that field.
    /// </summary>
    public class RankingChangeRewardCollectState : Thrift.Protocol.TBase
    {
      /// <summary>
      /// Backing fields hold C# defaults (0, or the enum value 0) until assigned. A zero here does
      /// not tell whether the value was ever set; only the matching Isset flag records that.
      /// </summary>
      private QuavaRix.Blueprint.RankingPeriod _Period;
      private QuavaRix.Blueprint.RankingCategory _Category;
      private long _TurnId;
      private RankingRewardCollectState _RewardCollectState;
      
      public QuavaRix.Blueprint.RankingPeriod Period
      {
        get
        {
          return _Period;
        }
        set
        {
          // The flag is raised on every assignment, including assigning the default. For example,
          // Period = default still makes Write emit field 1 with value 0.
          __isset.Period = true;
          this._Period = value;
        }
      }
      
      public QuavaRix.Blueprint.RankingCategory Category
      {
        get
        {
          return _Category;
        }
        set
        {
          __isset.Category = true;
          this._Category = value;
        }
      }
      
      public long TurnId
      {
        get
        {
          return _TurnId;
        }
        set
        {
          __isset.TurnId = true;
          this._TurnId = value;
        }
      }
      
      public RankingRewardCollectState RewardCollectState
      {
        get
        {
          return _RewardCollectState;
        }
        set
        {
          __isset.RewardCollectState = true;
          this._RewardCollectState = value;
        }
      }
      
      
      /// <summary>
      /// Because Isset is a struct field, all its flags start false on a new instance. No shown
      /// member lowers a flag once it is raised, so a field stays "set" for the object's lifetime.
      /// </summary>
      private Isset __isset;
      private struct Isset {
        public bool Period;
        public bool Category;
        public bool TurnId;
        public bool RewardCollectState;
      }
      
      /// <summary>
      /// Fills this instance from the protocol's current struct. Fields missing from the stream
      /// keep whatever value and flag the object already had, because nothing is reset first. Read
      /// into a fresh instance to get exactly the sender's fields.
      /// </summary>
      public void Read (Thrift.Protocol.TProtocol iprot)
      {
        // The depth counter is shared by nested struct reads on the same protocol. The finally
        // block lowers it again even when a read throws, so the count stays balanced across
        // failures.
        iprot.IncrementRecursionDepth();
        try
        {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          while (true)
          {
            field = iprot.ReadFieldBegin();
            // A Stop-type field ends the struct. It carries no ID, which is why the check comes
            // before the switch.
            if (field.Type == Thrift.Protocol.TType.Stop) { 
              break;
            }
            // Dispatch is by field ID alone. If an ID repeats, the later value overwrites the
            // earlier one.
            switch (field.ID)
            {
              case 1:
                // The wire type must match what Write uses for this ID. On a mismatch the value is
                // skipped, which keeps the stream aligned and leaves Period untouched.
                if (field.Type == Thrift.Protocol.TType.I32) {
                  // The cast accepts any 32-bit value without checking that it names a defined
                  // enum member. For example, 99 arrives as (RankingPeriod)99.
                  Period = (QuavaRix.Blueprint.RankingPeriod)iprot.ReadI32();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 2:
                if (field.Type == Thrift.Protocol.TType.I32) {
                  Category = (QuavaRix.Blueprint.RankingCategory)iprot.ReadI32();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 3:
                // TurnId is the one 64-bit field here, so it is checked against I64 rather than
                // I32.
                if (field.Type == Thrift.Protocol.TType.I64) {
                  TurnId = iprot.ReadI64();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 4:
                if (field.Type == Thrift.Protocol.TType.I32) {
                  // The collect state travels as its underlying int, just like the Blueprint enums
                  // in fields 1 and 2.
                  RewardCollectState = (RankingRewardCollectState)iprot.ReadI32();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              // IDs this class does not know, for example field 7 from a newer sender, are skipped
              // whole, including any nested content.
              default: 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                break;
            }
            // ReadFieldEnd runs for every field, whether it was read or skipped, so begin/end
            // calls stay paired.
            iprot.ReadFieldEnd();
          }
          iprot.ReadStructEnd();
        }
        finally
        {
          iprot.DecrementRecursionDepth();
        }
      }
      
      /// <summary>
      /// Serializes only the flagged fields, in ascending ID order, then the stop marker. An
      /// instance with nothing assigned produces an empty struct that holds only the stop marker.
      /// </summary>
      public void Write(Thrift.Protocol.TProtocol oprot) {
        oprot.IncrementRecursionDepth();
        try
        {
          var struc = new Thrift.Protocol.TStruct("RankingChangeRewardCollectState");
          oprot.WriteStructBegin(struc);
          // One TField is reused for all fields. Each block sets Name, Type and ID before
          // WriteFieldBegin, so a new block must set all three or it inherits the previous field's
          // values.
          var field = new Thrift.Protocol.TField();
          if (__isset.Period) {
            field.Name = "Period";
            field.Type = Thrift.Protocol.TType.I32;
            field.ID = 1;
            oprot.WriteFieldBegin(field);
            // The enum's int value goes on the wire, mirroring the cast back in Read.
            oprot.WriteI32((int)Period);
            oprot.WriteFieldEnd();
          }
          if (__isset.Category) {
            field.Name = "Category";
            field.Type = Thrift.Protocol.TType.I32;
            field.ID = 2;
            oprot.WriteFieldBegin(field);
            oprot.WriteI32((int)Category);
            oprot.WriteFieldEnd();
          }
          if (__isset.TurnId) {
            field.Name = "TurnId";
            // I64 here must stay in step with the I64 check in Read case 3.
            field.Type = Thrift.Protocol.TType.I64;
            field.ID = 3;
            oprot.WriteFieldBegin(field);
            oprot.WriteI64(TurnId);
            oprot.WriteFieldEnd();
          }
          if (__isset.RewardCollectState) {
            field.Name = "RewardCollectState";
            field.Type = Thrift.Protocol.TType.I32;
            field.ID = 4;
            oprot.WriteFieldBegin(field);
            oprot.WriteI32((int)RewardCollectState);
            oprot.WriteFieldEnd();
          }
          // The stop marker is what ends the Read loop on the receiving side. Omitting it would
          // make the reader consume bytes that belong to whatever follows.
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
namespace QuavaRix {




  /// <summary>
  /// 랭킹내 클라이언트 아바타 정보
  /// </summary>
  public class RankingRanker : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Backing fields for gender, outfit and town ID. Outfit is a reference, so it can be null even
    /// while its flag is set.
    /// </summary>
    private QuavaRix.Blueprint.Gender _Gender;
    private AvatarOutfit _Outfit;
    private long _TownId;
    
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
        // Assigning null still raises the flag, but Write's null check then omits field 2.
        __isset.Outfit = true;
        this._Outfit = value;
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
    
    
    private Isset __isset;
    /// <summary>
    /// All three flags start false, so a new RankingRanker writes nothing but the stop marker.
    /// </summary>
    private struct Isset {
      public bool Gender;
      public bool Outfit;
      public bool TownId;
    }
    
    /// <summary>
    /// Reads gender as I32, outfit as a nested struct and town ID as I64. Mismatched or unknown
    /// fields are skipped.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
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
              if (field.Type == Thrift.Protocol.TType.I32) {
                Gender = (QuavaRix.Blueprint.Gender)iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              // A new AvatarOutfit replaces any earlier one. Its own Read consumes the nested
              // struct up to and including that struct's stop marker, and it raises the shared
              // depth counter one more level.
              if (field.Type == Thrift.Protocol.TType.Struct) {
                Outfit = new AvatarOutfit();
                Outfit.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I64) {
                TownId = iprot.ReadI64();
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
    
    /// <summary>
    /// Writes the flagged fields in ID order. The nested outfit is written between the field
    /// markers of ID 2.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        var struc = new Thrift.Protocol.TStruct("RankingRanker");
        oprot.WriteStructBegin(struc);
        var field = new Thrift.Protocol.TField();
        if (__isset.Gender) {
          field.Name = "Gender";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)Gender);
          oprot.WriteFieldEnd();
        }
        // Both conditions must hold: the flag shows the outfit was assigned, and the null check
        // keeps Outfit.Write from being called on null.
        if (Outfit != null && __isset.Outfit) {
          field.Name = "Outfit";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          // The outfit writes its own struct begin, fields and stop marker inside field 2.
          Outfit.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (__isset.TownId) {
          field.Name = "TownId";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(TownId);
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
namespace QuavaRix {
  /// <summary>
  /// RankingRanker 요청하기
  /// </summary>
  public class RankingRankerReq : ReqBase, Thrift.Protocol.TBase
  {
    /// <summary>
    /// Holds the avatar ID until assigned. When AvatarId is never set, the request goes out with no
    /// field 1.
    /// </summary>
    private long _AvatarId;
    
    /// <summary>
    /// 아바타 아이디.
    /// </summary>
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
    
    
    private Isset __isset;
    private struct Isset {
      public bool AvatarId;
    }
    
    /// <summary>
    /// Reads only field 1, which must be I64. Any other field or type is skipped, leaving AvatarId
    /// and its flag unchanged.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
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
              if (field.Type == Thrift.Protocol.TType.I64) {
                AvatarId = iprot.ReadI64();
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
    
    /// <summary>
    /// Writes AvatarId only when its flag is raised. Zero is still written if it was assigned
    /// explicitly.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        var struc = new Thrift.Protocol.TStruct("RankingRankerReq");
        oprot.WriteStructBegin(struc);
        var field = new Thrift.Protocol.TField();
        if (__isset.AvatarId) {
          field.Name = "AvatarId";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(AvatarId);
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
namespace QuavaRix {
  /// <summary>
  /// The reply to a ranker request: a result code, and optionally the ranker's data as a nested
  /// RankingRanker. The result code travels as I32.
  /// </summary>
  public class RankingRankerAck : AckBase, Thrift.Protocol.TBase
  {
    /// <summary>
    /// Ranker is null until assigned or read, so callers should check it before use.
    /// </summary>
    private RankingResult _Result;
    private RankingRanker _Ranker;
    
    public RankingResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        this._Result = value;
      }
    }
    
    public RankingRanker Ranker
    {
      get
      {
        return _Ranker;
      }
      set
      {
        __isset.Ranker = true;
        this._Ranker = value;
      }
    }
    
    
    private Isset __isset;
    private struct Isset {
      public bool Result;
      public bool Ranker;
    }
    
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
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
              if (field.Type == Thrift.Protocol.TType.I32) {
                // The result code is cast from the raw int without validation, as with the other
                // enum fields.
                Result = (RankingResult)iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              // A fresh RankingRanker is built for each occurrence of field 2. Its Read nests one
              // level deeper on the same protocol, and RankingRanker in turn nests its outfit, so
              // a full reply reaches three struct levels.
              if (field.Type == Thrift.Protocol.TType.Struct) {
                Ranker = new RankingRanker();
                Ranker.Read(iprot);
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
    
    /// <summary>
    /// Writes the result code and then the nested ranker, each only when flagged.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        var struc = new Thrift.Protocol.TStruct("RankingRankerAck");
        oprot.WriteStructBegin(struc);
        var field = new Thrift.Protocol.TField();
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)Result);
          oprot.WriteFieldEnd();
        }
        // A Ranker that was assigned null is flagged but omitted here, so the reader sees no field
        // 2 and leaves Ranker null.
        if (Ranker != null && __isset.Ranker) {
          field.Name = "Ranker";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          Ranker.Write(oprot);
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
namespace QuavaRix {
  /// <summary>
  /// Asks for a ranking record chosen by period and category. Both are enums sent as I32 with IDs 1
  /// and 2.
  /// </summary>
  public class RankingRecordReq : ReqBase, Thrift.Protocol.TBase
  {
    private QuavaRix.Blueprint.RankingPeriod _Period;
    private QuavaRix.Blueprint.RankingCategory _Category;
    
    public QuavaRix.Blueprint.RankingPeriod Period
    {
      get
      {
        return _Period;
      }
      set
      {
        __isset.Period = true;
        this._Period = value;
      }
    }
    
    public QuavaRix.Blueprint.RankingCategory Category
    {
      get
      {
        return _Category;
      }
      set
      {
        __isset.Category = true;
        this._Category = value;
      }
    }
    
    
    private Isset __isset;
    private struct Isset {
      public bool Period;
      public bool Category;
    }
    
    /// <summary>
    /// Reads period and category. Either can be absent, in which case it keeps its prior value and
    /// flag.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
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
              if (field.Type == Thrift.Protocol.TType.I32) {
                Period = (QuavaRix.Blueprint.RankingPeriod)iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Category = (QuavaRix.Blueprint.RankingCategory)iprot.ReadI32();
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
    
    /// <summary>
    /// Writes period and category in ID order. Unassigned ones are left out, not sent as zero.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        var struc = new Thrift.Protocol.TStruct("RankingRecordReq");
        oprot.WriteStructBegin(struc);
        var field = new Thrift.Protocol.TField();
        if (__isset.Period) {
          field.Name = "Period";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)Period);
          oprot.WriteFieldEnd();
        }
        if (__isset.Category) {
          field.Name = "Category";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)Category);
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
namespace QuavaRix {


  /// <summary>
  /// 랭킹내 개인 랭킹 기록
  /// </summary>
  public class RankingRecord : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Backing fields for one ranking entry. Rank is 32-bit, Score and AvatarId are 64-bit, and
    /// LevelPoint is 16-bit.
    /// </summary>
    private int _Rank;
    private long _Score;
    private long _AvatarId;
    private string _Nickname;
    /// <summary>
    /// LevelPoint is a short, so its values range from -32768 to 32767, and it travels as I16 to
    /// match.
    /// </summary>
    private short _LevelPoint;
    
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
    
    
    private Isset __isset;
    private struct Isset {
      public bool Rank;
      public bool Score;
      public bool AvatarId;
      public bool Nickname;
      public bool LevelPoint;
    }
    
    /// <summary>
    /// Reads the five entry fields by ID 1 to 5. Each field is accepted only with its exact wire
    /// type, and anything else is skipped.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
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
              if (field.Type == Thrift.Protocol.TType.I32) {
                // Rank is a plain int and needs no cast, unlike the enum fields elsewhere.
                Rank = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I64) {
                Score = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I64) {
                AvatarId = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.String) {
                // The string is read as the protocol decodes it. An absent field 4 leaves Nickname
                // null on a fresh instance.
                Nickname = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I16) {
                // ReadI16 matches the short type of LevelPoint, so no cast is needed.
                LevelPoint = iprot.ReadI16();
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
    
    /// <summary>
    /// Writes the flagged fields in ID order. Nickname has an extra emptiness check, unlike the
    /// numeric fields.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        var struc = new Thrift.Protocol.TStruct("RankingRecord");
        oprot.WriteStructBegin(struc);
        var field = new Thrift.Protocol.TField();
        if (__isset.Rank) {
          field.Name = "Rank";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Rank);
          oprot.WriteFieldEnd();
        }
        if (__isset.Score) {
          field.Name = "Score";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(Score);
          oprot.WriteFieldEnd();
        }
        if (__isset.AvatarId) {
          field.Name = "AvatarId";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(AvatarId);
          oprot.WriteFieldEnd();
        }
        // A nickname that is null or empty is not written even when flagged. For example, Nickname
        // = "" sends no field 4, and the receiver's fresh instance reads it back as null rather
        // than "".
        if (__isset.Nickname && !string.IsNullOrEmpty(Nickname)) {
          field.Name = "Nickname";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Nickname);
          oprot.WriteFieldEnd();
        }
        if (__isset.LevelPoint) {
          field.Name = "LevelPoint";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          // Written as I16 to match the I16 check in Read case 5.
          oprot.WriteI16(LevelPoint);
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
namespace QuavaRix {
  /// <summary>
  /// The reply to a ranking-record request: a result code plus an optional nested Ranking struct
  /// under ID 2.
  /// </summary>
  public class RankingRecordAck : AckBase, Thrift.Protocol.TBase
  {
    private RankingResult _Result;
    /// <summary>
    /// The Ranking reference stays null until it is assigned or read.
    /// </summary>
    private Ranking _Ranking;
    
    public RankingResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        this._Result = value;
      }
    }
    
    public Ranking Ranking
    {
      get
      {
        return _Ranking;
      }
      set
      {
        __isset.Ranking = true;
        this._Ranking = value;
      }
    }
    
    
    private Isset __isset;
    private struct Isset {
      public bool Result;
      public bool Ranking;
    }
    
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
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
              if (field.Type == Thrift.Protocol.TType.I32) {
                Result = (RankingResult)iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              // Each field 2 creates a new Ranking and lets its Read consume the nested struct. A
              // repeated field 2 replaces the earlier object.
              if (field.Type == Thrift.Protocol.TType.Struct) {
                Ranking = new Ranking();
                Ranking.Read(iprot);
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
    
    /// <summary>
    /// Writes the result code, then the nested Ranking when it is both flagged and non-null.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        var struc = new Thrift.Protocol.TStruct("RankingRecordAck");
        oprot.WriteStructBegin(struc);
        var field = new Thrift.Protocol.TField();
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)Result);
          oprot.WriteFieldEnd();
        }
        // Assigning null to Ranking raises the flag, but this check still leaves field 2 out.
        if (Ranking != null && __isset.Ranking) {
          field.Name = "Ranking";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          Ranking.Write(oprot);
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
namespace QuavaRix {

  /// <summary>
  /// 종료된 랭킹의 결과 기록
  /// </summary>
  public class RankingResultRecord : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Backing fields for one finished turn's outcome: period, category, turn ID, rank, collect
    /// state and the reward struct.
    /// </summary>
    private QuavaRix.Blueprint.RankingPeriod _Period;
    private QuavaRix.Blueprint.RankingCategory _Category;
    private long _TurnId;
    private int _Rank;
    private RankingRewardCollectState _RewardCollectState;
    /// <summary>
    /// RankingReward is the only reference field here, and the only one Write checks for null.
    /// </summary>
    private RankingReward _RankingReward;
    
    public QuavaRix.Blueprint.RankingPeriod Period
    {
      get
      {
        return _Period;
      }
      set
      {
        __isset.Period = true;
        this._Period = value;
      }
    }
    
    public QuavaRix.Blueprint.RankingCategory Category
    {
      get
      {
        return _Category;
      }
      set
      {
        __isset.Category = true;
        this._Category = value;
      }
    }
    
    public long TurnId
    {
      get
      {
        return _TurnId;
      }
      set
      {
        __isset.TurnId = true;
        this._TurnId = value;
      }
    }
    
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
    
    public RankingRewardCollectState RewardCollectState
    {
      get
      {
        return _RewardCollectState;
      }
      set
      {
        __isset.RewardCollectState = true;
        this._RewardCollectState = value;
      }
    }
    
    public RankingReward RankingReward
    {
      get
      {
        return _RankingReward;
      }
      set
      {
        __isset.RankingReward = true;
        this._RankingReward = value;
      }
    }
    
    
    private Isset __isset;
    private struct Isset {
      public bool Period;
      public bool Category;
      public bool TurnId;
      public bool Rank;
      public bool RewardCollectState;
      public bool RankingReward;
    }
    
    /// <summary>
    /// Reads six fields by ID. Field 6 is a nested struct, and the other five are scalars checked
    /// against their exact wire types.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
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
              if (field.Type == Thrift.Protocol.TType.I32) {
                Period = (QuavaRix.Blueprint.RankingPeriod)iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Category = (QuavaRix.Blueprint.RankingCategory)iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I64) {
                TurnId = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Rank = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // The collect state arrives as a raw int cast to the enum. It uses ID 5 here,
                // while RankingChangeRewardCollectState carries the same kind of value under ID 4.
                RewardCollectState = (RankingRewardCollectState)iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              // A fresh RankingReward is created and filled. When this record is read as a list
              // element, the read runs one level deeper than the list's owner.
              if (field.Type == Thrift.Protocol.TType.Struct) {
                RankingReward = new RankingReward();
                RankingReward.Read(iprot);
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
    
    /// <summary>
    /// Writes the scalar fields 1 to 5 when flagged, then the reward struct when it is flagged and
    /// non-null.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        var struc = new Thrift.Protocol.TStruct("RankingResultRecord");
        oprot.WriteStructBegin(struc);
        var field = new Thrift.Protocol.TField();
        if (__isset.Period) {
          field.Name = "Period";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)Period);
          oprot.WriteFieldEnd();
        }
        if (__isset.Category) {
          field.Name = "Category";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)Category);
          oprot.WriteFieldEnd();
        }
        if (__isset.TurnId) {
          field.Name = "TurnId";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(TurnId);
          oprot.WriteFieldEnd();
        }
        if (__isset.Rank) {
          field.Name = "Rank";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Rank);
          oprot.WriteFieldEnd();
        }
        if (__isset.RewardCollectState) {
          field.Name = "RewardCollectState";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)RewardCollectState);
          oprot.WriteFieldEnd();
        }
        // Both the flag and the null check are needed: assigning null raises the flag, but calling
        // Write on null would throw.
        if (RankingReward != null && __isset.RankingReward) {
          field.Name = "RankingReward";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          RankingReward.Write(oprot);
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
namespace QuavaRix {
  /// <summary>
  /// The reply to a result-record request: a result code and a list of finished-turn records, each
  /// serialized as a RankingResultRecord struct.
  /// </summary>
  public class RankingResultRecordAck : AckBase, Thrift.Protocol.TBase
  {
    private RankingResult _Result;
    /// <summary>
    /// The list reference is held as given, so it is the caller's list object that Write later
    /// iterates.
    /// </summary>
    private System.Collections.Generic.List<RankingResultRecord> _ResultRecordList;
    
    public RankingResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        this._Result = value;
      }
    }
    
    public System.Collections.Generic.List<RankingResultRecord> ResultRecordList
    {
      get
      {
        return _ResultRecordList;
      }
      set
      {
        __isset.ResultRecordList = true;
        this._ResultRecordList = value;
      }
    }
    
    
    private Isset __isset;
    private struct Isset {
      public bool Result;
      public bool ResultRecordList;
    }
    
    /// <summary>
    /// Reads the result code and the record list. List elements are read in stream order, so the
    /// order is the sender's.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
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
              if (field.Type == Thrift.Protocol.TType.I32) {
                Result = (RankingResult)iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // A new list replaces any existing one. If field 2 repeats, only the last list
                  // survives.
                  ResultRecordList = new System.Collections.Generic.List<RankingResultRecord>();
                  // The element count comes from the list header in the stream, and the loop reads
                  // exactly that many structs. For example, a header count of 3 yields three
                  // RankingResultRecord entries.
                  Thrift.Protocol.TList list = iprot.ReadListBegin();
                  for( int index = 0; index < list.Count; ++index)
                  {
                    RankingResultRecord element = new RankingResultRecord();
                    element = new RankingResultRecord();
                    // Each element reads its own struct, including its own stop marker, so the
                    // next loop iteration begins at the next element.
                    element.Read(iprot);
                    ResultRecordList.Add(element);
                  }
                  // The list end must be read before ReadFieldEnd so the protocol's begin/end
                  // calls stay paired.
                  iprot.ReadListEnd();
                }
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
    
    /// <summary>
    /// Writes the result code and, when present and non-empty, the record list under ID 2.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        var struc = new Thrift.Protocol.TStruct("RankingResultRecordAck");
        oprot.WriteStructBegin(struc);
        var field = new Thrift.Protocol.TField();
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)Result);
          oprot.WriteFieldEnd();
        }
        if (ResultRecordList != null && __isset.ResultRecordList) {
          // An empty list is not written at all. For example, ResultRecordList = new
          // List<RankingResultRecord>() sends only field 1, and the receiver's fresh instance
          // keeps ResultRecordList null rather than empty.
          if (ResultRecordList.Count > 0) {
            field.Name = "ResultRecordList";
            field.Type = Thrift.Protocol.TType.List;
            field.ID = 2;
            oprot.WriteFieldBegin(field);
            {
              // The header declares Struct elements and the current Count, so exactly that many
              // records must follow.
              oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, ResultRecordList.Count));
              {
                // Elements are not null-checked. Each entry has to be a RankingResultRecord
                // instance for its Write call to succeed.
                foreach (RankingResultRecord record in ResultRecordList)
                {
                  record.Write(oprot);
                }
                oprot.WriteListEnd();
              }
            }
            oprot.WriteFieldEnd();
          }
        }
        // The stop marker closes the ack struct after the optional list, which ends the reader's
        // field loop.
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
