/*
 * Serializes and deserializes, with the Thrift protocol, a RandomBox reward collect request with
 * no fields, its acknowledgement, a ranking snapshot and a ranking change wrapper. In every class
 * that has fields, each property setter stores the value and also raises a matching flag in a
 * private Isset struct. Write uses those flags, and for references also null checks and list
 * sizes, to decide which numbered fields it puts on the wire. Read walks the incoming fields by ID
 * and assigns them through the same setters, so anything read is flagged as present again. Both
 * methods raise the protocol's recursion depth on entry and lower it in a finally block, which
 * keeps nested struct reads and writes balanced on the shared protocol object.
 */
using System;
using System.Collections.Generic;

namespace QuavaRix
{
/// <summary>
/// 바구니에서 보상을 획득하는 Ack입니다.
/// </summary>

  public class RandomBoxRewardCollectAck : AckBase, Thrift.Protocol.TBase
  {
    /// <summary>
    /// Backing field for Result, left at the enum's zero default until assigned. Write sends field
    /// 1 only when the setter has run, so an explicitly assigned zero is sent while an untouched
    /// default is not.
    /// </summary>
    private RandomBoxResult _Result;

    /// <summary>
    /// 결과<br/>
    /// <br/>
    /// <see cref="QuavaRix.RandomBoxResult"/>
    /// </summary>
    public RandomBoxResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        // The flag is raised on every assignment, even of the current value, and nothing in the
        // class lowers it again. Once set, field 1 is written by every later Write call.
        __isset.Result = true;
        this._Result = value;
      }
    }

    /// <summary>
    /// Assigning null still raises the flag. Write checks for null as well, so a null list is
    /// simply left out rather than causing an error.
    /// </summary>
    private List<RandomBoxChangeBase> _RandomBoxChangeList;

    /// <summary>
    /// 바구니 변경사항<br/>
    /// 소비한 바구니<br/>
    /// <br/>
    /// <seealso cref="QuavaRix.RandomBoxChangeBase"/>
    /// </summary>
    public List<RandomBoxChangeBase> RandomBoxChangeList
    {
      get
      {
        return _RandomBoxChangeList;
      }
      set
      {
        // The setter keeps the caller's list by reference, so any edits the caller makes to that
        // list before Write are what gets serialized.
        __isset.RandomBoxChangeList = true;
        this._RandomBoxChangeList = value;
      }
    }

    /// <summary>
    /// Field 3 on the wire. It follows the same rules as the other change lists: it is sent only if
    /// flagged, non-null and non-empty.
    /// </summary>
    private List<AvatarMoneyChangeBase> _MoneyChangeList;

    /// <summary>
    /// 재화 변경사항<br/>
    /// <br/>
    /// <seealso cref="QuavaRix.AvatarMoneyChangeBase"/>
    /// </summary>
    public List<AvatarMoneyChangeBase> MoneyChangeList
    {
      get
      {
        return _MoneyChangeList;
      }
      set
      {
        __isset.MoneyChangeList = true;
        this._MoneyChangeList = value;
      }
    }

    /// <summary>
    /// Field 4; the element type is BarnChangeBase, written and read one nested struct at a time.
    /// </summary>
    private List<BarnChangeBase> _BarnChangeList;

    /// <summary>
    /// 헛간 변경사항<br/>
    /// <br/>
    /// <seealso cref="QuavaRix.BarnChangeBase"/>
    /// </summary>
    public List<BarnChangeBase> BarnChangeList
    {
      get
      {
        return _BarnChangeList;
      }
      set
      {
        __isset.BarnChangeList = true;
        this._BarnChangeList = value;
      }
    }

    /// <summary>
    /// Field 5; handled exactly like field 4, with SiloChangeBase elements.
    /// </summary>
    private List<SiloChangeBase> _SiloChangeList;

    /// <summary>
    /// 사일로 변경사항<br/>
    /// <br/>
    /// <seealso cref="QuavaRix.SiloChangeBase"/>
    /// </summary>
    public List<SiloChangeBase> SiloChangeList
    {
      get
      {
        return _SiloChangeList;
      }
      set
      {
        __isset.SiloChangeList = true;
        this._SiloChangeList = value;
      }
    }

    /// <summary>
    /// Field 6; FurnitureChangeBase elements.
    /// </summary>
    private List<FurnitureChangeBase> _FurnitureChangeList;

    /// <summary>
    /// 가구 변경사항<br/>
    /// <br/>
    /// <seealso cref="QuavaRix.FurnitureChangeBase"/>
    /// </summary>
    public List<FurnitureChangeBase> FurnitureChangeList
    {
      get
      {
        return _FurnitureChangeList;
      }
      set
      {
        __isset.FurnitureChangeList = true;
        this._FurnitureChangeList = value;
      }
    }

    /// <summary>
    /// Field 7; ArtifactChangeBase elements.
    /// </summary>
    private List<ArtifactChangeBase> _ArtifactChangeList;

    /// <summary>
    /// 골동품 변경사항<br/>
    /// <br/>
    /// <seealso cref="QuavaRix.ArtifactChangeBase"/>
    /// </summary>
    public List<ArtifactChangeBase> ArtifactChangeList
    {
      get
      {
        return _ArtifactChangeList;
      }
      set
      {
        __isset.ArtifactChangeList = true;
        this._ArtifactChangeList = value;
      }
    }

    /// <summary>
    /// Field 8; TicketChangeBase elements.
    /// </summary>
    private List<TicketChangeBase> _TicketChangeList;

    /// <summary>
    /// 입장권 변경사항<br/>
    /// <br/>
    /// <seealso cref="QuavaRix.TicketChangeBase"/>
    /// </summary>
    public List<TicketChangeBase> TicketChangeList
    {
      get
      {
        return _TicketChangeList;
      }
      set
      {
        __isset.TicketChangeList = true;
        this._TicketChangeList = value;
      }
    }

    /// <summary>
    /// Field 9; MailChangeBase elements.
    /// </summary>
    private List<MailChangeBase> _MailChangeList;

    /// <summary>
    /// 편지 변경사항<br/>
    /// <br/>
    /// <seealso cref="QuavaRix.MailChangeBase"/>
    /// </summary>
    public List<MailChangeBase> MailChangeList
    {
      get
      {
        return _MailChangeList;
      }
      set
      {
        __isset.MailChangeList = true;
        this._MailChangeList = value;
      }
    }

    /// <summary>
    /// Field 10; AchievementChangeBase elements.
    /// </summary>
    private List<AchievementChangeBase> _AchievementChangeList;

    /// <summary>
    /// 업적 변경사항<br/>
    /// <br/>
    /// <seealso cref="QuavaRix.AchievementChangeBase"/>
    /// </summary>
    public List<AchievementChangeBase> AchievementChangeList
    {
      get
      {
        return _AchievementChangeList;
      }
      set
      {
        __isset.AchievementChangeList = true;
        this._AchievementChangeList = value;
      }
    }

    /// <summary>
    /// Field 11. This is the only single nested struct in this class, so an empty or default reward
    /// object is still sent whenever it is non-null and flagged.
    /// </summary>
    private RandomBoxReward _RandomBoxReward;

    /// <summary>
    /// 보상<br/>
    /// <br/>
    /// <seealso cref="QuavaRix.RandomBoxReward"/>
    /// </summary>
    public RandomBoxReward RandomBoxReward
    {
      get
      {
        return _RandomBoxReward;
      }
      set
      {
        __isset.RandomBoxReward = true;
        this._RandomBoxReward = value;
      }
    }

    /// <summary>
    /// Field 12. It is listed after field 11, and Write emits it in that position, so the wire
    /// order follows the field IDs.
    /// </summary>
    private List<AvatarLevelChangeBase> _LevelChangeList;

    /// <summary>
    /// 레벨 변경사항
    /// </summary>
    public List<AvatarLevelChangeBase> LevelChangeList
    {
      get
      {
        return _LevelChangeList;
      }
      set
      {
        __isset.LevelChangeList = true;
        this._LevelChangeList = value;
      }
    }

    /// <summary>
    /// Field 13, the highest ID this class reads. Any larger ID in the stream falls to the default
    /// branch and is skipped.
    /// </summary>
    private List<ClothBagChangeBase> _ClothBagChangeList;

    /// <summary>
    /// 가방 변경사항
    /// </summary>
    public List<ClothBagChangeBase> ClothBagChangeList
    {
      get
      {
        return _ClothBagChangeList;
      }
      set
      {
        __isset.ClothBagChangeList = true;
        this._ClothBagChangeList = value;
      }
    }

    /// <summary>
    /// Holds one presence flag per property. They are all false after construction because a bool
    /// in a struct defaults to false. Being a value-type field, the flags belong to each instance
    /// and are not shared between messages.
    /// </summary>
    private Isset __isset;

    /// <summary>
    /// Leaves every list and struct property null and Result at its default with no flags raised,
    /// so a fresh instance writes as an empty struct until properties are assigned.
    /// </summary>
    public RandomBoxRewardCollectAck() {
    }

    /// <summary>
    /// Fills the message from the stream until the Stop marker, matching fields by ID rather than
    /// by order. A known ID with an unexpected wire type, or an unknown ID, is skipped whole so
    /// that the reader stays aligned. Earlier state is not cleared: on a reused instance, fields
    /// missing from the stream keep their old values and flags.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // The depth is raised before any nested element is read, so nested structs count toward the
      // protocol's depth. The finally block lowers it again even if a read throws partway through.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          // The Stop marker is the only exit from the loop. A stream that ends without it leaves
          // the loop to the protocol's own read failure.
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // The raw 32-bit number is cast straight to the enum, and C# does not check such
                // casts. A number with no named member therefore arrives unchanged as that number.
                Result = (QuavaRix.RandomBoxResult)iprot.ReadI32();
              } else { 
                // Skipping consumes the value's bytes according to its declared type. Without this
                // step, the next ReadFieldBegin would start in the middle of the value.
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // A fresh list replaces any earlier one, so if field 2 appears twice in one
                  // stream only the last occurrence survives. The loop count comes from the list
                  // header: a header count of 3 runs three iterations, each reading one nested
                  // element.
                  RandomBoxChangeList = new List<RandomBoxChangeBase>();
                  Thrift.Protocol.TList _list14 = iprot.ReadListBegin();
                  for( int _i15 = 0; _i15 < _list14.Count; ++_i15)
                  {
                    // Each element is a new instance filled by its own Read, which consumes
                    // exactly that element's bytes so that the next iteration starts at the
                    // following element.
                    QuavaRix.RandomBoxChangeBase _elem16 = new QuavaRix.RandomBoxChangeBase();
                    _elem16 = new QuavaRix.RandomBoxChangeBase();
                    _elem16.Read(iprot);
                    RandomBoxChangeList.Add(_elem16);
                  }
                  // Closes the list framing after the last element. With a header count of 0 the
                  // loop body never runs, and the property ends as an empty but flagged list.
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // Field 3 goes through the same steps as field 2. A new list is allocated, its
                  // length comes from the header, and each element reads itself.
                  MoneyChangeList = new List<AvatarMoneyChangeBase>();
                  Thrift.Protocol.TList _list17 = iprot.ReadListBegin();
                  for( int _i18 = 0; _i18 < _list17.Count; ++_i18)
                  {
                    QuavaRix.AvatarMoneyChangeBase _elem19 = new QuavaRix.AvatarMoneyChangeBase();
                    _elem19 = new QuavaRix.AvatarMoneyChangeBase();
                    _elem19.Read(iprot);
                    MoneyChangeList.Add(_elem19);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // Field 4; same list procedure, building BarnChangeBase elements.
                  BarnChangeList = new List<BarnChangeBase>();
                  Thrift.Protocol.TList _list20 = iprot.ReadListBegin();
                  for( int _i21 = 0; _i21 < _list20.Count; ++_i21)
                  {
                    QuavaRix.BarnChangeBase _elem22 = new QuavaRix.BarnChangeBase();
                    _elem22 = new QuavaRix.BarnChangeBase();
                    _elem22.Read(iprot);
                    BarnChangeList.Add(_elem22);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // Field 5; same list procedure with SiloChangeBase.
                  SiloChangeList = new List<SiloChangeBase>();
                  Thrift.Protocol.TList _list23 = iprot.ReadListBegin();
                  for( int _i24 = 0; _i24 < _list23.Count; ++_i24)
                  {
                    QuavaRix.SiloChangeBase _elem25 = new QuavaRix.SiloChangeBase();
                    _elem25 = new QuavaRix.SiloChangeBase();
                    _elem25.Read(iprot);
                    SiloChangeList.Add(_elem25);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // Field 6; same list procedure with FurnitureChangeBase.
                  FurnitureChangeList = new List<FurnitureChangeBase>();
                  Thrift.Protocol.TList _list26 = iprot.ReadListBegin();
                  for( int _i27 = 0; _i27 < _list26.Count; ++_i27)
                  {
                    QuavaRix.FurnitureChangeBase _elem28 = new QuavaRix.FurnitureChangeBase();
                    _elem28 = new QuavaRix.FurnitureChangeBase();
                    _elem28.Read(iprot);
                    FurnitureChangeList.Add(_elem28);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // Field 7; same list procedure with ArtifactChangeBase.
                  ArtifactChangeList = new List<ArtifactChangeBase>();
                  Thrift.Protocol.TList _list29 = iprot.ReadListBegin();
                  for( int _i30 = 0; _i30 < _list29.Count; ++_i30)
                  {
                    QuavaRix.ArtifactChangeBase _elem31 = new QuavaRix.ArtifactChangeBase();
                    _elem31 = new QuavaRix.ArtifactChangeBase();
                    _elem31.Read(iprot);
                    ArtifactChangeList.Add(_elem31);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // Field 8; same list procedure with TicketChangeBase.
                  TicketChangeList = new List<TicketChangeBase>();
                  Thrift.Protocol.TList _list32 = iprot.ReadListBegin();
                  for( int _i33 = 0; _i33 < _list32.Count; ++_i33)
                  {
                    QuavaRix.TicketChangeBase _elem34 = new QuavaRix.TicketChangeBase();
                    _elem34 = new QuavaRix.TicketChangeBase();
                    _elem34.Read(iprot);
                    TicketChangeList.Add(_elem34);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 9:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // Field 9; same list procedure with MailChangeBase.
                  MailChangeList = new List<MailChangeBase>();
                  Thrift.Protocol.TList _list35 = iprot.ReadListBegin();
                  for( int _i36 = 0; _i36 < _list35.Count; ++_i36)
                  {
                    QuavaRix.MailChangeBase _elem37 = new QuavaRix.MailChangeBase();
                    _elem37 = new QuavaRix.MailChangeBase();
                    _elem37.Read(iprot);
                    MailChangeList.Add(_elem37);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 10:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // Field 10; same list procedure with AchievementChangeBase.
                  AchievementChangeList = new List<AchievementChangeBase>();
                  Thrift.Protocol.TList _list38 = iprot.ReadListBegin();
                  for( int _i39 = 0; _i39 < _list38.Count; ++_i39)
                  {
                    QuavaRix.AchievementChangeBase _elem40 = new QuavaRix.AchievementChangeBase();
                    _elem40 = new QuavaRix.AchievementChangeBase();
                    _elem40.Read(iprot);
                    AchievementChangeList.Add(_elem40);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 11:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // Field 11 is a single struct. The new object is assigned to the property first,
                // and its Read then fills that same object in place.
                RandomBoxReward = new RandomBoxReward();
                RandomBoxReward.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 12:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // Field 12; same list procedure with AvatarLevelChangeBase.
                  LevelChangeList = new List<AvatarLevelChangeBase>();
                  Thrift.Protocol.TList _list41 = iprot.ReadListBegin();
                  for( int _i42 = 0; _i42 < _list41.Count; ++_i42)
                  {
                    QuavaRix.AvatarLevelChangeBase _elem43 = new QuavaRix.AvatarLevelChangeBase();
                    _elem43 = new QuavaRix.AvatarLevelChangeBase();
                    _elem43.Read(iprot);
                    LevelChangeList.Add(_elem43);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 13:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // Field 13; same list procedure with ClothBagChangeBase.
                  ClothBagChangeList = new List<ClothBagChangeBase>();
                  Thrift.Protocol.TList _list44 = iprot.ReadListBegin();
                  for( int _i45 = 0; _i45 < _list44.Count; ++_i45)
                  {
                    QuavaRix.ClothBagChangeBase _elem46 = new QuavaRix.ClothBagChangeBase();
                    _elem46 = new QuavaRix.ClothBagChangeBase();
                    _elem46.Read(iprot);
                    ClothBagChangeList.Add(_elem46);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              // Covers IDs outside 1 to 13, so a stream carrying extra fields still reads, and
              // those values are dropped.
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Runs after every field, whether it was handled or skipped, to keep the protocol's
          // field framing paired with ReadFieldBegin.
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        // Pairs with the increment at the top of Read, so the shared protocol's depth returns to
        // its entry value whether Read finished or threw.
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes the struct header, then the fields in ascending ID order from 1 to 13, then Stop.
    /// Result is written whenever it is flagged. A list needs its flag, a non-null value and a
    /// Count above 0. Example: with MoneyChangeList set to two entries and BarnChangeList set to an
    /// empty list, only field 3 is written, holding two elements. After a round trip, the reader
    /// sees BarnChangeList as null and unflagged, not as empty.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        // The name is only the label passed to WriteStructBegin. Fields are identified on the wire
        // by their IDs, which must match the case numbers in Read.
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("RandomBoxRewardCollectAck");
        oprot.WriteStructBegin(struc);
        if (__isset.Result) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "Result";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          // The cast writes the enum's underlying number, the same 32-bit value that Read casts
          // back.
          oprot.WriteI32((int)Result);
          oprot.WriteFieldEnd();
        }
        // Both the flag and a non-null value are required, because the flag alone stays raised
        // after null is assigned.
        if ((__isset.RandomBoxChangeList) && (RandomBoxChangeList != null)) {
          // An empty list is left out entirely rather than written as a zero-length list.
          if (RandomBoxChangeList.Count > 0) {
            Thrift.Protocol.TField field = new Thrift.Protocol.TField();
            field.Name = "RandomBoxChangeList";
            field.Type = Thrift.Protocol.TType.List;
            field.ID = 2;
            oprot.WriteFieldBegin(field);
            {
              // The header declares Struct elements and the list's current count, and the foreach
              // must then write exactly that many. The list must therefore not change between
              // these two steps.
              oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, RandomBoxChangeList.Count));
              foreach (QuavaRix.RandomBoxChangeBase _iter47 in RandomBoxChangeList)
              {
                _iter47.Write(oprot);
              }
              oprot.WriteListEnd();
            }
            oprot.WriteFieldEnd();
          }
        }
        // Field 3 is written with the same list steps as field 2.
        if ((__isset.MoneyChangeList) && (MoneyChangeList != null)) {
          if (MoneyChangeList.Count > 0) {
            Thrift.Protocol.TField field = new Thrift.Protocol.TField();
            field.Name = "MoneyChangeList";
            field.Type = Thrift.Protocol.TType.List;
            field.ID = 3;
            oprot.WriteFieldBegin(field);
            {
              oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, MoneyChangeList.Count));
              foreach (QuavaRix.AvatarMoneyChangeBase _iter48 in MoneyChangeList)
              {
                _iter48.Write(oprot);
              }
              oprot.WriteListEnd();
            }
            oprot.WriteFieldEnd();
          }
        }
        // Field 4; same list steps.
        if ((__isset.BarnChangeList) && (BarnChangeList != null)) {
          if (BarnChangeList.Count > 0) {
            Thrift.Protocol.TField field = new Thrift.Protocol.TField();
            field.Name = "BarnChangeList";
            field.Type = Thrift.Protocol.TType.List;
            field.ID = 4;
            oprot.WriteFieldBegin(field);
            {
              oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, BarnChangeList.Count));
              foreach (QuavaRix.BarnChangeBase _iter49 in BarnChangeList)
              {
                _iter49.Write(oprot);
              }
              oprot.WriteListEnd();
            }
            oprot.WriteFieldEnd();
          }
        }
        // Field 5; same list steps.
        if ((__isset.SiloChangeList) && (SiloChangeList != null)) {
          if (SiloChangeList.Count > 0) {
            Thrift.Protocol.TField field = new Thrift.Protocol.TField();
            field.Name = "SiloChangeList";
            field.Type = Thrift.Protocol.TType.List;
            field.ID = 5;
            oprot.WriteFieldBegin(field);
            {
              oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, SiloChangeList.Count));
              foreach (QuavaRix.SiloChangeBase _iter50 in SiloChangeList)
              {
                _iter50.Write(oprot);
              }
              oprot.WriteListEnd();
            }
            oprot.WriteFieldEnd();
          }
        }
        // Field 6; same list steps.
        if ((__isset.FurnitureChangeList) && (FurnitureChangeList != null)) {
          if (FurnitureChangeList.Count > 0) {
            Thrift.Protocol.TField field = new Thrift.Protocol.TField();
            field.Name = "FurnitureChangeList";
            field.Type = Thrift.Protocol.TType.List;
            field.ID = 6;
            oprot.WriteFieldBegin(field);
            {
              oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, FurnitureChangeList.Count));
              foreach (QuavaRix.FurnitureChangeBase _iter51 in FurnitureChangeList)
              {
                _iter51.Write(oprot);
              }
              oprot.WriteListEnd();
            }
            oprot.WriteFieldEnd();
          }
        }
        // Field 7; same list steps.
        if ((__isset.ArtifactChangeList) && (ArtifactChangeList != null)) {
          if (ArtifactChangeList.Count > 0) {
            Thrift.Protocol.TField field = new Thrift.Protocol.TField();
            field.Name = "ArtifactChangeList";
            field.Type = Thrift.Protocol.TType.List;
            field.ID = 7;
            oprot.WriteFieldBegin(field);
            {
              oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, ArtifactChangeList.Count));
              foreach (QuavaRix.ArtifactChangeBase _iter52 in ArtifactChangeList)
              {
                _iter52.Write(oprot);
              }
              oprot.WriteListEnd();
            }
            oprot.WriteFieldEnd();
          }
        }
        // Field 8; same list steps.
        if ((__isset.TicketChangeList) && (TicketChangeList != null)) {
          if (TicketChangeList.Count > 0) {
            Thrift.Protocol.TField field = new Thrift.Protocol.TField();
            field.Name = "TicketChangeList";
            field.Type = Thrift.Protocol.TType.List;
            field.ID = 8;
            oprot.WriteFieldBegin(field);
            {
              oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, TicketChangeList.Count));
              foreach (QuavaRix.TicketChangeBase _iter53 in TicketChangeList)
              {
                _iter53.Write(oprot);
              }
              oprot.WriteListEnd();
            }
            oprot.WriteFieldEnd();
          }
        }
        // Field 9; same list steps.
        if ((__isset.MailChangeList) && (MailChangeList != null)) {
          if (MailChangeList.Count > 0) {
            Thrift.Protocol.TField field = new Thrift.Protocol.TField();
            field.Name = "MailChangeList";
            field.Type = Thrift.Protocol.TType.List;
            field.ID = 9;
            oprot.WriteFieldBegin(field);
            {
              oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, MailChangeList.Count));
              foreach (QuavaRix.MailChangeBase _iter54 in MailChangeList)
              {
                _iter54.Write(oprot);
              }
              oprot.WriteListEnd();
            }
            oprot.WriteFieldEnd();
          }
        }
        // Field 10; same list steps.
        if ((__isset.AchievementChangeList) && (AchievementChangeList != null)) {
          if (AchievementChangeList.Count > 0) {
            Thrift.Protocol.TField field = new Thrift.Protocol.TField();
            field.Name = "AchievementChangeList";
            field.Type = Thrift.Protocol.TType.List;
            field.ID = 10;
            oprot.WriteFieldBegin(field);
            {
              oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, AchievementChangeList.Count));
              foreach (QuavaRix.AchievementChangeBase _iter55 in AchievementChangeList)
              {
                _iter55.Write(oprot);
              }
              oprot.WriteListEnd();
            }
            oprot.WriteFieldEnd();
          }
        }
        // A single struct has no size check, so any non-null flagged reward is written even if
        // none of its own fields are set.
        if ((__isset.RandomBoxReward) && (RandomBoxReward != null)) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "RandomBoxReward";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 11;
          oprot.WriteFieldBegin(field);
          RandomBoxReward.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // Field 12 is written after field 11, keeping the ID order.
        if ((__isset.LevelChangeList) && (LevelChangeList != null)) {
          if (LevelChangeList.Count > 0) {
            Thrift.Protocol.TField field = new Thrift.Protocol.TField();
            field.Name = "LevelChangeList";
            field.Type = Thrift.Protocol.TType.List;
            field.ID = 12;
            oprot.WriteFieldBegin(field);
            {
              oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, LevelChangeList.Count));
              foreach (QuavaRix.AvatarLevelChangeBase _iter56 in LevelChangeList)
              {
                _iter56.Write(oprot);
              }
              oprot.WriteListEnd();
            }
            oprot.WriteFieldEnd();
          }
        }
        // Field 13, the last data field before Stop.
        if ((__isset.ClothBagChangeList) && (ClothBagChangeList != null)) {
          if (ClothBagChangeList.Count > 0) {
            Thrift.Protocol.TField field = new Thrift.Protocol.TField();
            field.Name = "ClothBagChangeList";
            field.Type = Thrift.Protocol.TType.List;
            field.ID = 13;
            oprot.WriteFieldBegin(field);
            {
              oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, ClothBagChangeList.Count));
              foreach (QuavaRix.ClothBagChangeBase _iter57 in ClothBagChangeList)
              {
                _iter57.Write(oprot);
              }
              oprot.WriteListEnd();
            }
            oprot.WriteFieldEnd();
          }
        }
        // The Stop marker is what ends Read's loop on the receiving side. Without it, the reader
        // would carry on into whatever bytes follow.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Only the property setters assign these flags, and Write reads them to choose which fields to
    /// write.
    /// </summary>
    private struct Isset {
      public bool Result;
      public bool RandomBoxChangeList;
      public bool MoneyChangeList;
      public bool BarnChangeList;
      public bool SiloChangeList;
      public bool FurnitureChangeList;
      public bool ArtifactChangeList;
      public bool TicketChangeList;
      public bool MailChangeList;
      public bool AchievementChangeList;
      public bool RandomBoxReward;
      public bool LevelChangeList;
      public bool ClothBagChangeList;
    }

  }


/// <summary>
/// 바구니 보상 획득을 요청하는 Req입니다.
/// </summary>

  public class RandomBoxRewardCollectReq : ReqBase, Thrift.Protocol.TBase
  {

    /// <summary>
    /// There is nothing to initialize; the request has no fields of its own in this class.
    /// </summary>
    public RandomBoxRewardCollectReq() {
    }

    /// <summary>
    /// Accepts a struct with any fields and discards them all. Every ID reaches the default branch
    /// and is skipped, so the loop only consumes bytes until Stop.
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
    /// Writes an empty struct made of the header, the Stop marker and the end. Reading it back
    /// reaches Stop on the first ReadFieldBegin.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("RandomBoxRewardCollectReq");
        oprot.WriteStructBegin(struc);
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

  }


  /// <summary>
  /// 랭킹
  /// </summary>

  public class Ranking : Thrift.Protocol.TBase
  {
    /// <summary>
    /// Defaults to 0. While the flag is unset, Write omits field 1, so a reader cannot tell an
    /// unset value from an absent field.
    /// </summary>
    private long _TurnId;

    /// <summary>
    /// 회차<br/>
    /// 해당 회차의 TurnId랑 다른 경우 렌더링하지 않도록 합니다.
    /// </summary>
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

    /// <summary>
    /// Held as a DateTime but sent as its Ticks count. The Kind is not sent, so a value read back
    /// always has Unspecified kind, whatever kind the sender held.
    /// </summary>
    private DateTime _TurnCloseAt;

    /// <summary>
    /// 회차 종료 시각<br/>
    /// 메모리 상의 TurnCloseAt을 지나면 클라이언트에서 TurnId를 1 증가시킨 것으로 다루어 갱신하여야 합니다. <br/>
    /// 또한 20초 내지 30초 가량을 계산하여, 있다면 소모 화면을 열도록 구성하여야 합니다.
    /// </summary>
    public DateTime TurnCloseAt
    {
      get
      {
        return _TurnCloseAt;
      }
      set
      {
        __isset.TurnCloseAt = true;
        this._TurnCloseAt = value;
      }
    }

    /// <summary>
    /// Field 3. It is the only list in this class besides RankingRewardList, and both are dropped
    /// by Write when empty.
    /// </summary>
    private List<RankingRecord> _RecordList;

    /// <summary>
    /// 기록들
    /// </summary>
    public List<RankingRecord> RecordList
    {
      get
      {
        return _RecordList;
      }
      set
      {
        __isset.RecordList = true;
        this._RecordList = value;
      }
    }

    /// <summary>
    /// Field 4. It uses the same RankingRecord type as the elements of RecordList but is sent as a
    /// separate single struct.
    /// </summary>
    private RankingRecord _MyRecord;

    /// <summary>
    /// 내 기록
    /// </summary>
    public RankingRecord MyRecord
    {
      get
      {
        return _MyRecord;
      }
      set
      {
        __isset.MyRecord = true;
        this._MyRecord = value;
      }
    }

    /// <summary>
    /// Field 5, sent only when flagged and non-null.
    /// </summary>
    private RankingRanker _TopRanker;

    /// <summary>
    /// 현재 1등
    /// </summary>
    public RankingRanker TopRanker
    {
      get
      {
        return _TopRanker;
      }
      set
      {
        __isset.TopRanker = true;
        this._TopRanker = value;
      }
    }

    /// <summary>
    /// Field 6, with RankingReward elements.
    /// </summary>
    private List<RankingReward> _RankingRewardList;

    /// <summary>
    /// 회차 종료시 보상 자동 지급을 위한 보상 리스트입니다.
    /// </summary>
    public List<RankingReward> RankingRewardList
    {
      get
      {
        return _RankingRewardList;
      }
      set
      {
        __isset.RankingRewardList = true;
        this._RankingRewardList = value;
      }
    }

    /// <summary>
    /// Field 7. It is converted through Ticks in both directions exactly as TurnCloseAt is.
    /// </summary>
    private DateTime _ExpireAt;

    /// <summary>
    /// 만료 시각입니다.
    /// </summary>
    public DateTime ExpireAt
    {
      get
      {
        return _ExpireAt;
      }
      set
      {
        __isset.ExpireAt = true;
        this._ExpireAt = value;
      }
    }

    private Isset __isset;

    public Ranking() {
    }

    /// <summary>
    /// Reads fields 1 to 7 by ID with the same skip rules as the other structs. As before, fields
    /// absent from the stream keep any earlier values on a reused instance.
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
                // The 64-bit number is taken as is, and the setter flags it so that a later Write
                // sends it again.
                TurnId = iprot.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I64) {
                // new DateTime(ticks) throws ArgumentOutOfRangeException for a negative count or
                // for one above DateTime.MaxValue.Ticks, which ends the read with the depth
                // restored by the finally block. Example: 0 ticks gives DateTime.MinValue, and
                // 10,000,000 ticks is one second later.
                TurnCloseAt = new DateTime(iprot.ReadI64());
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // A repeated field 3 replaces the list built earlier, and a header count of 0
                  // leaves it empty but flagged.
                  RecordList = new List<RankingRecord>();
                  Thrift.Protocol.TList _list95 = iprot.ReadListBegin();
                  for( int _i96 = 0; _i96 < _list95.Count; ++_i96)
                  {
                    QuavaRix.RankingRecord _elem97 = new QuavaRix.RankingRecord();
                    _elem97 = new QuavaRix.RankingRecord();
                    _elem97.Read(iprot);
                    RecordList.Add(_elem97);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // A new record object is assigned first, then filled in place by its own Read.
                MyRecord = new RankingRecord();
                MyRecord.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // Same as MyRecord, with a RankingRanker object.
                TopRanker = new RankingRanker();
                TopRanker.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // Same list procedure as RecordList, building RankingReward elements.
                  RankingRewardList = new List<RankingReward>();
                  Thrift.Protocol.TList _list98 = iprot.ReadListBegin();
                  for( int _i99 = 0; _i99 < _list98.Count; ++_i99)
                  {
                    QuavaRix.RankingReward _elem100 = new QuavaRix.RankingReward();
                    _elem100 = new QuavaRix.RankingReward();
                    _elem100.Read(iprot);
                    RankingRewardList.Add(_elem100);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.I64) {
                // Same tick conversion and range rule as field 2.
                ExpireAt = new DateTime(iprot.ReadI64());
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              // Covers IDs other than 1 to 7, which are skipped and lost.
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
    /// Writes the flagged fields in ID order from 1 to 7. Value fields need only their flag,
    /// structs also need a non-null value, and lists also need at least one element. A DateTime
    /// that was explicitly set to its default goes out as 0 ticks.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Ranking");
        oprot.WriteStructBegin(struc);
        if (__isset.TurnId) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "TurnId";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(TurnId);
          oprot.WriteFieldEnd();
        }
        if (__isset.TurnCloseAt) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "TurnCloseAt";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          // Only the tick count is written, which is the exact inverse of the constructor call in
          // Read.
          oprot.WriteI64(TurnCloseAt.Ticks);
          oprot.WriteFieldEnd();
        }
        // An empty RecordList is omitted, so a receiver that got an empty list sees null instead.
        if ((__isset.RecordList) && (RecordList != null)) {
          if (RecordList.Count > 0) {
            Thrift.Protocol.TField field = new Thrift.Protocol.TField();
            field.Name = "RecordList";
            field.Type = Thrift.Protocol.TType.List;
            field.ID = 3;
            oprot.WriteFieldBegin(field);
            {
              oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, RecordList.Count));
              foreach (QuavaRix.RankingRecord _iter101 in RecordList)
              {
                _iter101.Write(oprot);
              }
              oprot.WriteListEnd();
            }
            oprot.WriteFieldEnd();
          }
        }
        // MyRecord is written as a nested struct under ID 4, and its own Write raises and lowers
        // the depth again.
        if ((__isset.MyRecord) && (MyRecord != null)) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "MyRecord";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          MyRecord.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // TopRanker is written as a nested struct under ID 5, on the same terms as MyRecord.
        if ((__isset.TopRanker) && (TopRanker != null)) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "TopRanker";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          TopRanker.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // RankingRewardList follows the same three checks as RecordList.
        if ((__isset.RankingRewardList) && (RankingRewardList != null)) {
          if (RankingRewardList.Count > 0) {
            Thrift.Protocol.TField field = new Thrift.Protocol.TField();
            field.Name = "RankingRewardList";
            field.Type = Thrift.Protocol.TType.List;
            field.ID = 6;
            oprot.WriteFieldBegin(field);
            {
              oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, RankingRewardList.Count));
              foreach (QuavaRix.RankingReward _iter102 in RankingRewardList)
              {
                _iter102.Write(oprot);
              }
              oprot.WriteListEnd();
            }
            oprot.WriteFieldEnd();
          }
        }
        if (__isset.ExpireAt) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "ExpireAt";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          // Same tick encoding as TurnCloseAt, so both DateTime fields round-trip to the same tick
          // count.
          oprot.WriteI64(ExpireAt.Ticks);
          oprot.WriteFieldEnd();
        }
        // The Stop marker ends the reader's field loop in Ranking.Read.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// There is one flag for each of the seven properties, and only the setters raise them.
    /// </summary>
    private struct Isset {
      public bool TurnId;
      public bool TurnCloseAt;
      public bool RecordList;
      public bool MyRecord;
      public bool TopRanker;
      public bool RankingRewardList;
      public bool ExpireAt;
    }

  }


  /// <summary>
  /// Wraps one optional nested struct, field 1, of type RankingChangeRewardCollectState. When the
  /// flag is unset or the value is null, an instance serializes as an empty struct.
  /// </summary>
  public class RankingChangeBase : Thrift.Protocol.TBase
  {
    private RankingChangeRewardCollectState _RankingChangeRewardCollectState;

    /// <summary>
    /// 보상 획득 상태 변경
    /// </summary>
    public RankingChangeRewardCollectState RankingChangeRewardCollectState
    {
      get
      {
        return _RankingChangeRewardCollectState;
      }
      set
      {
        __isset.RankingChangeRewardCollectState = true;
        this._RankingChangeRewardCollectState = value;
      }
    }

    private Isset __isset;

    /// <summary>
    /// Starts with the wrapped state null and unflagged.
    /// </summary>
    public RankingChangeBase() {
    }

    /// <summary>
    /// Reads only field 1 as a struct. Any other ID, or a field 1 that has a different wire type,
    /// is skipped. A repeated field 1 replaces the earlier object.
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
              if (field.Type == Thrift.Protocol.TType.Struct) {
                RankingChangeRewardCollectState = new RankingChangeRewardCollectState();
                RankingChangeRewardCollectState.Read(iprot);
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
    /// Writes field 1 only if it is flagged and non-null, and always ends with the Stop marker.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("RankingChangeBase");
        oprot.WriteStructBegin(struc);
        if ((__isset.RankingChangeRewardCollectState) && (RankingChangeRewardCollectState != null)) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "RankingChangeRewardCollectState";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          RankingChangeRewardCollectState.Write(oprot);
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

    /// <summary>
    /// A single flag, raised by the property setter, even when null is assigned.
    /// </summary>
    private struct Isset {
      public bool RankingChangeRewardCollectState;
    }

  }

}
