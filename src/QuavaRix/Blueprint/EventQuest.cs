/*
 * Holds one event quest record of 24 values and moves it to and from a Thrift protocol stream
 * under field IDs 1 to 24. Each property setter marks its value as present in a private flag
 * struct. Write emits only flagged fields, and for the string and list fields only those that are
 * non-empty. Read decodes fields by ID and wire type and assigns them through the same setters, so
 * every field it accepts is flagged again. A record that goes through Write and then Read keeps
 * its present values, but an empty Script or reward list comes back unset.
 */
namespace QuavaRix.Blueprint
{

  /// <summary>
  /// Read and Write must agree on each field's ID and wire type: a value written under a different
  /// type is skipped on read rather than converted.
  /// </summary>
  public class EventQuest : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Backing fields keep only the values, and presence is tracked in __isset, so a 0 here can
    /// mean either never set or explicitly set to 0.
    /// </summary>
    private int _ID;
    private short _MinLevel;
    private short _MaxLevel;
    private int _OpenNpcID;
    private EventQuestActionType _Action1;
    private int _Action1Param1;
    private int _Action1Param2;
    private int _Action1Param3;
    private EventQuestActionType _Action2;
    private int _Action2Param1;
    private int _Action2Param2;
    private int _Action2Param3;
    /// <summary>
    /// Like MinLevel, MaxLevel, Exp, Coin, Crystal and Heart, this is a 16-bit value that travels
    /// as I16, so it holds -32768 to 32767 only.
    /// </summary>
    private short _TimeLimit;
    /// <summary>
    /// Stays null until assigned or read; Write leaves it out while it is null or empty.
    /// </summary>
    private string _Script;
    private short _Exp;
    private short _Coin;
    private short _Crystal;
    /// <summary>
    /// The five reward lists stay null until assigned or read, and Read always replaces them with
    /// fresh lists.
    /// </summary>
    private global::System.Collections.Generic.List<RewardItem> _EquipmentReward;
    private global::System.Collections.Generic.List<RewardItem> _FurnitureReward;
    private global::System.Collections.Generic.List<RewardItem> _StuffReward;
    private global::System.Collections.Generic.List<RewardItem> _ArtifactReward;
    private short _Heart;
    private global::System.Collections.Generic.List<RewardItem> _TicketReward;
    private int _Fame;
    /// <summary>
    /// Per-field presence flags; as a struct field it starts with every flag false, and only the
    /// property setters turn flags on.
    /// </summary>
    private Isset __isset;

    /// <summary>
    /// Leaves every value at its type default with no field flagged, so writing a fresh instance
    /// emits only the stop marker.
    /// </summary>
    public EventQuest()
    {
    }

    public int ID
    {
      get
      {
        return _ID;
      }
      set
      {
        // Flagging happens on every assignment, even of 0, so an explicit 0 is written while an
        // untouched ID is not.
        __isset.ID = true;
        this._ID = value;
      }
    }

    public short MinLevel
    {
      get
      {
        return _MinLevel;
      }
      set
      {
        // Nothing here relates MinLevel to MaxLevel; any pair of 16-bit values is stored as given.
        __isset.MinLevel = true;
        this._MinLevel = value;
      }
    }

    public short MaxLevel
    {
      get
      {
        return _MaxLevel;
      }
      set
      {
        __isset.MaxLevel = true;
        this._MaxLevel = value;
      }
    }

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
    /// 
    /// <seealso cref="EventQuestActionType"/>
    /// </summary>
    public EventQuestActionType Action1
    {
      get
      {
        return _Action1;
      }
      set
      {
        // Any int cast to EventQuestActionType is accepted and stored; no check is made that it
        // names a defined member.
        __isset.Action1 = true;
        this._Action1 = value;
      }
    }

    public int Action1Param1
    {
      get
      {
        return _Action1Param1;
      }
      set
      {
        // The three parameters of each action are independent ints with their own flags, so one
        // can be present without the others.
        __isset.Action1Param1 = true;
        this._Action1Param1 = value;
      }
    }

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

    public int Action1Param3
    {
      get
      {
        return _Action1Param3;
      }
      set
      {
        __isset.Action1Param3 = true;
        this._Action1Param3 = value;
      }
    }

    /// <summary>
    /// 
    /// <seealso cref="EventQuestActionType"/>
    /// </summary>
    public EventQuestActionType Action2
    {
      get
      {
        return _Action2;
      }
      set
      {
        __isset.Action2 = true;
        this._Action2 = value;
      }
    }

    public int Action2Param1
    {
      get
      {
        return _Action2Param1;
      }
      set
      {
        __isset.Action2Param1 = true;
        this._Action2Param1 = value;
      }
    }

    public int Action2Param2
    {
      get
      {
        return _Action2Param2;
      }
      set
      {
        __isset.Action2Param2 = true;
        this._Action2Param2 = value;
      }
    }

    public int Action2Param3
    {
      get
      {
        return _Action2Param3;
      }
      set
      {
        __isset.Action2Param3 = true;
        this._Action2Param3 = value;
      }
    }

    public short TimeLimit
    {
      get
      {
        return _TimeLimit;
      }
      set
      {
        __isset.TimeLimit = true;
        this._TimeLimit = value;
      }
    }

    public string Script
    {
      get
      {
        return _Script;
      }
      set
      {
        // Assigning an empty string still sets the flag, but Write skips the field, so the value
        // does not survive a round trip.
        __isset.Script = true;
        this._Script = value;
      }
    }

    public short Exp
    {
      get
      {
        return _Exp;
      }
      set
      {
        // Exp, Coin, Crystal and Heart are 16-bit here, so a source sending them as I32 would have
        // them skipped on read.
        __isset.Exp = true;
        this._Exp = value;
      }
    }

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

    public short Crystal
    {
      get
      {
        return _Crystal;
      }
      set
      {
        __isset.Crystal = true;
        this._Crystal = value;
      }
    }

    public global::System.Collections.Generic.List<RewardItem> EquipmentReward
    {
      get
      {
        return _EquipmentReward;
      }
      // The getter returns the stored list itself, so items added through it after assignment are
      // included by the next Write.
      set
      {
        __isset.EquipmentReward = true;
        this._EquipmentReward = value;
      }
    }

    public global::System.Collections.Generic.List<RewardItem> FurnitureReward
    {
      get
      {
        return _FurnitureReward;
      }
      set
      {
        __isset.FurnitureReward = true;
        this._FurnitureReward = value;
      }
    }

    public global::System.Collections.Generic.List<RewardItem> StuffReward
    {
      get
      {
        return _StuffReward;
      }
      set
      {
        __isset.StuffReward = true;
        this._StuffReward = value;
      }
    }

    public global::System.Collections.Generic.List<RewardItem> ArtifactReward
    {
      get
      {
        return _ArtifactReward;
      }
      set
      {
        __isset.ArtifactReward = true;
        this._ArtifactReward = value;
      }
    }

    public short Heart
    {
      get
      {
        return _Heart;
      }
      set
      {
        __isset.Heart = true;
        this._Heart = value;
      }
    }

    public global::System.Collections.Generic.List<RewardItem> TicketReward
    {
      get
      {
        return _TicketReward;
      }
      set
      {
        // An assigned but empty list is flagged yet not written; after a round trip this property
        // reads back as null.
        __isset.TicketReward = true;
        this._TicketReward = value;
      }
    }

    public int Fame
    {
      get
      {
        return _Fame;
      }
      set
      {
        // Unlike the 16-bit reward amounts, Fame is a full 32-bit int and travels as I32.
        __isset.Fame = true;
        this._Fame = value;
      }
    }


    /// <summary>
    /// Fills this instance from the protocol's next struct. Values already set are not cleared, so
    /// fields missing from the stream keep whatever they held before.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Counts one level of nesting so the protocol can enforce its depth limit; the finally block
      // undoes it however Read exits.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          // Reads each field header in turn; the loop ends only at the Stop marker that closes the
          // struct.
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          // Dispatches on the numeric field ID; if an ID repeats in the stream, the later value
          // overwrites the earlier one.
          switch (field.ID)
          {
            case 1:
              // The wire type must match exactly: an ID of 1 sent as I16 falls to the else branch
              // and is skipped, leaving ID unset.
              if (field.Type == Thrift.Protocol.TType.I32) {
                ID = iprot.ReadI32();
              } else { 
                // Skipping consumes the whole value, nested content included, so the stream stays
                // aligned for the next header.
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I16) {
                MinLevel = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I16) {
                MaxLevel = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                OpenNpcID = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // The raw int is cast to the enum without range checking, so unknown action codes
                // are kept as numbers.
                Action1 = (EventQuestActionType)iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Action1Param1 = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Action1Param2 = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Action1Param3 = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 9:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Action2 = (EventQuestActionType)iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 10:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Action2Param1 = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 11:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Action2Param2 = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 12:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Action2Param3 = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 13:
              if (field.Type == Thrift.Protocol.TType.I16) {
                TimeLimit = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 14:
              if (field.Type == Thrift.Protocol.TType.String) {
                // An empty string arriving here is flagged as set, though Write would later leave
                // it out.
                Script = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 15:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Exp = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 16:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Coin = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 17:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Crystal = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 18:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // A new list is created on each occurrence, so a duplicated field 18 replaces
                  // the earlier items rather than appending to them.
                  EquipmentReward = new global::System.Collections.Generic.List<RewardItem>();
                  // The list header gives the element count; the loop reads exactly that many
                  // structs, and a count of 0 yields an empty but flagged list.
                  Thrift.Protocol.TList _list54 = iprot.ReadListBegin();
                  for( int _i55 = 0; _i55 < _list54.Count; ++_i55)
                  {
                    RewardItem _elem56 = new RewardItem();
                    _elem56 = new RewardItem();
                    // Each element decodes its own struct from the same protocol, advancing the
                    // shared stream position.
                    _elem56.Read(iprot);
                    EquipmentReward.Add(_elem56);
                  }
                  // Closes the list so the following ReadFieldEnd finds the stream at the field
                  // boundary.
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 19:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  FurnitureReward = new global::System.Collections.Generic.List<RewardItem>();
                  Thrift.Protocol.TList _list57 = iprot.ReadListBegin();
                  for( int _i58 = 0; _i58 < _list57.Count; ++_i58)
                  {
                    RewardItem _elem59 = new RewardItem();
                    _elem59 = new RewardItem();
                    _elem59.Read(iprot);
                    FurnitureReward.Add(_elem59);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 20:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  StuffReward = new global::System.Collections.Generic.List<RewardItem>();
                  Thrift.Protocol.TList _list60 = iprot.ReadListBegin();
                  for( int _i61 = 0; _i61 < _list60.Count; ++_i61)
                  {
                    RewardItem _elem62 = new RewardItem();
                    _elem62 = new RewardItem();
                    _elem62.Read(iprot);
                    StuffReward.Add(_elem62);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 21:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  ArtifactReward = new global::System.Collections.Generic.List<RewardItem>();
                  Thrift.Protocol.TList _list63 = iprot.ReadListBegin();
                  for( int _i64 = 0; _i64 < _list63.Count; ++_i64)
                  {
                    RewardItem _elem65 = new RewardItem();
                    _elem65 = new RewardItem();
                    _elem65.Read(iprot);
                    ArtifactReward.Add(_elem65);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 22:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Heart = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 23:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  TicketReward = new global::System.Collections.Generic.List<RewardItem>();
                  Thrift.Protocol.TList _list66 = iprot.ReadListBegin();
                  for( int _i67 = 0; _i67 < _list66.Count; ++_i67)
                  {
                    RewardItem _elem68 = new RewardItem();
                    _elem68 = new RewardItem();
                    _elem68.Read(iprot);
                    TicketReward.Add(_elem68);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 24:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Fame = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Unknown field IDs are skipped, so data with extra fields still reads; their values
            // are dropped and are not rewritten by Write.
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Each iteration must close its field, whether it was read, skipped or unknown, before
          // the next header is read.
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        // Runs even when a read throws, so a failed decode does not leave the depth counter
        // raised.
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Emits this instance as a struct whose fields appear in ascending ID order, 1 to 24, each
    /// only when its flag allows.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        // The struct name is passed to the protocol; the field IDs written below are what a reader
        // actually matches on.
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("EventQuest");
        oprot.WriteStructBegin(struc);
        // One field descriptor is reused; each block overwrites its name, type and ID before
        // writing the header.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Gating on the flag rather than the value means an explicitly set 0 is written and a
        // never-set field is omitted.
        if (__isset.ID) {
          field.Name = "ID";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(ID);
          oprot.WriteFieldEnd();
        }
        if (__isset.MinLevel) {
          field.Name = "MinLevel";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(MinLevel);
          oprot.WriteFieldEnd();
        }
        if (__isset.MaxLevel) {
          field.Name = "MaxLevel";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(MaxLevel);
          oprot.WriteFieldEnd();
        }
        if (__isset.OpenNpcID) {
          field.Name = "OpenNpcID";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(OpenNpcID);
          oprot.WriteFieldEnd();
        }
        if (__isset.Action1) {
          field.Name = "Action1";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          // The enum goes out as its underlying int, matching the I32 cast in Read for field 5.
          oprot.WriteI32((int)Action1);
          oprot.WriteFieldEnd();
        }
        if (__isset.Action1Param1) {
          field.Name = "Action1Param1";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Action1Param1);
          oprot.WriteFieldEnd();
        }
        if (__isset.Action1Param2) {
          field.Name = "Action1Param2";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Action1Param2);
          oprot.WriteFieldEnd();
        }
        if (__isset.Action1Param3) {
          field.Name = "Action1Param3";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Action1Param3);
          oprot.WriteFieldEnd();
        }
        if (__isset.Action2) {
          field.Name = "Action2";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)Action2);
          oprot.WriteFieldEnd();
        }
        if (__isset.Action2Param1) {
          field.Name = "Action2Param1";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Action2Param1);
          oprot.WriteFieldEnd();
        }
        if (__isset.Action2Param2) {
          field.Name = "Action2Param2";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 11;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Action2Param2);
          oprot.WriteFieldEnd();
        }
        if (__isset.Action2Param3) {
          field.Name = "Action2Param3";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 12;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Action2Param3);
          oprot.WriteFieldEnd();
        }
        if (__isset.TimeLimit) {
          field.Name = "TimeLimit";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 13;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(TimeLimit);
          oprot.WriteFieldEnd();
        }
        // Both conditions must hold: a set Script of "" or null writes nothing, so readers see
        // field 14 as absent.
        if (__isset.Script && !string.IsNullOrEmpty(Script)) {
          field.Name = "Script";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 14;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Script);
          oprot.WriteFieldEnd();
        }
        if (__isset.Exp) {
          field.Name = "Exp";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 15;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Exp);
          oprot.WriteFieldEnd();
        }
        if (__isset.Coin) {
          field.Name = "Coin";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 16;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Coin);
          oprot.WriteFieldEnd();
        }
        if (__isset.Crystal) {
          field.Name = "Crystal";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 17;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Crystal);
          oprot.WriteFieldEnd();
        }
        // A list is written only when flagged, non-null and non-empty; a list with 0 items is
        // omitted entirely, not written as an empty list.
        if (__isset.EquipmentReward && EquipmentReward != null && EquipmentReward.Count != 0) {
          field.Name = "EquipmentReward";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 18;
          oprot.WriteFieldBegin(field);
          {
            // The header records element type Struct and the current count, which Read uses as its
            // loop bound.
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, EquipmentReward.Count));
            foreach (RewardItem _iter69 in EquipmentReward)
            {
              // Each reward item writes its own nested struct into the same protocol.
              _iter69.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (__isset.FurnitureReward && FurnitureReward != null && FurnitureReward.Count != 0) {
          field.Name = "FurnitureReward";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 19;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, FurnitureReward.Count));
            foreach (RewardItem _iter70 in FurnitureReward)
            {
              _iter70.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (__isset.StuffReward && StuffReward != null && StuffReward.Count != 0) {
          field.Name = "StuffReward";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 20;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, StuffReward.Count));
            foreach (RewardItem _iter71 in StuffReward)
            {
              _iter71.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (__isset.ArtifactReward && ArtifactReward != null && ArtifactReward.Count != 0) {
          field.Name = "ArtifactReward";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 21;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, ArtifactReward.Count));
            foreach (RewardItem _iter72 in ArtifactReward)
            {
              _iter72.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (__isset.Heart) {
          field.Name = "Heart";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 22;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(Heart);
          oprot.WriteFieldEnd();
        }
        if (__isset.TicketReward && TicketReward != null && TicketReward.Count != 0) {
          field.Name = "TicketReward";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 23;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, TicketReward.Count));
            foreach (RewardItem _iter73 in TicketReward)
            {
              _iter73.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (__isset.Fame) {
          field.Name = "Fame";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 24;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Fame);
          oprot.WriteFieldEnd();
        }
        // The Stop marker is what ends Read's loop; without it a reader would go on reading
        // headers past this struct.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        // Balances the increment even if a nested Write throws.
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Holds one flag per property, 24 in all; a flag never returns to false once its setter has
    /// run.
    /// </summary>
    private struct Isset {
      public bool ID;
      public bool MinLevel;
      public bool MaxLevel;
      public bool OpenNpcID;
      public bool Action1;
      public bool Action1Param1;
      public bool Action1Param2;
      public bool Action1Param3;
      public bool Action2;
      public bool Action2Param1;
      public bool Action2Param2;
      public bool Action2Param3;
      public bool TimeLimit;
      public bool Script;
      public bool Exp;
      public bool Coin;
      public bool Crystal;
      public bool EquipmentReward;
      public bool FurnitureReward;
      public bool StuffReward;
      public bool ArtifactReward;
      public bool Heart;
      public bool TicketReward;
      public bool Fame;
    }
  }
}
