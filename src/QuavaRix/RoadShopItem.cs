/*
 * Describes one slot entry as eleven numbered Thrift fields: identifiers, counts, a price, two
 * enum states, a nickname, and a trade item reference and count. It moves these fields to and from
 * a protocol. Every property setter flips a matching flag in a private struct, and Read assigns
 * through those setters. Write emits only flagged fields, in ascending ID order, so an item
 * round-trips with exactly the fields that arrived. Value-type fields can therefore tell "never
 * set" apart from "set to zero".
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class RoadShopItem : TBase
  {
    /// <summary>
    /// Backing fields keep their C# defaults (0, the enum's zero value, null) until assigned. The
    /// getters return those defaults either way, so a reader of the properties cannot tell from
    /// them whether a value arrived.
    /// </summary>
    private long _TraderId;
    private short _SlotNo;
    private int _StuffRef;
    private long _BuyerId;
    private RoadShopItemState _SellingState;
    private short _Count;
    private int _Price;
    private RoadShopItemAdvertState _AdvertState;
    private string _Nickname;
    private int _TradeItemRef;
    private short _TradeItemCount;

    public long TraderId
    {
      get
      {
        return _TraderId;
      }
      set
      {
        __isset.TraderId = true;
        this._TraderId = value;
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

    public int StuffRef
    {
      get
      {
        return _StuffRef;
      }
      set
      {
        __isset.StuffRef = true;
        this._StuffRef = value;
      }
    }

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

    public RoadShopItemState SellingState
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

    public short Count
    {
      get
      {
        return _Count;
      }
      set
      {
        __isset.Count = true;
        this._Count = value;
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

    public RoadShopItemAdvertState AdvertState
    {
      get
      {
        return _AdvertState;
      }
      set
      {
        __isset.AdvertState = true;
        this._AdvertState = value;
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

    public int TradeItemRef
    {
      get
      {
        return _TradeItemRef;
      }
      set
      {
        __isset.TradeItemRef = true;
        this._TradeItemRef = value;
      }
    }

    public short TradeItemCount
    {
      get
      {
        return _TradeItemCount;
      }
      set
      {
        __isset.TradeItemCount = true;
        this._TradeItemCount = value;
      }
    }

    /// <summary>
    /// Holds one flag per property, flipped only by the setters. No code here clears a flag, so
    /// once a field is set on an instance, every later Write includes it.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool TraderId;
      public bool SlotNo;
      public bool StuffRef;
      public bool BuyerId;
      public bool SellingState;
      public bool Count;
      public bool Price;
      public bool AdvertState;
      public bool Nickname;
      public bool TradeItemRef;
      public bool TradeItemCount;
    }

    public void Read(TProtocol ip)
    {
      // Raising the depth here and lowering it in finally keeps the protocol's nesting count
      // balanced even if a read throws.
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
          // Field IDs 1 to 11 map to the properties. Unknown IDs, and known IDs arriving with
          // another wire type, are skipped, so fields missing from the input keep their previous
          // values and flags.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I64)
              {
                TraderId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I16)
              {
                SlotNo = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                StuffRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I64)
              {
                BuyerId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I32)
              {
                // The raw 32-bit value is cast to the enum without a range check. A number with no
                // named member is still stored and is later written back unchanged.
                SellingState = (RoadShopItemState)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I16)
              {
                Count = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.I32)
              {
                Price = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.I32)
              {
                // This is the same unchecked integer-to-enum cast as SellingState. Field 8 carries
                // the enum as its int value.
                AdvertState = (RoadShopItemAdvertState)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == TType.String)
              {
                Nickname = ip.ReadString();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 10:
              if (field.Type == TType.I32)
              {
                TradeItemRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 11:
              if (field.Type == TType.I16)
              {
                TradeItemCount = ip.ReadI16();
              }
              else
              {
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

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("RoadShopItem");
        op.WriteStructBegin(struc);
        // A single TField is reused for every field. Each block overwrites Name, Type and ID
        // before WriteFieldBegin, so all three must be set every time or values from the previous
        // field would carry over.
        TField field = new TField();
        if (__isset.TraderId)
        {
          field.Name = "TraderId";
          field.Type = TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI64(TraderId);
          op.WriteFieldEnd();
        }
        if (__isset.SlotNo)
        {
          field.Name = "SlotNo";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(SlotNo);
          op.WriteFieldEnd();
        }
        if (__isset.StuffRef)
        {
          field.Name = "StuffRef";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(StuffRef);
          op.WriteFieldEnd();
        }
        if (__isset.BuyerId)
        {
          field.Name = "BuyerId";
          field.Type = TType.I64;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI64(BuyerId);
          op.WriteFieldEnd();
        }
        if (__isset.SellingState)
        {
          field.Name = "SellingState";
          field.Type = TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          // Enums are written as their int value, matching the I32 type that Read expects for
          // field 5. Changing the enum's underlying numbers changes what the peer decodes.
          op.WriteI32((int)SellingState);
          op.WriteFieldEnd();
        }
        if (__isset.Count)
        {
          field.Name = "Count";
          field.Type = TType.I16;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI16(Count);
          op.WriteFieldEnd();
        }
        if (__isset.Price)
        {
          field.Name = "Price";
          field.Type = TType.I32;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteI32(Price);
          op.WriteFieldEnd();
        }
        if (__isset.AdvertState)
        {
          field.Name = "AdvertState";
          field.Type = TType.I32;
          field.ID = 8;
          op.WriteFieldBegin(field);
          op.WriteI32((int)AdvertState);
          op.WriteFieldEnd();
        }
        // Nickname is the only reference-type field, so it alone needs a null check besides its
        // flag. Assigning null after a value leaves field 9 out.
        if (Nickname != null && __isset.Nickname)
        {
          field.Name = "Nickname";
          field.Type = TType.String;
          field.ID = 9;
          op.WriteFieldBegin(field);
          op.WriteString(Nickname);
          op.WriteFieldEnd();
        }
        if (__isset.TradeItemRef)
        {
          field.Name = "TradeItemRef";
          field.Type = TType.I32;
          field.ID = 10;
          op.WriteFieldBegin(field);
          op.WriteI32(TradeItemRef);
          op.WriteFieldEnd();
        }
        if (__isset.TradeItemCount)
        {
          field.Name = "TradeItemCount";
          field.Type = TType.I16;
          field.ID = 11;
          op.WriteFieldBegin(field);
          op.WriteI16(TradeItemCount);
          op.WriteFieldEnd();
        }
        // The stop marker must follow the last field even when none were written, because Read
        // only exits its loop on TType.Stop.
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
