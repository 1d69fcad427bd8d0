/*
 * Carries one goal event's definition and converts it to and from the Thrift wire format. The
 * definition covers a sale reference, three timestamps, category and sort numbers, a repeat flag,
 * an action enum, a list of step entries, currency amounts, five reward item lists, a title, an
 * image URL and a single cost ticket. As in the step class, every setter raises a flag in the
 * private Isset struct, and Write emits only flagged fields. Strings, lists and the cost ticket
 * also have to be non-null, and strings and lists non-empty. Timestamps travel as DateTime.Ticks
 * in an I64. Step entries and reward items are nested structs that read and write themselves on
 * the same protocol inside this object's depth bookkeeping.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  /// <summary>
  /// 達成イベント
  /// </summary>
  public class GoalItemEvent : TBase
  {

    private int _SaleItemRef;

    /// <summary>
    /// 開始時刻
    /// </summary>
    private DateTime _StartAt;

    /// <summary>
    /// 終了時刻
    /// </summary>
    private DateTime _EndAt;

    /// <summary>
    /// 報酬受けとれる期限
    /// </summary>
    private DateTime _RewardExpireAt;

    /// <summary>
    /// イベントの種類
    /// </summary>
    private short _EventCategory;

    /// <summary>
    /// イベントのグループ
    /// </summary>
    private short _EventSort;

    /// <summary>
    /// リピートするか
    /// </summary>
    private bool _Repeat;

    /// <summary>
    /// 報酬を選べるかどうか
    /// </summary>
    private QuavaRix.Blueprint.GoalItemEventAction _GoalItemEventAction;

    /// <summary>
    /// 枠ごとにアイテム入れられるように
    /// </summary>
    private List<GoalItemEventStep> _StepList;

    /// <summary>
    /// 達成時のコイン
    /// </summary>
    private int _Coin;

    /// <summary>
    /// 達成時のクリスタル
    /// </summary>
    private int _Crystal;

    /// <summary>
    /// 達成時のハート
    /// </summary>
    private int _Heart;

    /// <summary>
    /// 装備
    /// </summary>
    private List<RewardItem> _Equipment;

    /// <summary>
    /// 素材
    /// </summary>
    private List<RewardItem> _Stuff;

    /// <summary>
    /// 家具
    /// </summary>
    private List<RewardItem> _Furniture;

    /// <summary>
    /// 宝具
    /// </summary>
    private List<RewardItem> _Artifact;

    /// <summary>
    /// チケット
    /// </summary>
    private List<RewardItem> _Ticket;

    private string _Title;

    private string _ImageUrl;

    private RewardItem _CostTicket;

    /// <summary>
    /// Field ID 1, an I32.
    /// </summary>
    public int SaleItemRef
    {
      get
      {
        return _SaleItemRef;
      }
      set
      {
        __isset.SaleItemRef = true;
        this._SaleItemRef = value;
      }
    }

    /// <summary>
    /// StartAt, EndAt and RewardExpireAt are IDs 2, 3 and 4. Each crosses the wire as its Ticks
    /// count in an I64, so the DateTime Kind is not carried.
    /// </summary>
    public DateTime StartAt
    {
      get
      {
        return _StartAt;
      }
      set
      {
        // The flag is raised even for default(DateTime), whose Ticks are 0, so such a value is
        // still written.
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

    /// <summary>
    /// EventCategory and EventSort are IDs 5 and 6, both I16, so they are limited to short range.
    /// </summary>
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

    /// <summary>
    /// Field ID 7, a Bool. Once flagged, false is written explicitly, which lets a receiver tell an
    /// explicit false apart from an absent field.
    /// </summary>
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

    /// <summary>
    /// Field ID 8. The enum travels as its underlying integer through an I32 cast in both
    /// directions.
    /// </summary>
    public QuavaRix.Blueprint.GoalItemEventAction GoalItemEventAction
    {
      get
      {
        return _GoalItemEventAction;
      }
      set
      {
        __isset.GoalItemEventAction = true;
        this._GoalItemEventAction = value;
      }
    }

    /// <summary>
    /// Field ID 9. Its elements are GoalItemEventStep structs, each serialized by its own Read and
    /// Write.
    /// </summary>
    public List<GoalItemEventStep> StepList
    {
      get
      {
        return _StepList;
      }
      set
      {
        // Assigning null raises the flag, but Write skips a null or empty StepList, so the field
        // is then absent on the wire.
        __isset.StepList = true;
        this._StepList = value;
      }
    }

    /// <summary>
    /// Coin, Crystal and Heart are IDs 10, 11 and 12, each an I32. Once flagged, a 0 is written.
    /// </summary>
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

    /// <summary>
    /// The reward lists are IDs 13 through 17 in this order: Equipment, Stuff, Furniture, Artifact,
    /// Ticket.
    /// </summary>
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
    /// Title and ImageUrl are IDs 18 and 19, both strings.
    /// </summary>
    public string Title
    {
      get
      {
        return _Title;
      }
      set
      {
        // The flag is raised for null or empty strings too. Write ignores those, so assigning an
        // empty Title leaves the field absent on the wire.
        __isset.Title = true;
        this._Title = value;
      }
    }

    public string ImageUrl
    {
      get
      {
        return _ImageUrl;
      }
      set
      {
        __isset.ImageUrl = true;
        this._ImageUrl = value;
      }
    }

    /// <summary>
    /// Field ID 20. It is a single nested RewardItem, not a list.
    /// </summary>
    public RewardItem CostTicket
    {
      get
      {
        return _CostTicket;
      }
      set
      {
        __isset.CostTicket = true;
        this._CostTicket = value;
      }
    }


    /// <summary>
    /// All flags start false, so an untouched instance writes only the stop marker.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool SaleItemRef;
      public bool StartAt;
      public bool EndAt;
      public bool RewardExpireAt;
      public bool EventCategory;
      public bool EventSort;
      public bool Repeat;
      public bool GoalItemEventAction;
      public bool StepList;
      public bool Coin;
      public bool Crystal;
      public bool Heart;
      public bool Equipment;
      public bool Stuff;
      public bool Furniture;
      public bool Artifact;
      public bool Ticket;
      public bool Title;
      public bool ImageUrl;
      public bool CostTicket;
    }

    /// <summary>
    /// Populates this instance from the protocol by reading field headers until Stop and
    /// dispatching on ID. Each value goes through its setter, raising the matching flag. Nested
    /// steps and reward items consume their own bytes through their Read methods. Fields absent
    /// from the input keep their previous values and flags.
    /// </summary>
    public void Read(TProtocol ip)
    {
      // Paired with the decrement in the finally block, so the nesting count stays balanced even
      // when a nested Read or a DateTime conversion throws.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        // Fields are accepted in any order. If an ID repeats, the last occurrence wins.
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
                SaleItemRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              // A timestamp sent with any type other than I64 is skipped, and StartAt keeps its
              // earlier value.
              if (field.Type == TType.I64)
              {
                // The long is taken as a tick count, and the resulting Kind is Unspecified. For
                // example, 0 gives DateTime.MinValue. A negative count or one above
                // DateTime.MaxValue.Ticks throws ArgumentOutOfRangeException, which ends the read
                // after the finally block runs.
                StartAt = new DateTime(ip.ReadI64());
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I64)
              {
                EndAt = new DateTime(ip.ReadI64());
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I64)
              {
                RewardExpireAt = new DateTime(ip.ReadI64());
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I16)
              {
                EventCategory = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I16)
              {
                EventSort = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.Bool)
              {
                Repeat = ip.ReadBool();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.I32)
              {
                // The cast accepts any int, including values that match no named member of the
                // enum. No check is made here.
                GoalItemEventAction = (QuavaRix.Blueprint.GoalItemEventAction)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == TType.List)
              {
                {
                  // A new list replaces any existing StepList, so a repeated field 9 discards the
                  // earlier elements.
                  StepList = new List<GoalItemEventStep>();
                  TList _list111 = ip.ReadListBegin();
                  for( int _i112 = 0; _i112 < _list111.Count; ++_i112)
                  {
                    GoalItemEventStep _elem113 = new GoalItemEventStep();
                    _elem113 = new GoalItemEventStep();
                    // Each step element is read completely by its own Read before the next one
                    // starts, so the list header's count must match the elements that follow.
                    _elem113.Read(ip);
                    StepList.Add(_elem113);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 10:
              if (field.Type == TType.I32)
              {
                Coin = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 11:
              if (field.Type == TType.I32)
              {
                Crystal = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 12:
              if (field.Type == TType.I32)
              {
                Heart = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 13:
              if (field.Type == TType.List)
              {
                {
                  // The reward lists follow the same pattern: a fresh list is built, and each
                  // element is a RewardItem read in place.
                  Equipment = new List<RewardItem>();
                  TList _list114 = ip.ReadListBegin();
                  for( int _i115 = 0; _i115 < _list114.Count; ++_i115)
                  {
                    RewardItem _elem116 = new RewardItem();
                    _elem116 = new RewardItem();
                    _elem116.Read(ip);
                    Equipment.Add(_elem116);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 14:
              if (field.Type == TType.List)
              {
                {
                  Stuff = new List<RewardItem>();
                  TList _list117 = ip.ReadListBegin();
                  for( int _i118 = 0; _i118 < _list117.Count; ++_i118)
                  {
                    RewardItem _elem119 = new RewardItem();
                    _elem119 = new RewardItem();
                    _elem119.Read(ip);
                    Stuff.Add(_elem119);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 15:
              if (field.Type == TType.List)
              {
                {
                  Furniture = new List<RewardItem>();
                  TList _list120 = ip.ReadListBegin();
                  for( int _i121 = 0; _i121 < _list120.Count; ++_i121)
                  {
                    RewardItem _elem122 = new RewardItem();
                    _elem122 = new RewardItem();
                    _elem122.Read(ip);
                    Furniture.Add(_elem122);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 16:
              if (field.Type == TType.List)
              {
                {
                  Artifact = new List<RewardItem>();
                  TList _list123 = ip.ReadListBegin();
                  for( int _i124 = 0; _i124 < _list123.Count; ++_i124)
                  {
                    RewardItem _elem125 = new RewardItem();
                    _elem125 = new RewardItem();
                    _elem125.Read(ip);
                    Artifact.Add(_elem125);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 17:
              if (field.Type == TType.List)
              {
                {
                  Ticket = new List<RewardItem>();
                  TList _list126 = ip.ReadListBegin();
                  for( int _i127 = 0; _i127 < _list126.Count; ++_i127)
                  {
                    RewardItem _elem128 = new RewardItem();
                    _elem128 = new RewardItem();
                    _elem128.Read(ip);
                    Ticket.Add(_elem128);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 18:
              if (field.Type == TType.String)
              {
                // An empty string read here is stored and flagged, but Write will not send it back
                // out.
                Title = ip.ReadString();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 19:
              if (field.Type == TType.String)
              {
                ImageUrl = ip.ReadString();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 20:
              if (field.Type == TType.Struct)
              {
                // A fresh RewardItem is created each time, so a repeated field 20 replaces the
                // earlier cost ticket instead of merging into it.
                CostTicket = new RewardItem();
                CostTicket.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are consumed whole and discarded. They are not written back out by
            // Write.
            default: 
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          ip.ReadFieldEnd();
        }
        // This is reached only after the Stop marker, which Write always emits last.
        ip.ReadStructEnd();
      }
      finally
      {
        ip.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Serializes the flagged fields in ascending ID order from 1 to 20, followed by a stop marker.
    /// Scalars and timestamps depend only on their flag. Lists must also be non-null and non-empty,
    /// strings non-empty, and CostTicket non-null. Nested values are written by their own Write on
    /// the same protocol.
    /// </summary>
    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("GoalItemEvent");
        op.WriteStructBegin(struc);
        // A single TField is reused. Each block overwrites Name, Type and ID before
        // WriteFieldBegin.
        TField field = new TField();
        if (__isset.SaleItemRef) {
          field.Name = "SaleItemRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(SaleItemRef);
          op.WriteFieldEnd();
        }
        if (__isset.StartAt) {
          field.Name = "StartAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Only the tick count is sent. A Utc or Local value written here comes back from Read
          // with Kind Unspecified and the same Ticks, so the same instant read in another zone is
          // not adjusted.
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
        if (__isset.Repeat) {
          field.Name = "Repeat";
          field.Type = TType.Bool;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteBool(Repeat);
          op.WriteFieldEnd();
        }
        if (__isset.GoalItemEventAction) {
          field.Name = "GoalItemEventAction";
          field.Type = TType.I32;
          field.ID = 8;
          op.WriteFieldBegin(field);
          // This is the reverse of the cast in Read. Any integer held in the enum is sent as is.
          op.WriteI32((int)GoalItemEventAction);
          op.WriteFieldEnd();
        }
        // All three conditions must hold. An empty StepList that was read in is therefore dropped,
        // and a receiver sees field 9 as absent.
        if (StepList != null && __isset.StepList && StepList.Count != 0) {
          field.Name = "StepList";
          field.Type = TType.List;
          field.ID = 9;
          op.WriteFieldBegin(field);
          {
            // The header's count must equal the number of elements the loop writes, or a reader
            // would misalign.
            op.WriteListBegin(new TList(TType.Struct, StepList.Count));
            {
              foreach (GoalItemEventStep _iter129 in StepList)
              {
                _iter129.Write(op);
              }
              op.WriteListEnd();
            }
          }
          op.WriteFieldEnd();
        }
        // The currency amounts are written after the step list, keeping the ascending ID order.
        if (__isset.Coin) {
          field.Name = "Coin";
          field.Type = TType.I32;
          field.ID = 10;
          op.WriteFieldBegin(field);
          op.WriteI32(Coin);
          op.WriteFieldEnd();
        }
        if (__isset.Crystal) {
          field.Name = "Crystal";
          field.Type = TType.I32;
          field.ID = 11;
          op.WriteFieldBegin(field);
          op.WriteI32(Crystal);
          op.WriteFieldEnd();
        }
        if (__isset.Heart) {
          field.Name = "Heart";
          field.Type = TType.I32;
          field.ID = 12;
          op.WriteFieldBegin(field);
          op.WriteI32(Heart);
          op.WriteFieldEnd();
        }
        // The reward lists share the same rule: a null, empty or unflagged list is omitted.
        if (Equipment != null && __isset.Equipment && Equipment.Count != 0) {
          field.Name = "Equipment";
          field.Type = TType.List;
          field.ID = 13;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Equipment.Count));
            {
              foreach (RewardItem _iter130 in Equipment)
              {
                _iter130.Write(op);
              }
              op.WriteListEnd();
            }
          }
          op.WriteFieldEnd();
        }
        if (Stuff != null && __isset.Stuff && Stuff.Count != 0) {
          field.Name = "Stuff";
          field.Type = TType.List;
          field.ID = 14;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Stuff.Count));
            {
              foreach (RewardItem _iter131 in Stuff)
              {
                _iter131.Write(op);
              }
              op.WriteListEnd();
            }
          }
          op.WriteFieldEnd();
        }
        if (Furniture != null && __isset.Furniture && Furniture.Count != 0) {
          field.Name = "Furniture";
          field.Type = TType.List;
          field.ID = 15;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Furniture.Count));
            {
              foreach (RewardItem _iter132 in Furniture)
              {
                _iter132.Write(op);
              }
              op.WriteListEnd();
            }
          }
          op.WriteFieldEnd();
        }
        if (Artifact != null && __isset.Artifact && Artifact.Count != 0) {
          field.Name = "Artifact";
          field.Type = TType.List;
          field.ID = 16;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Artifact.Count));
            {
              foreach (RewardItem _iter133 in Artifact)
              {
                _iter133.Write(op);
              }
              op.WriteListEnd();
            }
          }
          op.WriteFieldEnd();
        }
        if (Ticket != null && __isset.Ticket && Ticket.Count != 0) {
          field.Name = "Ticket";
          field.Type = TType.List;
          field.ID = 17;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Ticket.Count));
            {
              foreach (RewardItem _iter134 in Ticket)
              {
                _iter134.Write(op);
              }
              op.WriteListEnd();
            }
          }
          op.WriteFieldEnd();
        }
        // A null or empty Title is omitted even when flagged, and the receiving side then keeps
        // whatever Title it already held.
        if (!string.IsNullOrEmpty(Title) && __isset.Title) {
          field.Name = "Title";
          field.Type = TType.String;
          field.ID = 18;
          op.WriteFieldBegin(field);
          op.WriteString(Title);
          op.WriteFieldEnd();
        }
        // ImageUrl follows the same rule as Title.
        if (!string.IsNullOrEmpty(ImageUrl) && __isset.ImageUrl) {
          field.Name = "ImageUrl";
          field.Type = TType.String;
          field.ID = 19;
          op.WriteFieldBegin(field);
          op.WriteString(ImageUrl);
          op.WriteFieldEnd();
        }
        // A null CostTicket is omitted even when its flag is set, so no struct header is written
        // without a body.
        if (CostTicket != null && __isset.CostTicket) {
          field.Name = "CostTicket";
          field.Type = TType.Struct;
          field.ID = 20;
          op.WriteFieldBegin(field);
          CostTicket.Write(op);
          op.WriteFieldEnd();
        }
        // The stop marker ends the reader's loop in Read. Without it, the reader would treat
        // whatever follows as another field header.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        // This restores the nesting count on both normal exit and exceptions.
        op.DecrementRecursionDepth();
      }
    }
  }

}
