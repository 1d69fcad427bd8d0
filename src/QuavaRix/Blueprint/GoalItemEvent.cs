/*
 * Holds one goal event and serialises it through a Thrift protocol. The event carries an ID, three
 * timestamps, category and sort numbers, an action, a repeat flag, three integer amounts and five
 * RewardItem lists. Setters record each assignment in a private Isset struct; Write emits only
 * flagged fields in ascending ID order, and Read restores them through the same setters.
 * Timestamps travel as 64-bit DateTime tick counts, the action as a 32-bit integer and the repeat
 * flag as a Thrift bool. List elements are handed to RewardItem.Read and RewardItem.Write.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix.Blueprint
{
  /// <summary>
  /// 目標イベント送出
  /// </summary>
  /// <param name="GoalItemEventID">目標イベントの一意のID。-1を指定すると全てに影響する。</param>
  /// <param name="StartAt">この日時を過ぎると集計が始まる</param>
  /// <param name="EndAt">この日時を過ぎると報酬取得が解放される。同時に集計が終了する</param>
  /// <param name="RewardExpireAt">報酬の受取期限</param>
  /// <param name="EventCategory">目標イベントのカテゴリ</param>
  /// <param name="EventSort">目標イベントのカテゴリ内のランキング</param>
  /// <param name="Action">目標イベントの動作</param>
  /// <param name="Repeat">一人が何回も目標イベントをクリアするか</param>
  /// <param name="Coin">無料通貨</param>
  /// <param name="Crystal">有料通貨</param>
  /// <param name="Heart">Android用ハート</param>
  /// <param name="Stuff">素材</param>
  /// <param name="Equipment">装備品</param>
  /// <param name="Furniture">家具</param>
  /// <param name="Artifact">聖物</param>
  /// <param name="Ticket">モンストチケット</param>
  public class GoalItemEvent : TBase
  {
    private int _GoalItemEventID;
    /// <summary>
    /// The three DateTime fields default to DateTime.MinValue (0 ticks) until assigned. Only the
    /// Isset flag tells a real MinValue apart from an unset time.
    /// </summary>
    private DateTime _StartAt;
    private DateTime _EndAt;
    private DateTime _RewardExpireAt;
    private short _EventCategory;
    private short _EventSort;
    /// <summary>
    /// Holds whatever integer arrives for field 7. C# enum casts accept values that have no named
    /// member, so Action can hold a number outside the declared names.
    /// </summary>
    private GoalItemEventAction _Action;
    /// <summary>
    /// Repeat defaults to false. As with the numeric fields, a false assigned through the setter is
    /// written, while an unassigned one is not.
    /// </summary>
    private bool _Repeat;
    private int _Coin;
    private int _Crystal;
    private int _Heart;
    private List<RewardItem> _Stuff;
    private List<RewardItem> _Equipment;
    private List<RewardItem> _Furniture;
    private List<RewardItem> _Artifact;
    /// <summary>
    /// There is no Specialty list in this struct, so Ticket is field 16 here rather than 13 as in
    /// GoalAchieveEventStep.
    /// </summary>
    private List<RewardItem> _Ticket;

    public int GoalItemEventID
    {
      get
      {
        return _GoalItemEventID;
      }
      set
      {
        __isset.GoalItemEventID = true;
        this._GoalItemEventID = value;
      }
    }

    /// <summary>
    /// The setter stores the DateTime unchanged, including its Kind, but only Ticks survive Write;
    /// Read shows what comes back.
    /// </summary>
    public DateTime StartAt
    {
      get
      {
        return _StartAt;
      }
      set
      {
        __isset.StartAt = true;
        this._StartAt = value;
      }
    }

    public DateTime EndAt
    {
      get
      {
        return _EndAt;
      }
      set
      {
        __isset.EndAt = true;
        this._EndAt = value;
      }
    }

    public DateTime RewardExpireAt
    {
      get
      {
        return _RewardExpireAt;
      }
      set
      {
        __isset.RewardExpireAt = true;
        this._RewardExpireAt = value;
      }
    }

    public short EventCategory
    {
      get
      {
        return _EventCategory;
      }
      set
      {
        __isset.EventCategory = true;
        this._EventCategory = value;
      }
    }

    public short EventSort
    {
      get
      {
        return _EventSort;
      }
      set
      {
        __isset.EventSort = true;
        this._EventSort = value;
      }
    }

    public GoalItemEventAction Action
    {
      get
      {
        return _Action;
      }
      set
      {
        __isset.Action = true;
        this._Action = value;
      }
    }

    public bool Repeat
    {
      get
      {
        return _Repeat;
      }
      set
      {
        __isset.Repeat = true;
        this._Repeat = value;
      }
    }

    public int Coin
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

    public int Crystal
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

    public int Heart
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

    public List<RewardItem> Stuff
    {
      get
      {
        return _Stuff;
      }
      set
      {
        __isset.Stuff = true;
        this._Stuff = value;
      }
    }

    public List<RewardItem> Equipment
    {
      get
      {
        return _Equipment;
      }
      set
      {
        __isset.Equipment = true;
        this._Equipment = value;
      }
    }

    public List<RewardItem> Furniture
    {
      get
      {
        return _Furniture;
      }
      set
      {
        __isset.Furniture = true;
        this._Furniture = value;
      }
    }

    public List<RewardItem> Artifact
    {
      get
      {
        return _Artifact;
      }
      set
      {
        __isset.Artifact = true;
        this._Artifact = value;
      }
    }

    public List<RewardItem> Ticket
    {
      get
      {
        return _Ticket;
      }
      set
      {
        __isset.Ticket = true;
        this._Ticket = value;
      }
    }


    /// <summary>
    /// Flags start false and the setters only ever set them, never clear them. Write reads them to
    /// decide which of the sixteen fields to emit.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool GoalItemEventID;
      public bool StartAt;
      public bool EndAt;
      public bool RewardExpireAt;
      public bool EventCategory;
      public bool EventSort;
      public bool Action;
      public bool Repeat;
      public bool Coin;
      public bool Crystal;
      public bool Heart;
      public bool Stuff;
      public bool Equipment;
      public bool Furniture;
      public bool Artifact;
      public bool Ticket;
    }

    /// <summary>
    /// Reads fields until Stop, matching each one by ID and wire type. Mismatched or unknown fields
    /// are skipped and leave the current value and flag in place, so a reused instance keeps any
    /// data the stream did not overwrite.
    /// </summary>
    public void Read (TProtocol ip)
    {
      // The counter is raised before reading and lowered in finally, so the protocol's nesting
      // count stays balanced even if a nested RewardItem.Read throws.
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
                GoalItemEventID = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              // The I64 is a DateTime tick count in 100-nanosecond units, so 10,000,000 becomes
              // one second past DateTime.MinValue. The rebuilt value always has
              // DateTimeKind.Unspecified, whatever Kind the writer had. The DateTime constructor
              // throws ArgumentOutOfRangeException for a negative count or one above
              // DateTime.MaxValue.Ticks, which aborts the whole Read.
              if (field.Type == TType.I64) {
                StartAt = (DateTime)(new DateTime(ip.ReadI64()));
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I64) {
                EndAt = (DateTime)(new DateTime(ip.ReadI64()));
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I64) {
                RewardExpireAt = (DateTime)(new DateTime(ip.ReadI64()));
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              // EventCategory and EventSort are 16-bit, so a value sent as I32 under ID 5 or 6 is
              // skipped, not truncated.
              if (field.Type == TType.I16) {
                EventCategory = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I16) {
                EventSort = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.I32) {
                // The raw I32 is cast straight to the enum with no range check. For example, 99 is
                // stored even if no member has that value, and Write sends it back as 99.
                Action = (GoalItemEventAction)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              // Repeat is read only when the header says Bool. A 0 or 1 sent as an integer type is
              // skipped, and Repeat keeps its prior value.
              if (field.Type == TType.Bool) {
                Repeat = ip.ReadBool();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == TType.I32) {
                Coin = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 10:
              if (field.Type == TType.I32) {
                Crystal = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 11:
              if (field.Type == TType.I32) {
                Heart = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 12:
              // Each list occurrence allocates a new list and fills it with as many RewardItem
              // structs as the header count; a count of 2 runs two RewardItem.Read calls. A zero
              // count yields an empty list whose flag is set. A repeated field ID 12 replaces the
              // earlier list rather than extending it.
              if (field.Type == TType.List) {
                {
                  Stuff = new List<RewardItem>();
                  TList _list24 = ip.ReadListBegin();
                  for (int _i25 = 0; _i25 < _list24.Count; ++_i25)
                  {
                    RewardItem _elem26;
                    _elem26 = new RewardItem();
                    _elem26.Read(ip);
                    Stuff.Add(_elem26);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 13:
              if (field.Type == TType.List) {
                {
                  Equipment = new List<RewardItem>();
                  TList _list27 = ip.ReadListBegin();
                  for (int _i28 = 0; _i28 < _list27.Count; ++_i28)
                  {
                    RewardItem _elem29;
                    _elem29 = new RewardItem();
                    _elem29.Read(ip);
                    Equipment.Add(_elem29);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 14:
              if (field.Type == TType.List) {
                {
                  Furniture = new List<RewardItem>();
                  TList _list30 = ip.ReadListBegin();
                  for (int _i31 = 0; _i31 < _list30.Count; ++_i31)
                  {
                    RewardItem _elem32;
                    _elem32 = new RewardItem();
                    _elem32.Read(ip);
                    Furniture.Add(_elem32);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 15:
              if (field.Type == TType.List) {
                {
                  Artifact = new List<RewardItem>();
                  TList _list33 = ip.ReadListBegin();
                  for (int _i34 = 0; _i34 < _list33.Count; ++_i34)
                  {
                    RewardItem _elem35;
                    _elem35 = new RewardItem();
                    _elem35.Read(ip);
                    Artifact.Add(_elem35);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 16:
              if (field.Type == TType.List) {
                {
                  Ticket = new List<RewardItem>();
                  TList _list36 = ip.ReadListBegin();
                  for (int _i37 = 0; _i37 < _list36.Count; ++_i37)
                  {
                    RewardItem _elem38;
                    _elem38 = new RewardItem();
                    _elem38.Read(ip);
                    Ticket.Add(_elem38);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Any other ID, including 17 and above, is consumed by Skip together with its nested
            // content, so extra fields in the input do not stop decoding.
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

    /// <summary>
    /// Writes the struct header, each flagged scalar, each flagged non-empty list, then the stop
    /// marker and struct end, in ascending field ID. This order and these IDs are what Read matches
    /// against.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("GoalItemEvent");
        op.WriteStructBegin(struc);
        // The same TField instance is overwritten for each field. Any new field block must set
        // Name, Type and ID before WriteFieldBegin, or it will carry the previous field's values.
        TField field = new TField();
        if (__isset.GoalItemEventID) {
          field.Name = "GoalItemEventID";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(GoalItemEventID);
          op.WriteFieldEnd();
        }
        if (__isset.StartAt) {
          field.Name = "StartAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Only Ticks are written, not DateTime.Kind, so a local time and a UTC time with equal
          // ticks produce identical output. Writer and reader must agree on which clock the ticks
          // represent.
          op.WriteI64(StartAt.Ticks);
          op.WriteFieldEnd();
        }
        if (__isset.EndAt) {
          field.Name = "EndAt";
          field.Type = TType.I64;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI64(EndAt.Ticks);
          op.WriteFieldEnd();
        }
        if (__isset.RewardExpireAt) {
          field.Name = "RewardExpireAt";
          field.Type = TType.I64;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI64(RewardExpireAt.Ticks);
          op.WriteFieldEnd();
        }
        if (__isset.EventCategory) {
          field.Name = "EventCategory";
          field.Type = TType.I16;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI16(EventCategory);
          op.WriteFieldEnd();
        }
        if (__isset.EventSort) {
          field.Name = "EventSort";
          field.Type = TType.I16;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI16(EventSort);
          op.WriteFieldEnd();
        }
        if (__isset.Action) {
          field.Name = "Action";
          field.Type = TType.I32;
          field.ID = 7;
          op.WriteFieldBegin(field);
          // The enum's underlying integer is what gets written, so renumbering GoalItemEventAction
          // members changes the meaning of values already stored.
          op.WriteI32((int)Action);
          op.WriteFieldEnd();
        }
        if (__isset.Repeat) {
          field.Name = "Repeat";
          field.Type = TType.Bool;
          field.ID = 8;
          op.WriteFieldBegin(field);
          op.WriteBool(Repeat);
          op.WriteFieldEnd();
        }
        if (__isset.Coin) {
          field.Name = "Coin";
          field.Type = TType.I32;
          field.ID = 9;
          op.WriteFieldBegin(field);
          op.WriteI32(Coin);
          op.WriteFieldEnd();
        }
        if (__isset.Crystal) {
          field.Name = "Crystal";
          field.Type = TType.I32;
          field.ID = 10;
          op.WriteFieldBegin(field);
          op.WriteI32(Crystal);
          op.WriteFieldEnd();
        }
        if (__isset.Heart) {
          field.Name = "Heart";
          field.Type = TType.I32;
          field.ID = 11;
          op.WriteFieldBegin(field);
          op.WriteI32(Heart);
          op.WriteFieldEnd();
        }
        // A list is written only if it is non-null, flagged and non-empty. If Stuff is set to an
        // empty list it is dropped, and a fresh receiver then sees Stuff as null, not empty.
        if (Stuff != null && __isset.Stuff && Stuff.Count != 0) {
          field.Name = "Stuff";
          field.Type = TType.List;
          field.ID = 12;
          op.WriteFieldBegin(field);
          {
            // The header fixes the element count before the elements follow, so the list must not
            // be modified while Write runs.
            op.WriteListBegin(new TList(TType.Struct, Stuff.Count));
            foreach (RewardItem _iter39 in Stuff)
            {
              _iter39.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Equipment != null && __isset.Equipment && Equipment.Count != 0) {
          field.Name = "Equipment";
          field.Type = TType.List;
          field.ID = 13;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Equipment.Count));
            foreach (RewardItem _iter40 in Equipment)
            {
              _iter40.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Furniture != null && __isset.Furniture && Furniture.Count != 0) {
          field.Name = "Furniture";
          field.Type = TType.List;
          field.ID = 14;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Furniture.Count));
            foreach (RewardItem _iter41 in Furniture)
            {
              _iter41.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Artifact != null && __isset.Artifact && Artifact.Count != 0) {
          field.Name = "Artifact";
          field.Type = TType.List;
          field.ID = 15;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Artifact.Count));
            foreach (RewardItem _iter42 in Artifact)
            {
              _iter42.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Ticket != null && __isset.Ticket && Ticket.Count != 0) {
          field.Name = "Ticket";
          field.Type = TType.List;
          field.ID = 16;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Ticket.Count));
            foreach (RewardItem _iter43 in Ticket)
            {
              _iter43.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Read's loop ends only on this stop marker, so it must follow the last field.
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
