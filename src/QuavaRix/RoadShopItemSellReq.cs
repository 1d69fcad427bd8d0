/*
 * Carries five values (a slot number, an item reference, a count, a price and an advert state) and
 * converts them to and from a Thrift protocol. Each setter flags its field in the private Isset
 * struct. Write emits only flagged fields, and Read assigns through the setters, so every field it
 * receives ends up flagged. No value is range-checked on either side.
 */
namespace QuavaRix
{
  using System;
  using Thrift;
  using Thrift.Collections;
  using Thrift.Protocol;
  using Thrift.Transport;

  public class RoadShopItemSellReq : ReqBase, TBase
  {
    private short _SlotNo;
    private int _StuffItemRef;
    private short _Count;
    private int _Price;
    private RoadShopItemAdvertState _AdvertState;
    /// <summary>
    /// Five flags, raised by the setters and read by Write; since every field is a value type,
    /// these flags alone decide what is sent.
    /// </summary>
    private Isset __isset;

    public short SlotNo
    {
      get
      {
        return this._SlotNo;
      }
      set
      {
        this.__isset.SlotNo = true;
        this._SlotNo = value;
      }
    }

    public int StuffItemRef
    {
      get
      {
        return this._StuffItemRef;
      }
      set
      {
        this.__isset.StuffItemRef = true;
        this._StuffItemRef = value;
      }
    }

    public short Count
    {
      get
      {
        return this._Count;
      }
      set
      {
        this.__isset.Count = true;
        this._Count = value;
      }
    }

    public int Price
    {
      get
      {
        return this._Price;
      }
      set
      {
        this.__isset.Price = true;
        this._Price = value;
      }
    }

    public RoadShopItemAdvertState AdvertState
    {
      get
      {
        return this._AdvertState;
      }
      set
      {
        this.__isset.AdvertState = true;
        this._AdvertState = value;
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
          if (field.Type == TType.Stop)
            break;
          // Each ID is accepted only with its declared wire type: SlotNo and Count as I16, the
          // rest as I32; a mismatch is skipped and the property keeps its prior value.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I16)
              {
                this.SlotNo = ip.ReadI16();
                break;
              }
              TProtocolUtil.Skip(ip, field.Type);
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                this.StuffItemRef = ip.ReadI32();
                break;
              }
              TProtocolUtil.Skip(ip, field.Type);
              break;
            case 3:
              if (field.Type == TType.I16)
              {
                // Count is a short, so its range is -32768 to 32767; a negative value is stored as
                // received.
                this.Count = ip.ReadI16();
                break;
              }
              TProtocolUtil.Skip(ip, field.Type);
              break;
            case 4:
              if (field.Type == TType.I32)
              {
                this.Price = ip.ReadI32();
                break;
              }
              TProtocolUtil.Skip(ip, field.Type);
              break;
            case 5:
              if (field.Type == TType.I32)
              {
                // The enum cast does no range check, so undefined advert codes pass through
                // unchanged.
                this.AdvertState = (RoadShopItemAdvertState) ip.ReadI32();
                break;
              }
              TProtocolUtil.Skip(ip, field.Type);
              break;
            // Unknown IDs are skipped so the rest of the struct still parses.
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
    /// Writes flagged fields in ID order: e.g. Price set to 0 is sent as 0, while a Price never set
    /// is omitted, and a reader keeps whatever Price it already held.
    /// </summary>
    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("RoadShopItemSellReq");
        op.WriteStructBegin(struc);
        if (this.__isset.SlotNo)
        {
          TField field = new TField();
          field.Name = "SlotNo";
          field.Type = TType.I16;
          field.ID = (short) 1;
          op.WriteFieldBegin(field);
          op.WriteI16(this.SlotNo);
          op.WriteFieldEnd();
        }
        if (this.__isset.StuffItemRef)
        {
          TField field = new TField();
          field.Name = "StuffItemRef";
          field.Type = TType.I32;
          field.ID = (short) 2;
          op.WriteFieldBegin(field);
          op.WriteI32(this.StuffItemRef);
          op.WriteFieldEnd();
        }
        if (this.__isset.Count)
        {
          TField field = new TField();
          field.Name = "Count";
          field.Type = TType.I16;
          field.ID = (short) 3;
          op.WriteFieldBegin(field);
          op.WriteI16(this.Count);
          op.WriteFieldEnd();
        }
        if (this.__isset.Price)
        {
          TField field = new TField();
          field.Name = "Price";
          field.Type = TType.I32;
          field.ID = (short) 4;
          op.WriteFieldBegin(field);
          op.WriteI32(this.Price);
          op.WriteFieldEnd();
        }
        if (this.__isset.AdvertState)
        {
          TField field = new TField();
          field.Name = "AdvertState";
          field.Type = TType.I32;
          field.ID = (short) 5;
          op.WriteFieldBegin(field);
          // The enum goes out as its underlying int, matching the I32 that Read expects for field
          // 5.
          op.WriteI32((int) this.AdvertState);
          op.WriteFieldEnd();
        }
        // The stop marker ends the reader's field loop; it is written whether or not any field was
        // flagged.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset
    {
      public bool SlotNo;
      public bool StuffItemRef;
      public bool Count;
      public bool Price;
      public bool AdvertState;
    }
  }
}
