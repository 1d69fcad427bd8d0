/*
 * Describes one shop item with seven fields: a reference number, type, price, selling state, slot,
 * money type and count. It moves the item through a Thrift protocol. Every field is a value type
 * with a flag raised by its setter. Read assigns through the setters for each matching ID and wire
 * type and skips the rest, and Write emits only flagged fields in ID order 1 to 7. The ID and type
 * pairs in Read and Write must stay matched, because a field written with one type and read
 * expecting another is silently skipped.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class NpcTownRoadShopItem : TBase
  {
    private int _ItemRef;
    private NpcTownRoadShopItemType _ItemType;
    /// <summary>
    /// Price is an i32 on the wire, so it ranges from -2147483648 to 2147483647, and no range check
    /// is made here.
    /// </summary>
    private int _Price;
    private NpcTownRoadShopItemState _SellingState;
    private short _SlotNo;
    private NpcTownRoadShopItemMoneyType _MoneyType;
    /// <summary>
    /// ItemCount travels as an i16, unlike Price, so counts above 32767 cannot be represented.
    /// </summary>
    private short _ItemCount;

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

    public NpcTownRoadShopItemType ItemType
    {
      get
      {
        return _ItemType;
      }
      set
      {
        __isset.ItemType = true;
        this._ItemType = value;
      }
    }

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

    public NpcTownRoadShopItemState SellingState
    {
      get
      {
        return _SellingState;
      }
      set
      {
        __isset.SellingState = true;
        this._SellingState = value;
      }
    }

    public short SlotNo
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

    public NpcTownRoadShopItemMoneyType MoneyType
    {
      get
      {
        return _MoneyType;
      }
      set
      {
        __isset.MoneyType = true;
        this._MoneyType = value;
      }
    }

    public short ItemCount
    {
      get
      {
        return _ItemCount;
      }
      set
      {
        __isset.ItemCount = true;
        this._ItemCount = value;
      }
    }

    /// <summary>
    /// The flags start false for a new instance, so an item built by setting only some properties
    /// serializes only those fields. A partial item read from the wire likewise keeps its unsent
    /// fields unflagged and at their default of zero.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool ItemRef;
      public bool ItemType;
      public bool Price;
      public bool SellingState;
      public bool SlotNo;
      public bool MoneyType;
      public bool ItemCount;
    }

    public void Read(TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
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
                ItemRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              // ItemType, SellingState and MoneyType are all enums carried as i32 and cast without
              // checking that the number names a member.
              if (field.Type == TType.I32)
              {
                ItemType = (NpcTownRoadShopItemType)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                Price = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32)
              {
                SellingState = (NpcTownRoadShopItemState)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              // Fields 5 and 7 expect i16, so an i32 arriving under these IDs is skipped, not
              // narrowed.
              if (field.Type == TType.I16)
              {
                SlotNo = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I32)
              {
                MoneyType = (NpcTownRoadShopItemMoneyType)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.I16)
              {
                ItemCount = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are skipped whole, which lets a reader of this type accept structs that
            // carry extra fields.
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
    /// Fields are written in ascending ID order, though Read accepts them in any order.
    /// </summary>
    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("NpcTownRoadShopItem");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Each block below is independent. For example, an item with only Price = 100 and SlotNo =
        // 3 assigned writes field 3 as i32 100 and field 5 as i16 3, then the stop marker.
        if (__isset.ItemRef)
        {
          field.Name = "ItemRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ItemRef);
          op.WriteFieldEnd();
        }
        if (__isset.ItemType)
        {
          field.Name = "ItemType";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32((int)ItemType);
          op.WriteFieldEnd();
        }
        if (__isset.Price)
        {
          field.Name = "Price";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(Price);
          op.WriteFieldEnd();
        }
        if (__isset.SellingState)
        {
          field.Name = "SellingState";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32((int)SellingState);
          op.WriteFieldEnd();
        }
        if (__isset.SlotNo)
        {
          field.Name = "SlotNo";
          field.Type = TType.I16;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI16(SlotNo);
          op.WriteFieldEnd();
        }
        if (__isset.MoneyType)
        {
          field.Name = "MoneyType";
          field.Type = TType.I32;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI32((int)MoneyType);
          op.WriteFieldEnd();
        }
        if (__isset.ItemCount)
        {
          field.Name = "ItemCount";
          field.Type = TType.I16;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteI16(ItemCount);
          op.WriteFieldEnd();
        }
        // The stop marker ends the struct, and Read's loop depends on it to exit.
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
