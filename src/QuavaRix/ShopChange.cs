/*
 * Defines the shop-change messages that are exchanged over a Thrift protocol. A notification
 * carries a list of change entries, and each entry holds up to six typed payloads: shop numbers,
 * slot numbers, item states, positions or item lists. Every struct follows one pattern: a property
 * setter marks its field present in a private Isset flag, Write emits only present fields under
 * fixed IDs, and Read walks fields until the Stop marker, dispatching on ID and assigning through
 * the setters. Nesting runs downward: ShopChangeNoti reads ShopChangeBase elements, which read
 * their payloads, and ShopChangeItemUpdate reads ShopItem elements. Each Read and Write raises the
 * protocol recursion depth on entry and lowers it in a finally block, so the counter stays
 * balanced even when a nested call throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  /// <summary>
  /// Holds up to six change payloads under field IDs 1 to 6. Nothing here limits an entry to one
  /// payload, so if a sender sets several, all of them are written in ID order and all are restored
  /// by Read on the other side.
  /// </summary>
  public class ShopChangeBase : TBase
  {
    private ShopChangeAdd _ShopChangeAdd;
    public ShopChangeAdd ShopChangeAdd
    {
      get
      {
        return _ShopChangeAdd;
      }
      // The setter marks the field present even when the value is null. Write also checks for
      // null, so assigning null suppresses the field instead of writing an empty struct.
      set
      {
        __isset.ShopChangeAdd = true;
        this._ShopChangeAdd = value;
      }
    }

    private ShopChangeState _ShopChangeState;
    public ShopChangeState ShopChangeState
    {
      get
      {
        return _ShopChangeState;
      }
      set
      {
        __isset.ShopChangeState = true;
        this._ShopChangeState = value;
      }
    }

    private ShopChangeMove _ShopChangeMove;
    public ShopChangeMove ShopChangeMove
    {
      get
      {
        return _ShopChangeMove;
      }
      set
      {
        __isset.ShopChangeMove = true;
        this._ShopChangeMove = value;
      }
    }

    private ShopChangeItemUpdate _ShopChangeItemUpdate;
    public ShopChangeItemUpdate ShopChangeItemUpdate
    {
      get
      {
        return _ShopChangeItemUpdate;
      }
      set
      {
        __isset.ShopChangeItemUpdate = true;
        this._ShopChangeItemUpdate = value;
      }
    }

    private ShopChangeItemState _ShopChangeItemState;
    public ShopChangeItemState ShopChangeItemState
    {
      get
      {
        return _ShopChangeItemState;
      }
      set
      {
        __isset.ShopChangeItemState = true;
        this._ShopChangeItemState = value;
      }
    }

    private ShopChangeItemRewardCollect _ShopChangeItemRewardCollect;
    public ShopChangeItemRewardCollect ShopChangeItemRewardCollect
    {
      get
      {
        return _ShopChangeItemRewardCollect;
      }
      set
      {
        __isset.ShopChangeItemRewardCollect = true;
        this._ShopChangeItemRewardCollect = value;
      }
    }

    /// <summary>
    /// Fills this instance from the protocol until a Stop field. Fields absent from the stream keep
    /// the values and isset flags the instance already had, so reading into a reused instance can
    /// mix old and new payloads. If a field ID appears twice, the later one replaces the earlier
    /// payload with a freshly read object.
    /// </summary>
    public void Read(TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        // Field order on the wire does not matter. Each pass handles one field header and its
        // value, and only the Stop type ends the loop.
        while (true)
        {
          TField field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // The ID alone is not trusted. A field 1 whose type is not Struct is skipped by
              // type, leaving ShopChangeAdd unchanged and keeping the stream aligned for the next
              // header.
              if (field.Type == TType.Struct) {
                // Assigning through the property sets the isset flag before the nested Read runs.
                // An empty nested struct therefore still counts as present and is written back by
                // Write.
                ShopChangeAdd = new ShopChangeAdd();
                ShopChangeAdd.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct) {
                ShopChangeState = new ShopChangeState();
                ShopChangeState.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct) {
                ShopChangeMove = new ShopChangeMove();
                ShopChangeMove.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.Struct) {
                ShopChangeItemUpdate = new ShopChangeItemUpdate();
                ShopChangeItemUpdate.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.Struct) {
                ShopChangeItemState = new ShopChangeItemState();
                ShopChangeItemState.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.Struct) {
                ShopChangeItemRewardCollect = new ShopChangeItemRewardCollect();
                ShopChangeItemRewardCollect.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are skipped by their declared type, so decoding continues past fields
            // this class does not define.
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
        // Runs even when a nested Read or Skip throws, so the depth count raised at entry is
        // always lowered again.
        ip.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Emits only payloads that are both flagged and non-null, in ID order 1 to 6, followed by the
    /// Stop marker. A fresh instance with no setter calls writes only the struct framing and Stop.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("ShopChangeBase");
        op.WriteStructBegin(struc);
        if (__isset.ShopChangeAdd && ShopChangeAdd != null) {
          TField field = new TField();
          field.Name = "ShopChangeAdd";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          ShopChangeAdd.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.ShopChangeState && ShopChangeState != null) {
          TField field = new TField();
          field.Name = "ShopChangeState";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          ShopChangeState.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.ShopChangeMove && ShopChangeMove != null) {
          TField field = new TField();
          field.Name = "ShopChangeMove";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          ShopChangeMove.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.ShopChangeItemUpdate && ShopChangeItemUpdate != null) {
          TField field = new TField();
          field.Name = "ShopChangeItemUpdate";
          field.Type = TType.Struct;
          field.ID = 4;
          op.WriteFieldBegin(field);
          ShopChangeItemUpdate.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.ShopChangeItemState && ShopChangeItemState != null) {
          TField field = new TField();
          field.Name = "ShopChangeItemState";
          field.Type = TType.Struct;
          field.ID = 5;
          op.WriteFieldBegin(field);
          ShopChangeItemState.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.ShopChangeItemRewardCollect && ShopChangeItemRewardCollect != null) {
          TField field = new TField();
          field.Name = "ShopChangeItemRewardCollect";
          field.Type = TType.Struct;
          field.ID = 6;
          op.WriteFieldBegin(field);
          ShopChangeItemRewardCollect.Write(op);
          op.WriteFieldEnd();
        }
        // Stop must follow the last field. It is the only condition that ends the loop in Read on
        // the receiving side.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// One flag per field. All are false in a new instance because the struct is
    /// default-initialized, only the setters set them, and nothing here clears them.
    /// </summary>
    private struct Isset {
      public bool ShopChangeAdd;
      public bool ShopChangeState;
      public bool ShopChangeMove;
      public bool ShopChangeItemUpdate;
      public bool ShopChangeItemState;
      public bool ShopChangeItemRewardCollect;
    }

    private Isset __isset;

  }

  /// <summary>
  /// Identifies one slot in one shop by two 32-bit integers at IDs 1 and 2.
  /// </summary>
  public class ShopChangeItemRewardCollect : TBase
  {
    private int _ShopNo;
    public int ShopNo
    {
      get
      {
        return _ShopNo;
      }
      // For value-type fields the flag is the only presence signal. Once set, Write emits the
      // field even when the value is 0.
      set
      {
        __isset.ShopNo = true;
        this._ShopNo = value;
      }
    }

    private int _SlotNo;
    public int SlotNo
    {
      get
      {
        return _SlotNo;
      }
      set
      {
        __isset.SlotNo = true;
        this._SlotNo = value;
      }
    }


    public void Read(TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          TField field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                // ReadI32 yields a signed value and no range check follows, so a negative shop
                // number is stored as it arrives.
                ShopNo = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                SlotNo = ip.ReadI32();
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
        TStruct struc = new TStruct("ShopChangeItemRewardCollect");
        op.WriteStructBegin(struc);
        // ShopNo is an int, so presence depends only on the flag and there is no null check. An
        // explicitly set 0 is written, while an unset field is omitted. A reader sees 0 in both
        // cases but a different isset flag.
        if (__isset.ShopNo) {
          TField field = new TField();
          field.Name = "ShopNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ShopNo);
          op.WriteFieldEnd();
        }
        if (__isset.SlotNo) {
          TField field = new TField();
          field.Name = "SlotNo";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(SlotNo);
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

    private struct Isset {
      public bool ShopNo;
      public bool SlotNo;
    }

    private Isset __isset;

  }

  /// <summary>
  /// Reports a new state for one slot of one shop, together with a 64-bit buyer id.
  /// </summary>
  public class ShopChangeItemState : TBase
  {
    private int _ShopNo;
    public int ShopNo
    {
      get
      {
        return _ShopNo;
      }
      set
      {
        __isset.ShopNo = true;
        this._ShopNo = value;
      }
    }

    private int _SlotNo;
    public int SlotNo
    {
      get
      {
        return _SlotNo;
      }
      set
      {
        __isset.SlotNo = true;
        this._SlotNo = value;
      }
    }

    private ShopItemState _State;
    public ShopItemState State
    {
      get
      {
        return _State;
      }
      set
      {
        __isset.State = true;
        this._State = value;
      }
    }

    private long _BuyerId;
    public long BuyerId
    {
      get
      {
        return _BuyerId;
      }
      set
      {
        __isset.BuyerId = true;
        this._BuyerId = value;
      }
    }


    public void Read(TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          TField field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                ShopNo = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                SlotNo = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32) {
                // The cast accepts any 32-bit value. A number that matches no named ShopItemState
                // member still becomes State instead of being rejected or skipped.
                State = (ShopItemState)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              // BuyerId must arrive as I64. An I32 field with this ID is skipped, not widened, and
              // BuyerId stays unset.
              if (field.Type == TType.I64) {
                BuyerId = ip.ReadI64();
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
        TStruct struc = new TStruct("ShopChangeItemState");
        op.WriteStructBegin(struc);
        if (__isset.ShopNo) {
          TField field = new TField();
          field.Name = "ShopNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ShopNo);
          op.WriteFieldEnd();
        }
        if (__isset.SlotNo) {
          TField field = new TField();
          field.Name = "SlotNo";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(SlotNo);
          op.WriteFieldEnd();
        }
        if (__isset.State) {
          TField field = new TField();
          field.Name = "State";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          // State is sent as its underlying integer, the inverse of the cast in Read, so every
          // value round-trips exactly.
          op.WriteI32((int)State);
          op.WriteFieldEnd();
        }
        if (__isset.BuyerId) {
          TField field = new TField();
          field.Name = "BuyerId";
          field.Type = TType.I64;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI64(BuyerId);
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

    private struct Isset {
      public bool ShopNo;
      public bool SlotNo;
      public bool State;
      public bool BuyerId;
    }

    private Isset __isset;

  }

  /// <summary>
  /// Carries a shop number, an expiry moment and a full list of ShopItem entries under IDs 1 to 3.
  /// </summary>
  public class ShopChangeItemUpdate : TBase
  {
    private int _ShopNo;
    public int ShopNo
    {
      get
      {
        return _ShopNo;
      }
      set
      {
        __isset.ShopNo = true;
        this._ShopNo = value;
      }
    }

    /// <summary>
    /// Only the tick count of this value crosses the wire, so its DateTimeKind is not preserved.
    /// </summary>
    private DateTime _ItemExpireAt;
    public DateTime ItemExpireAt
    {
      get
      {
        return _ItemExpireAt;
      }
      set
      {
        __isset.ItemExpireAt = true;
        this._ItemExpireAt = value;
      }
    }

    private List<ShopItem> _ItemList;
    public List<ShopItem> ItemList
    {
      get
      {
        return _ItemList;
      }
      set
      {
        __isset.ItemList = true;
        this._ItemList = value;
      }
    }


    public void Read(TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          TField field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                ShopNo = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64) {
                // new DateTime(long) rebuilds the value from 100-nanosecond ticks since
                // 0001-01-01, with Kind Unspecified. For example, 10,000,000 ticks give 0001-01-01
                // 00:00:01. A negative count, or one above DateTime.MaxValue.Ticks, makes the
                // constructor throw ArgumentOutOfRangeException, which leaves Read through its
                // finally block.
                ItemExpireAt = new DateTime(ip.ReadI64());
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.List) {
                {
                  // The list is replaced, not appended to, before any element is read. If an
                  // element fails midway, ItemList holds only the elements read up to that point.
                  ItemList = new List<ShopItem>();
                  TList _list32 = ip.ReadListBegin();
                  // The loop count comes from the list header. Each ShopItem consumes its own
                  // fields up to its Stop marker, so elements are read strictly in sequence. A
                  // count of 0 yields an empty list whose flag is set.
                  for( int _i33 = 0; _i33 < _list32.Count; ++_i33)
                  {
                    ShopItem _elem34 = new ShopItem();
                    _elem34 = new ShopItem();
                    _elem34.Read(ip);
                    ItemList.Add(_elem34);
                  }
                  ip.ReadListEnd();
                }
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
        TStruct struc = new TStruct("ShopChangeItemUpdate");
        op.WriteStructBegin(struc);
        if (__isset.ShopNo) {
          TField field = new TField();
          field.Name = "ShopNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ShopNo);
          op.WriteFieldEnd();
        }
        if (__isset.ItemExpireAt) {
          TField field = new TField();
          field.Name = "ItemExpireAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Writes the raw tick count. For example, two seconds past DateTime.MinValue is written
          // as 20,000,000.
          op.WriteI64(ItemExpireAt.Ticks);
          op.WriteFieldEnd();
        }
        if (__isset.ItemList && ItemList != null) {
          // An empty ItemList is written as a list with no elements. A receiver then sees an empty
          // ItemList with its isset flag true, which differs from a message that carries no list.
          {
            TField field = new TField();
            field.Name = "ItemList";
            field.Type = TType.List;
            field.ID = 3;
            op.WriteFieldBegin(field);
            {
              // The header declares element type Struct and the current Count, and the foreach
              // must then write exactly that many elements. Changing the list while Write runs
              // makes the List enumerator throw.
              op.WriteListBegin(new TList(TType.Struct, ItemList.Count));
              foreach (ShopItem _iter35 in ItemList)
              {
                _iter35.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool ShopNo;
      public bool ItemExpireAt;
      public bool ItemList;
    }

    private Isset __isset;

  }

  /// <summary>
  /// Relocation message for one shop: its new grid position as GrPos and its facing as
  /// QuavaRix.Blueprint.Direction.
  /// </summary>
  public class ShopChangeMove : TBase
  {
    private int _ShopNo;
    public int ShopNo
    {
      get
      {
        return _ShopNo;
      }
      set
      {
        __isset.ShopNo = true;
        this._ShopNo = value;
      }
    }

    /// <summary>
    /// Pos is a reference type. Like the ShopChangeBase payloads, a null Pos is omitted by Write
    /// even when its flag is set.
    /// </summary>
    private GrPos _Pos;
    public GrPos Pos
    {
      get
      {
        return _Pos;
      }
      set
      {
        __isset.Pos = true;
        this._Pos = value;
      }
    }

    private QuavaRix.Blueprint.Direction _Direction;
    public QuavaRix.Blueprint.Direction Direction
    {
      get
      {
        return _Direction;
      }
      set
      {
        __isset.Direction = true;
        this._Direction = value;
      }
    }


    public void Read(TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          TField field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                ShopNo = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct) {
                Pos = new GrPos();
                Pos.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32) {
                // Direction is cast from the raw integer without a range check, in the same way as
                // ShopItemState.
                Direction = (QuavaRix.Blueprint.Direction)ip.ReadI32();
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
        TStruct struc = new TStruct("ShopChangeMove");
        op.WriteStructBegin(struc);
        if (__isset.ShopNo) {
          TField field = new TField();
          field.Name = "ShopNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ShopNo);
          op.WriteFieldEnd();
        }
        if (__isset.Pos && Pos != null) {
          TField field = new TField();
          field.Name = "Pos";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          Pos.Write(op);
          op.WriteFieldEnd();
        }
        // Direction is an enum and cannot be null, so only the flag decides whether it is written.
        // An unset Direction is omitted, not sent as 0.
        if (__isset.Direction) {
          TField field = new TField();
          field.Name = "Direction";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Direction);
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

    private struct Isset {
      public bool ShopNo;
      public bool Pos;
      public bool Direction;
    }

    private Isset __isset;

  }

  /// <summary>
  /// Top-level notification carrying an ordered list of change entries. It derives from NotiBase
  /// and lists TBase itself, and its Read and Write here handle field 1 only.
  /// </summary>
  public class ShopChangeNoti : NotiBase, TBase
  {
    private List<ShopChangeBase> _ShopChangeList;
    public List<ShopChangeBase> ShopChangeList
    {
      get
      {
        return _ShopChangeList;
      }
      set
      {
        __isset.ShopChangeList = true;
        this._ShopChangeList = value;
      }
    }


    /// <summary>
    /// Reads each entry in list order, and each entry reads its own payloads in turn, so a whole
    /// notification decodes through one pass over the stream.
    /// </summary>
    public void Read(TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          TField field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.List) {
                {
                  // A new list replaces any earlier one. Entries keep their wire order, and each
                  // ShopChangeBase.Read consumes exactly one entry up to its Stop marker.
                  ShopChangeList = new List<ShopChangeBase>();
                  TList _list24 = ip.ReadListBegin();
                  for( int _i25 = 0; _i25 < _list24.Count; ++_i25)
                  {
                    ShopChangeBase _elem26 = new ShopChangeBase();
                    _elem26 = new ShopChangeBase();
                    _elem26.Read(ip);
                    ShopChangeList.Add(_elem26);
                  }
                  ip.ReadListEnd();
                }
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

    /// <summary>
    /// Writes the entry list under ID 1, delegating each entry to ShopChangeBase.Write in list
    /// order.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("ShopChangeNoti");
        op.WriteStructBegin(struc);
        if (__isset.ShopChangeList && ShopChangeList != null) {
          // An empty list is omitted entirely, unlike ShopChangeItemUpdate.ItemList. A
          // notification sent with zero changes arrives with ShopChangeList null and its flag
          // false, so readers must handle null instead of expecting an empty list.
          if (ShopChangeList.Count > 0) {
            TField field = new TField();
            field.Name = "ShopChangeList";
            field.Type = TType.List;
            field.ID = 1;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, ShopChangeList.Count));
              foreach (ShopChangeBase _iter27 in ShopChangeList)
              {
                _iter27.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool ShopChangeList;
    }

    private Isset __isset;

  }

  /// <summary>
  /// Pairs a shop number with a ShopRef integer, both optional 32-bit fields at IDs 1 and 2.
  /// </summary>
  public class ShopChangeState : TBase
  {
    private int _ShopNo;
    public int ShopNo
    {
      get
      {
        return _ShopNo;
      }
      set
      {
        __isset.ShopNo = true;
        this._ShopNo = value;
      }
    }

    private int _ShopRef;
    public int ShopRef
    {
      get
      {
        return _ShopRef;
      }
      set
      {
        __isset.ShopRef = true;
        this._ShopRef = value;
      }
    }


    /// <summary>
    /// Same loop as the other structs. An I64 or other non-I32 value under ID 1 or 2 is skipped,
    /// and the matching property stays as it was.
    /// </summary>
    public void Read(TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          TField field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                ShopNo = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                ShopRef = ip.ReadI32();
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

    /// <summary>
    /// Writes ShopNo and then ShopRef, each only when its setter has been called, so a freshly
    /// built instance serializes to just Stop.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("ShopChangeState");
        op.WriteStructBegin(struc);
        if (__isset.ShopNo) {
          TField field = new TField();
          field.Name = "ShopNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ShopNo);
          op.WriteFieldEnd();
        }
        if (__isset.ShopRef) {
          TField field = new TField();
          field.Name = "ShopRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(ShopRef);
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

    private struct Isset {
      public bool ShopNo;
      public bool ShopRef;
    }

    private Isset __isset;

  }

  /// <summary>
  /// One entry of ShopChangeItemUpdate.ItemList: a slot with its item reference, state and buyer
  /// id. Its IDs differ from ShopChangeItemState, where State is 3 and BuyerId is 4. Here ItemRef
  /// takes 3, State 4 and BuyerId 5, so the two structs cannot be read in place of each other.
  /// </summary>
  public class ShopItem : TBase
  {
    private int _ShopNo;
    public int ShopNo
    {
      get
      {
        return _ShopNo;
      }
      set
      {
        __isset.ShopNo = true;
        this._ShopNo = value;
      }
    }

    private int _SlotNo;
    public int SlotNo
    {
      get
      {
        return _SlotNo;
      }
      set
      {
        __isset.SlotNo = true;
        this._SlotNo = value;
      }
    }

    private int _ItemRef;
    public int ItemRef
    {
      get
      {
        return _ItemRef;
      }
      set
      {
        __isset.ItemRef = true;
        this._ItemRef = value;
      }
    }

    private ShopItemState _State;
    public ShopItemState State
    {
      get
      {
        return _State;
      }
      set
      {
        __isset.State = true;
        this._State = value;
      }
    }

    private long _BuyerId;
    public long BuyerId
    {
      get
      {
        return _BuyerId;
      }
      set
      {
        __isset.BuyerId = true;
        this._BuyerId = value;
      }
    }


    public void Read(TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          TField field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                ShopNo = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                SlotNo = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32) {
                ItemRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32) {
                // Any integer becomes State, with the same unchecked cast as in
                // ShopChangeItemState.
                State = (ShopItemState)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I64) {
                BuyerId = ip.ReadI64();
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
        TStruct struc = new TStruct("ShopItem");
        op.WriteStructBegin(struc);
        if (__isset.ShopNo) {
          TField field = new TField();
          field.Name = "ShopNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ShopNo);
          op.WriteFieldEnd();
        }
        if (__isset.SlotNo) {
          TField field = new TField();
          field.Name = "SlotNo";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(SlotNo);
          op.WriteFieldEnd();
        }
        if (__isset.ItemRef) {
          TField field = new TField();
          field.Name = "ItemRef";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(ItemRef);
          op.WriteFieldEnd();
        }
        if (__isset.State) {
          TField field = new TField();
          field.Name = "State";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32((int)State);
          op.WriteFieldEnd();
        }
        // A BuyerId of 0 is still written once set, because the flag, not the value, decides.
        if (__isset.BuyerId) {
          TField field = new TField();
          field.Name = "BuyerId";
          field.Type = TType.I64;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI64(BuyerId);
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

    /// <summary>
    /// Flags start false and are set only by the property setters, including the assignments Read
    /// makes, so a decoded ShopItem re-serializes exactly the fields it received.
    /// </summary>
    private struct Isset {
      public bool ShopNo;
      public bool SlotNo;
      public bool ItemRef;
      public bool State;
      public bool BuyerId;
    }

    private Isset __isset;

  }

}
