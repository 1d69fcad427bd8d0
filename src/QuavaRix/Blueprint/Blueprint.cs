/*
 * Holds four data records: shellfish appearance intervals, shops, shop schedules and side quests.
 * Each record can encode itself to and decode itself from a Thrift protocol. Every property setter
 * stores its value and raises a matching flag in a private Isset struct. Write checks those flags,
 * so only properties that were assigned at some point are emitted, in ascending field-ID order and
 * ended by a stop marker. Read walks incoming fields until the stop marker, sends each one by
 * numeric ID and expected wire type through the same setters, and skips anything unknown or
 * mistyped. Shop also nests GrSize, Vector2f and MaterialItem records, whose own Read and Write
 * run inside its stream.
 */
namespace QuavaRix.Blueprint
{

  /// <summary>
  /// 조개 출현 주기 
  /// </summary>
  public class ShellfishSeq : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Backing value for ID, 0 on a new instance; reading it never tells whether it was assigned,
    /// which only the Isset flag records.
    /// </summary>
    private int _ID;
    private short _CoolTimeMinute;
    /// <summary>
    /// Assignment flags for this record. A new instance has every flag false, so writing an
    /// untouched object emits only the struct wrapper and the stop marker.
    /// </summary>
    private Isset __isset;

    /// <summary>
    /// ID, 데이터 참조 키
    /// </summary>
    public int ID
    {
      get
      {
        return _ID;
      }
      set
      {
        // The flag is raised even when the assigned value is 0, so an explicit zero is written
        // while a never-assigned ID is left out of the stream.
        __isset.ID = true;
        this._ID = value;
      }
    }

    /// <summary>
    /// 출현 주기, 분
    /// </summary>
    public short CoolTimeMinute
    {
      get
      {
        return _CoolTimeMinute;
      }
      set
      {
        // The interval is a 16-bit signed value, so at most 32767 minutes can be held. Raising the
        // flag here is what makes Write include field 2.
        __isset.CoolTimeMinute = true;
        this._CoolTimeMinute = value;
      }
    }

    /// <summary>
    /// Fills this instance from the struct at the protocol's current position. Nothing is cleared
    /// first, so fields missing from the stream keep whatever values and flags the object already
    /// had.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol ip)
    {
      // Counts nesting depth so the protocol can bound recursion; the finally block undoes the
      // increment even when a read throws, keeping the counter balanced.
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        // Fields may arrive in any order and any number of times; only a header of type Stop ends
        // the loop, and a repeated ID simply overwrites the earlier value.
        while (true)
        {
          Thrift.Protocol.TField field = ip.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          // Dispatch goes by numeric field ID, not by name. A known ID that carries an unexpected
          // wire type is skipped rather than converted, so that property stays as it was.
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // Assigning through the property rather than the backing field raises the Isset
                // flag, so a decoded value is written again by Write.
                ID = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I16) {
                CoolTimeMinute = ip.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are consumed and dropped, so a stream carrying extra fields still
            // decodes into the two known properties.
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // Every field, including skipped ones, is closed before the next header is read.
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
    /// Encodes only the flagged properties. An unassigned property is absent from the output rather
    /// than sent as zero, so a reader keeps its own value for it.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ShellfishSeq");
        // A single field descriptor is reused for every field, so each block sets Name, Type and
        // ID again before calling WriteFieldBegin.
        Thrift.Protocol.TField field_ = new Thrift.Protocol.TField();
        op.WriteStructBegin(struc);
        if (__isset.ID) {
          field_.Name = "ID";
          field_.Type = Thrift.Protocol.TType.I32;
          field_.ID = 1;
          op.WriteFieldBegin(field_);
          op.WriteI32(ID);
          op.WriteFieldEnd();
        }
        // Fields are emitted in ascending ID order, 1 then 2, whichever property was assigned
        // first.
        if (__isset.CoolTimeMinute) {
          field_.Name = "CoolTimeMinute";
          field_.Type = Thrift.Protocol.TType.I16;
          field_.ID = 2;
          op.WriteFieldBegin(field_);
          op.WriteI16(CoolTimeMinute);
          op.WriteFieldEnd();
        }
        // This stop marker is what ends the reader's loop in Read; without it the reader would go
        // on treating following bytes as field headers.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// One flag per property. Only the setters raise a flag, nothing here lowers one, and Write
    /// reads the flags.
    /// </summary>
    private struct Isset {
      public bool ID;
      public bool CoolTimeMinute;
    }
  }

  /// <summary>
  /// 출입가능한 수정구
  /// </summary>
  public class Shop : Thrift.Protocol.TBase
  {
    private int _ID;
    private string _Exterior;
    private string _Interior;
    private string _BGM;
    /// <summary>
    /// Nested records are held by reference; Read replaces each one with a new instance instead of
    /// filling the existing object.
    /// </summary>
    private GrSize _Area;
    private Vector2f _PivotOffset;
    private sbyte _Grade;
    private short _LevLimit;
    private int _Price;
    private short _StandCount;
    private int _Npc;
    private MaterialItem _Material1;
    private MaterialItem _Material2;
    private MaterialItem _Material3;
    private int _FieldPointLimit;
    private bool _Dummy;
    private int _QuestLimit;
    private int _BundleNumber;
    /// <summary>
    /// Enum-typed property that travels on the wire as a 32-bit integer in both directions.
    /// </summary>
    private ShopType _ShopType;
    private int _GroupID;
    /// <summary>
    /// Twenty flags, one per property, in the same order as field IDs 1 through 20.
    /// </summary>
    private Isset __isset;

    /// <summary>
    /// ID, 데이터 참조 키
    /// </summary>
    public int ID
    {
      get
      {
        return _ID;
      }
      set
      {
        __isset.ID = true;
        this._ID = value;
      }
    }

    /// <summary>
    /// 외형(건물) 프리팹
    /// </summary>
    public string Exterior
    {
      get
      {
        return _Exterior;
      }
      set
      {
        __isset.Exterior = true;
        // Assigning null or an empty string still raises the flag, but Write also requires a
        // non-empty value. An empty prefab name is therefore never sent, and a reader starting
        // from a new object leaves it null.
        this._Exterior = value;
      }
    }

    /// <summary>
    /// 내부(지하 매장) 프리팹
    /// </summary>
    public string Interior
    {
      get
      {
        return _Interior;
      }
      set
      {
        __isset.Interior = true;
        this._Interior = value;
      }
    }

    /// <summary>
    /// 배경음
    /// </summary>
    public string BGM
    {
      get
      {
        return _BGM;
      }
      set
      {
        __isset.BGM = true;
        this._BGM = value;
      }
    }

    public GrSize Area
    {
      get
      {
        return _Area;
      }
      set
      {
        __isset.Area = true;
        // Assigning null still raises the flag; Write then skips the field, because it also
        // requires a non-null reference.
        this._Area = value;
      }
    }

    /// <summary>
    /// 중심
    /// </summary>
    public Vector2f PivotOffset
    {
      get
      {
        return _PivotOffset;
      }
      set
      {
        __isset.PivotOffset = true;
        this._PivotOffset = value;
      }
    }

    /// <summary>
    /// 등급
    /// </summary>
    public sbyte Grade
    {
      get
      {
        return _Grade;
      }
      set
      {
        __isset.Grade = true;
        this._Grade = value;
      }
    }

    /// <summary>
    /// 제작 필요 레벨
    /// </summary>
    public short LevLimit
    {
      get
      {
        return _LevLimit;
      }
      set
      {
        __isset.LevLimit = true;
        this._LevLimit = value;
      }
    }

    /// <summary>
    /// 제작에 필요한 코인량
    /// </summary>
    public int Price
    {
      get
      {
        return _Price;
      }
      set
      {
        __isset.Price = true;
        this._Price = value;
      }
    }

    /// <summary>
    /// 최대 노점 수
    /// </summary>
    public short StandCount
    {
      get
      {
        return _StandCount;
      }
      set
      {
        __isset.StandCount = true;
        this._StandCount = value;
      }
    }

    /// <summary>
    /// 매장 내 NPC 번호
    /// </summary>
    public int Npc
    {
      get
      {
        return _Npc;
      }
      set
      {
        __isset.Npc = true;
        this._Npc = value;
      }
    }

    /// <summary>
    /// 제작에 필요한 비료
    /// </summary>
    public MaterialItem Material1
    {
      get
      {
        return _Material1;
      }
      set
      {
        __isset.Material1 = true;
        this._Material1 = value;
      }
    }

    /// <summary>
    /// 제작에 필요한 비료
    /// </summary>
    public MaterialItem Material2
    {
      get
      {
        return _Material2;
      }
      set
      {
        __isset.Material2 = true;
        this._Material2 = value;
      }
    }

    /// <summary>
    /// 제작에 필요한 비료
    /// </summary>
    public MaterialItem Material3
    {
      get
      {
        return _Material3;
      }
      set
      {
        __isset.Material3 = true;
        this._Material3 = value;
      }
    }

    /// <summary>
    /// 필드내 배치 가능 포인트
    /// </summary>
    public int FieldPointLimit
    {
      get
      {
        return _FieldPointLimit;
      }
      set
      {
        __isset.FieldPointLimit = true;
        this._FieldPointLimit = value;
      }
    }

    public bool Dummy
    {
      get
      {
        return _Dummy;
      }
      set
      {
        __isset.Dummy = true;
        this._Dummy = value;
      }
    }

    /// <summary>
    /// 퀘스트 배치수
    /// </summary>
    public int QuestLimit
    {
      get
      {
        return _QuestLimit;
      }
      set
      {
        __isset.QuestLimit = true;
        this._QuestLimit = value;
      }
    }

    /// <summary>
    /// 함께 제거될 번들 수
    /// </summary>
    public int BundleNumber
    {
      get
      {
        return _BundleNumber;
      }
      set
      {
        __isset.BundleNumber = true;
        this._BundleNumber = value;
      }
    }

    public ShopType ShopType
    {
      get
      {
        return _ShopType;
      }
      set
      {
        __isset.ShopType = true;
        this._ShopType = value;
      }
    }

    /// <summary>
    /// 이웃 그룹아이디
    /// </summary>
    public int GroupID
    {
      get
      {
        return _GroupID;
      }
      set
      {
        __isset.GroupID = true;
        this._GroupID = value;
      }
    }

    /// <summary>
    /// Decodes field IDs 1 through 20 into the matching properties. It follows the same loop, skip
    /// and recursion-depth rules as the other records, and adds nested struct reads for Area,
    /// PivotOffset and the three materials.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          Thrift.Protocol.TField field = ip.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                ID = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              // Each string field is accepted only with the String wire type; the three prefab and
              // audio names are read the same way.
              if (field.Type == Thrift.Protocol.TType.String) {
                Exterior = ip.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.String) {
                Interior = ip.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.String) {
                BGM = ip.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              // A new GrSize is assigned first, which raises the flag, and is then filled by its
              // own Read from the same protocol. A previously held Area object is not modified.
              if (field.Type == Thrift.Protocol.TType.Struct) {
                Area = new GrSize();
                Area.Read(ip);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // Same pattern as Area: the new Vector2f replaces any earlier reference before its
                // contents are decoded.
                PivotOffset = new Vector2f();
                PivotOffset.Read(ip);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              // The Byte wire type carries a signed 8-bit value, which matches the sbyte Grade, so
              // grades range from -128 to 127.
              if (field.Type == Thrift.Protocol.TType.Byte) {
                Grade = ip.ReadByte();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              // LevLimit is 16-bit on the wire and in memory, so required levels above 32767
              // cannot be held.
              if (field.Type == Thrift.Protocol.TType.I16) {
                LevLimit = ip.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Price = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 10:
              if (field.Type == Thrift.Protocol.TType.I16) {
                StandCount = ip.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 11:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Npc = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 12:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // Each material slot is decoded independently. A stream that holds only field 13
                // replaces Material2 and leaves Material1 and Material3 as they were.
                Material1 = new MaterialItem();
                Material1.Read(ip);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 13:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                Material2 = new MaterialItem();
                Material2.Read(ip);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 14:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                Material3 = new MaterialItem();
                Material3.Read(ip);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 15:
              if (field.Type == Thrift.Protocol.TType.I32) {
                FieldPointLimit = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 16:
              if (field.Type == Thrift.Protocol.TType.Bool) {
                Dummy = ip.ReadBool();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 17:
              if (field.Type == Thrift.Protocol.TType.I32) {
                QuestLimit = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 18:
              if (field.Type == Thrift.Protocol.TType.I32) {
                BundleNumber = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 19:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // The integer is cast to the enum without validation, so a number with no named
                // ShopType member is stored unchanged, e.g. 7 becomes (ShopType)7.
                ShopType = (ShopType)ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 20:
              if (field.Type == Thrift.Protocol.TType.I32) {
                GroupID = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // The field is closed after the switch, whether the value was read or skipped.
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
    /// Writes flagged fields 1 through 20 in ascending order. Strings also need a non-empty value
    /// and nested records a non-null reference; every other field needs only its flag.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Shop");
        Thrift.Protocol.TField field_ = new Thrift.Protocol.TField();
        op.WriteStructBegin(struc);
        if (__isset.ID) {
          field_.Name = "ID";
          field_.Type = Thrift.Protocol.TType.I32;
          field_.ID = 1;
          op.WriteFieldBegin(field_);
          op.WriteI32(ID);
          op.WriteFieldEnd();
        }
        // Both conditions must hold. For example, Exterior assigned "" is flagged but not written,
        // and Exterior never assigned is not written even though IsNullOrEmpty would also fail.
        if (__isset.Exterior && !string.IsNullOrEmpty(Exterior)) {
          field_.Name = "Exterior";
          field_.Type = Thrift.Protocol.TType.String;
          field_.ID = 2;
          op.WriteFieldBegin(field_);
          op.WriteString(Exterior);
          op.WriteFieldEnd();
        }
        if (__isset.Interior && !string.IsNullOrEmpty(Interior)) {
          field_.Name = "Interior";
          field_.Type = Thrift.Protocol.TType.String;
          field_.ID = 3;
          op.WriteFieldBegin(field_);
          op.WriteString(Interior);
          op.WriteFieldEnd();
        }
        if (__isset.BGM && !string.IsNullOrEmpty(BGM)) {
          field_.Name = "BGM";
          field_.Type = Thrift.Protocol.TType.String;
          field_.ID = 4;
          op.WriteFieldBegin(field_);
          op.WriteString(BGM);
          op.WriteFieldEnd();
        }
        // The null test comes before the flag test, so Area.Write is never reached on a null
        // reference even when the flag is set.
        if (Area != null && __isset.Area) {
          field_.Name = "Area";
          field_.Type = Thrift.Protocol.TType.Struct;
          field_.ID = 5;
          op.WriteFieldBegin(field_);
          // Encoding of the nested record is handed to its own Write, bracketed by this field's
          // begin and end markers.
          Area.Write(op);
          op.WriteFieldEnd();
        }
        if (PivotOffset != null && __isset.PivotOffset) {
          field_.Name = "PivotOffset";
          field_.Type = Thrift.Protocol.TType.Struct;
          field_.ID = 6;
          op.WriteFieldBegin(field_);
          PivotOffset.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.Grade) {
          field_.Name = "Grade";
          field_.Type = Thrift.Protocol.TType.Byte;
          field_.ID = 7;
          op.WriteFieldBegin(field_);
          // Grade is sent with the Byte type so Read's type check for field 7 accepts it.
          op.WriteByte(Grade);
          op.WriteFieldEnd();
        }
        if (__isset.LevLimit) {
          field_.Name = "LevLimit";
          field_.Type = Thrift.Protocol.TType.I16;
          field_.ID = 8;
          op.WriteFieldBegin(field_);
          op.WriteI16(LevLimit);
          op.WriteFieldEnd();
        }
        if (__isset.Price) {
          field_.Name = "Price";
          field_.Type = Thrift.Protocol.TType.I32;
          field_.ID = 9;
          op.WriteFieldBegin(field_);
          op.WriteI32(Price);
          op.WriteFieldEnd();
        }
        if (__isset.StandCount) {
          field_.Name = "StandCount";
          field_.Type = Thrift.Protocol.TType.I16;
          field_.ID = 10;
          op.WriteFieldBegin(field_);
          op.WriteI16(StandCount);
          op.WriteFieldEnd();
        }
        if (__isset.Npc) {
          field_.Name = "Npc";
          field_.Type = Thrift.Protocol.TType.I32;
          field_.ID = 11;
          op.WriteFieldBegin(field_);
          op.WriteI32(Npc);
          op.WriteFieldEnd();
        }
        // The three material slots are checked separately, so any subset of them may appear in the
        // output.
        if (Material1 != null && __isset.Material1) {
          field_.Name = "Material1";
          field_.Type = Thrift.Protocol.TType.Struct;
          field_.ID = 12;
          op.WriteFieldBegin(field_);
          Material1.Write(op);
          op.WriteFieldEnd();
        }
        if (Material2 != null && __isset.Material2) {
          field_.Name = "Material2";
          field_.Type = Thrift.Protocol.TType.Struct;
          field_.ID = 13;
          op.WriteFieldBegin(field_);
          Material2.Write(op);
          op.WriteFieldEnd();
        }
        if (Material3 != null && __isset.Material3) {
          field_.Name = "Material3";
          field_.Type = Thrift.Protocol.TType.Struct;
          field_.ID = 14;
          op.WriteFieldBegin(field_);
          Material3.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.FieldPointLimit) {
          field_.Name = "FieldPointLimit";
          field_.Type = Thrift.Protocol.TType.I32;
          field_.ID = 15;
          op.WriteFieldBegin(field_);
          op.WriteI32(FieldPointLimit);
          op.WriteFieldEnd();
        }
        if (__isset.Dummy) {
          field_.Name = "Dummy";
          field_.Type = Thrift.Protocol.TType.Bool;
          field_.ID = 16;
          op.WriteFieldBegin(field_);
          // Dummy is written whenever flagged, including a false value.
          op.WriteBool(Dummy);
          op.WriteFieldEnd();
        }
        if (__isset.QuestLimit) {
          field_.Name = "QuestLimit";
          field_.Type = Thrift.Protocol.TType.I32;
          field_.ID = 17;
          op.WriteFieldBegin(field_);
          op.WriteI32(QuestLimit);
          op.WriteFieldEnd();
        }
        if (__isset.BundleNumber) {
          field_.Name = "BundleNumber";
          field_.Type = Thrift.Protocol.TType.I32;
          field_.ID = 18;
          op.WriteFieldBegin(field_);
          op.WriteI32(BundleNumber);
          op.WriteFieldEnd();
        }
        if (__isset.ShopType) {
          field_.Name = "ShopType";
          field_.Type = Thrift.Protocol.TType.I32;
          field_.ID = 19;
          op.WriteFieldBegin(field_);
          // The enum is sent as its underlying integer under the I32 type, mirroring the cast in
          // Read.
          op.WriteI32((int)ShopType);
          op.WriteFieldEnd();
        }
        if (__isset.GroupID) {
          field_.Name = "GroupID";
          field_.Type = Thrift.Protocol.TType.I32;
          field_.ID = 20;
          op.WriteFieldBegin(field_);
          op.WriteI32(GroupID);
          op.WriteFieldEnd();
        }
        // Ends the field list after the highest ID, 20, so a reader's loop terminates.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Flags mirror the twenty properties; a flag stays true once set, even if the value is later
    /// set back to null or zero.
    /// </summary>
    private struct Isset {
      public bool ID;
      public bool Exterior;
      public bool Interior;
      public bool BGM;
      public bool Area;
      public bool PivotOffset;
      public bool Grade;
      public bool LevLimit;
      public bool Price;
      public bool StandCount;
      public bool Npc;
      public bool Material1;
      public bool Material2;
      public bool Material3;
      public bool FieldPointLimit;
      public bool Dummy;
      public bool QuestLimit;
      public bool BundleNumber;
      public bool ShopType;
      public bool GroupID;
    }
  }

  /// <summary>
  /// 상점별 비활성화 스케쥴 키
  /// </summary>
  public class ShopSchedule : Thrift.Protocol.TBase
  {
    private int _ID;
    private int _ShopID;
    /// <summary>
    /// Display is kept as a raw 16-bit number; neither Read nor Write checks it against the values
    /// listed in its documentation.
    /// </summary>
    private short _Display;
    /// <summary>
    /// Three assignment flags for ID, ShopID and Display, all false on a new instance.
    /// </summary>
    private Isset __isset;

    /// <summary>
    /// ID, 데이터 참조 키
    /// </summary>
    public int ID
    {
      get
      {
        return _ID;
      }
      set
      {
        __isset.ID = true;
        this._ID = value;
      }
    }

    /// <summary>
    /// 상점 키
    /// </summary>
    public int ShopID
    {
      get
      {
        return _ShopID;
      }
      set
      {
        __isset.ShopID = true;
        this._ShopID = value;
      }
    }

    /// <summary>
    /// 상점 상시 출력 여부0:상시 출력1:기간 내 출력
    /// </summary>
    public short Display
    {
      get
      {
        return _Display;
      }
      set
      {
        __isset.Display = true;
        this._Display = value;
      }
    }

    /// <summary>
    /// Decodes field IDs 1 to 3 through the setters. Fields that are missing, unknown or of the
    /// wrong type leave the instance's current values as they were.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          Thrift.Protocol.TField field = ip.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          // ShopID and ID share the I32 wire type, so only the field ID tells them apart; swapping
          // IDs 1 and 2 in a stream swaps the two values.
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                ID = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                ShopID = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Display = ip.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          ip.ReadFieldEnd();
        }
        // Reached only after a Stop header has ended the loop.
        ip.ReadStructEnd();
      }
      finally
      {
        ip.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Emits ID, ShopID and Display in that order, each only when its flag is set.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ShopSchedule");
        Thrift.Protocol.TField field_ = new Thrift.Protocol.TField();
        op.WriteStructBegin(struc);
        if (__isset.ID) {
          field_.Name = "ID";
          field_.Type = Thrift.Protocol.TType.I32;
          field_.ID = 1;
          op.WriteFieldBegin(field_);
          op.WriteI32(ID);
          op.WriteFieldEnd();
        }
        if (__isset.ShopID) {
          field_.Name = "ShopID";
          field_.Type = Thrift.Protocol.TType.I32;
          field_.ID = 2;
          op.WriteFieldBegin(field_);
          op.WriteI32(ShopID);
          op.WriteFieldEnd();
        }
        // Display is written whenever it was assigned, including 0, because only the flag is
        // tested.
        if (__isset.Display) {
          field_.Name = "Display";
          field_.Type = Thrift.Protocol.TType.I16;
          field_.ID = 3;
          op.WriteFieldBegin(field_);
          op.WriteI16(Display);
          op.WriteFieldEnd();
        }
        // The stop marker follows the last field, or stands alone when no flag is set.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool ID;
      public bool ShopID;
      public bool Display;
    }
  }

  /// <summary>
  /// 게임 규칙에 사용되는 데이터
  /// </summary>
  public class SideQuest : Thrift.Protocol.TBase
  {
    private int _ID;
    private short _LevLimit;
    private int _OpenNpcID;
    private SideQuestActionType _Action1;
    private int _Action1Param1;
    private int _Action1Param2;
    private short _Exp;
    private short _Coin;
    /// <summary>
    /// Boolean that is serialized with the Bool wire type under field ID 25.
    /// </summary>
    private bool _QuestOpenType;
    /// <summary>
    /// Nine flags, one per property; the struct is zeroed on construction, so nothing is written
    /// until a setter runs.
    /// </summary>
    private Isset __isset;

    /// <summary>
    /// ID, 데이터 참조 키
    /// </summary>
    public int ID
    {
      get
      {
        return _ID;
      }
      set
      {
        __isset.ID = true;
        this._ID = value;
      }
    }

    /// <summary>
    /// 퀘스트 허용레벨
    /// </summary>
    public short LevLimit
    {
      get
      {
        return _LevLimit;
      }
      set
      {
        __isset.LevLimit = true;
        this._LevLimit = value;
      }
    }

    /// <summary>
    /// 퀘스트 오픈 npc
    /// </summary>
    public int OpenNpcID
    {
      get
      {
        return _OpenNpcID;
      }
      set
      {
        __isset.OpenNpcID = true;
        this._OpenNpcID = value;
      }
    }

    /// <summary>
    /// 퀘스트 목표
    /// </summary>
    public SideQuestActionType Action1
    {
      get
      {
        return _Action1;
      }
      set
      {
        __isset.Action1 = true;
        this._Action1 = value;
      }
    }

    /// <summary>
    /// 퀘스트 목표 매개변수1
    /// </summary>
    public int Action1Param1
    {
      get
      {
        return _Action1Param1;
      }
      set
      {
        __isset.Action1Param1 = true;
        this._Action1Param1 = value;
      }
    }

    /// <summary>
    /// 퀘스트 목표 매개변수2
    /// </summary>
    public int Action1Param2
    {
      get
      {
        return _Action1Param2;
      }
      set
      {
        __isset.Action1Param2 = true;
        this._Action1Param2 = value;
      }
    }

    /// <summary>
    /// 성공조건 경험치
    /// </summary>
    public short Exp
    {
      get
      {
        return _Exp;
      }
      set
      {
        __isset.Exp = true;
        this._Exp = value;
      }
    }

    /// <summary>
    /// 성공조건 코인
    /// </summary>
    public short Coin
    {
      get
      {
        return _Coin;
      }
      set
      {
        __isset.Coin = true;
        this._Coin = value;
      }
    }

    /// <summary>
    /// 퀘스트 자동 시작 여부
    /// </summary>
    public bool QuestOpenType
    {
      get
      {
        return _QuestOpenType;
      }
      set
      {
        __isset.QuestOpenType = true;
        this._QuestOpenType = value;
      }
    }

    /// <summary>
    /// Decodes the nine known fields through their setters and skips everything else, keeping the
    /// recursion counter balanced by the finally block.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          Thrift.Protocol.TField field = ip.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          // Known field IDs are 1, 2, 4 to 7, 18, 19 and 25. Any other ID, such as 3 or 20, goes
          // to the default branch and is skipped.
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                ID = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I16) {
                LevLimit = ip.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                OpenNpcID = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // The integer is cast to SideQuestActionType without checking that a named member
                // exists, so unknown numbers are stored as they are.
                Action1 = (SideQuestActionType)ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // The two parameters are plain integers; their meaning depends on Action1, and
                // nothing here checks them against it.
                Action1Param1 = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Action1Param2 = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 18:
              if (field.Type == Thrift.Protocol.TType.I16) {
                // Exp and Coin are 16-bit values, so rewards above 32767 cannot be held, and a
                // field sent as I32 is skipped by the type check.
                Exp = ip.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 19:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Coin = ip.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 25:
              if (field.Type == Thrift.Protocol.TType.Bool) {
                // Only the Bool wire type is accepted; a 0 or 1 sent as an integer is skipped and
                // QuestOpenType keeps its current value.
                QuestOpenType = ip.ReadBool();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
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
    /// Writes flagged fields in ascending ID order, 1, 2, 4, 5, 6, 7, 18, 19, 25, using the same
    /// IDs and types that Read expects.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SideQuest");
        Thrift.Protocol.TField field_ = new Thrift.Protocol.TField();
        op.WriteStructBegin(struc);
        if (__isset.ID) {
          field_.Name = "ID";
          field_.Type = Thrift.Protocol.TType.I32;
          field_.ID = 1;
          op.WriteFieldBegin(field_);
          op.WriteI32(ID);
          op.WriteFieldEnd();
        }
        if (__isset.LevLimit) {
          field_.Name = "LevLimit";
          field_.Type = Thrift.Protocol.TType.I16;
          field_.ID = 2;
          op.WriteFieldBegin(field_);
          op.WriteI16(LevLimit);
          op.WriteFieldEnd();
        }
        if (__isset.OpenNpcID) {
          field_.Name = "OpenNpcID";
          field_.Type = Thrift.Protocol.TType.I32;
          field_.ID = 4;
          op.WriteFieldBegin(field_);
          op.WriteI32(OpenNpcID);
          op.WriteFieldEnd();
        }
        if (__isset.Action1) {
          field_.Name = "Action1";
          field_.Type = Thrift.Protocol.TType.I32;
          field_.ID = 5;
          op.WriteFieldBegin(field_);
          // The enum is sent as its underlying integer, matching the I32 check and cast in Read
          // for field 5.
          op.WriteI32((int)Action1);
          op.WriteFieldEnd();
        }
        if (__isset.Action1Param1) {
          field_.Name = "Action1Param1";
          field_.Type = Thrift.Protocol.TType.I32;
          field_.ID = 6;
          op.WriteFieldBegin(field_);
          op.WriteI32(Action1Param1);
          op.WriteFieldEnd();
        }
        if (__isset.Action1Param2) {
          field_.Name = "Action1Param2";
          field_.Type = Thrift.Protocol.TType.I32;
          field_.ID = 7;
          op.WriteFieldBegin(field_);
          op.WriteI32(Action1Param2);
          op.WriteFieldEnd();
        }
        if (__isset.Exp) {
          field_.Name = "Exp";
          field_.Type = Thrift.Protocol.TType.I16;
          field_.ID = 18;
          op.WriteFieldBegin(field_);
          op.WriteI16(Exp);
          op.WriteFieldEnd();
        }
        if (__isset.Coin) {
          field_.Name = "Coin";
          field_.Type = Thrift.Protocol.TType.I16;
          field_.ID = 19;
          op.WriteFieldBegin(field_);
          op.WriteI16(Coin);
          op.WriteFieldEnd();
        }
        // A false value is still written once assigned, because only the flag is tested. An
        // unassigned QuestOpenType is omitted, and a reader keeps its own value for it.
        if (__isset.QuestOpenType) {
          field_.Name = "QuestOpenType";
          field_.Type = Thrift.Protocol.TType.Bool;
          field_.ID = 25;
          op.WriteFieldBegin(field_);
          op.WriteBool(QuestOpenType);
          op.WriteFieldEnd();
        }
        // Terminates the field list so a reader's loop can stop after field 25 or earlier.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Flags follow the property order, not the field IDs, which have gaps; each is set only by its
    /// property's setter.
    /// </summary>
    private struct Isset {
      public bool ID;
      public bool LevLimit;
      public bool OpenNpcID;
      public bool Action1;
      public bool Action1Param1;
      public bool Action1Param2;
      public bool Exp;
      public bool Coin;
      public bool QuestOpenType;
    }
  }
}
