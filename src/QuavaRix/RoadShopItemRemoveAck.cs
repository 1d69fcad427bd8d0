/*
 * Holds a reply message made of a result code and four lists of change records (road shop, money,
 * barn and silo), and moves it to and from a Thrift protocol through Read and Write. Each property
 * setter raises a matching flag in the private Isset struct. Write emits only flagged fields, so a
 * freshly built instance serializes as an empty struct. Read walks incoming fields until the stop
 * marker and assigns them through the setters, which marks each field it finds as set. Unknown or
 * mistyped fields are skipped.
 */
namespace QuavaRix
{
  using System;
  using System.Collections.Generic;
  using Thrift;
  using Thrift.Collections;
  using Thrift.Protocol;
  using Thrift.Transport;

  public class RoadShopItemRemoveAck : AckBase, TBase
  {
    /// <summary>
    /// Holds the enum's default until a setter runs; Write checks __isset rather than this value,
    /// so a zero result is still sent once it has been assigned.
    /// </summary>
    private RoadShopResult _Result;
    private List<RoadShopChangeBase> _RoadShopChangeList;
    private List<AvatarMoneyChangeBase> _MoneyChangeList;
    private List<BarnChangeBase> _BarnChangeList;
    private List<SiloChangeBase> _SiloChangeList;
    /// <summary>
    /// One flag per property; as a struct it starts all false, and in this class the setters only
    /// ever raise a flag, never clear it.
    /// </summary>
    private Isset __isset;

    public RoadShopResult Result
    {
      get
      {
        return this._Result;
      }
      set
      {
        // The flag goes up for any assigned value, null or default included; for the list
        // properties Write still drops a null or empty list despite the flag.
        this.__isset.Result = true;
        this._Result = value;
      }
    }

    public List<RoadShopChangeBase> RoadShopChangeList
    {
      get
      {
        return this._RoadShopChangeList;
      }
      set
      {
        this.__isset.RoadShopChangeList = true;
        this._RoadShopChangeList = value;
      }
    }

    public List<AvatarMoneyChangeBase> MoneyChangeList
    {
      get
      {
        return this._MoneyChangeList;
      }
      set
      {
        this.__isset.MoneyChangeList = true;
        this._MoneyChangeList = value;
      }
    }

    public List<BarnChangeBase> BarnChangeList
    {
      get
      {
        return this._BarnChangeList;
      }
      set
      {
        this.__isset.BarnChangeList = true;
        this._BarnChangeList = value;
      }
    }

    public List<SiloChangeBase> SiloChangeList
    {
      get
      {
        return this._SiloChangeList;
      }
      set
      {
        this.__isset.SiloChangeList = true;
        this._SiloChangeList = value;
      }
    }

    /// <summary>
    /// Fills this instance from the stream; fields absent from the stream keep whatever values and
    /// flags the instance already had, so reusing one object can carry old data into the new
    /// message.
    /// </summary>
    public void Read(TProtocol ip)
    {
      // The depth counter tracks struct nesting, which grows as list elements are read by their
      // own Read; the finally block restores it even when a read throws.
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          // A Stop type ends the field loop; until then fields may arrive in any order, since each
          // one is dispatched by its ID.
          TField field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
            break;
          switch (field.ID)
          {
            case 1:
              // A known ID with an unexpected wire type is skipped rather than misread, e.g. field
              // 1 sent as a string is discarded and Result keeps its prior value.
              if (field.Type == TType.I32)
              {
                // The enum cast does no range check, so any 32-bit code is accepted, including one
                // the enum does not define.
                this.Result = (RoadShopResult) ip.ReadI32();
                break;
              }
              TProtocolUtil.Skip(ip, field.Type);
              break;
            case 2:
              if (field.Type == TType.List)
              {
                // A new list replaces any earlier one, so if field 2 appears twice in the stream,
                // only the contents of the later occurrence survive.
                this.RoadShopChangeList = new List<RoadShopChangeBase>();
                TList tlist = ip.ReadListBegin();
                // The count comes from the list header; each element is created fresh and filled
                // by its own Read, then added in stream order.
                for (int index = 0; index < tlist.Count; ++index)
                {
                  RoadShopChangeBase roadShopChangeBase = new RoadShopChangeBase();
                  roadShopChangeBase.Read(ip);
                  this.RoadShopChangeList.Add(roadShopChangeBase);
                }
                ip.ReadListEnd();
                break;
              }
              TProtocolUtil.Skip(ip, field.Type);
              break;
            case 3:
              if (field.Type == TType.List)
              {
                this.MoneyChangeList = new List<AvatarMoneyChangeBase>();
                TList tlist = ip.ReadListBegin();
                for (int index = 0; index < tlist.Count; ++index)
                {
                  AvatarMoneyChangeBase moneyChangeBase = new AvatarMoneyChangeBase();
                  moneyChangeBase.Read(ip);
                  this.MoneyChangeList.Add(moneyChangeBase);
                }
                ip.ReadListEnd();
                break;
              }
              TProtocolUtil.Skip(ip, field.Type);
              break;
            case 4:
              if (field.Type == TType.List)
              {
                this.BarnChangeList = new List<BarnChangeBase>();
                TList tlist = ip.ReadListBegin();
                for (int index = 0; index < tlist.Count; ++index)
                {
                  BarnChangeBase barnChangeBase = new BarnChangeBase();
                  barnChangeBase.Read(ip);
                  this.BarnChangeList.Add(barnChangeBase);
                }
                ip.ReadListEnd();
                break;
              }
              TProtocolUtil.Skip(ip, field.Type);
              break;
            case 5:
              if (field.Type == TType.List)
              {
                this.SiloChangeList = new List<SiloChangeBase>();
                TList tlist = ip.ReadListBegin();
                for (int index = 0; index < tlist.Count; ++index)
                {
                  SiloChangeBase siloChangeBase = new SiloChangeBase();
                  siloChangeBase.Read(ip);
                  this.SiloChangeList.Add(siloChangeBase);
                }
                ip.ReadListEnd();
                break;
              }
              TProtocolUtil.Skip(ip, field.Type);
              break;
            // Unknown field IDs are skipped whole, so the fields after them still parse.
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
    /// Writes the flagged fields in ascending ID order, then the stop marker that Read relies on to
    /// end its loop.
    /// </summary>
    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("RoadShopItemRemoveAck");
        op.WriteStructBegin(struc);
        if (this.__isset.Result)
        {
          TField field = new TField();
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = (short) 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int) this.Result);
          op.WriteFieldEnd();
        }
        // A list is sent only when it is flagged, non-null and has at least one entry; an empty
        // list is therefore omitted, and a reader of this message sees the property as null rather
        // than as an empty list.
        if (this.__isset.RoadShopChangeList && this.RoadShopChangeList != null && this.RoadShopChangeList.Count != 0)
        {
          TField field = new TField();
          field.Name = "RoadShopChangeList";
          field.Type = TType.List;
          field.ID = (short) 2;
          op.WriteFieldBegin(field);
          // The header declares Struct elements and their count up front, so exactly that many
          // element writes must follow; changing the list during the foreach would make it throw
          // InvalidOperationException.
          op.WriteListBegin(new TList(TType.Struct, this.RoadShopChangeList.Count));
          foreach (RoadShopChangeBase roadShopChange in this.RoadShopChangeList)
            roadShopChange.Write(op);
          op.WriteListEnd();
          op.WriteFieldEnd();
        }
        if (this.__isset.MoneyChangeList && this.MoneyChangeList != null && this.MoneyChangeList.Count != 0)
        {
          TField field = new TField();
          field.Name = "MoneyChangeList";
          field.Type = TType.List;
          field.ID = (short) 3;
          op.WriteFieldBegin(field);
          op.WriteListBegin(new TList(TType.Struct, this.MoneyChangeList.Count));
          foreach (AvatarMoneyChangeBase moneyChange in this.MoneyChangeList)
            moneyChange.Write(op);
          op.WriteListEnd();
          op.WriteFieldEnd();
        }
        if (this.__isset.BarnChangeList && this.BarnChangeList != null && this.BarnChangeList.Count != 0)
        {
          TField field = new TField();
          field.Name = "BarnChangeList";
          field.Type = TType.List;
          field.ID = (short) 4;
          op.WriteFieldBegin(field);
          op.WriteListBegin(new TList(TType.Struct, this.BarnChangeList.Count));
          foreach (BarnChangeBase barnChange in this.BarnChangeList)
            barnChange.Write(op);
          op.WriteListEnd();
          op.WriteFieldEnd();
        }
        if (this.__isset.SiloChangeList && this.SiloChangeList != null && this.SiloChangeList.Count != 0)
        {
          TField field = new TField();
          field.Name = "SiloChangeList";
          field.Type = TType.List;
          field.ID = (short) 5;
          op.WriteFieldBegin(field);
          op.WriteListBegin(new TList(TType.Struct, this.SiloChangeList.Count));
          foreach (SiloChangeBase siloChange in this.SiloChangeList)
            siloChange.Write(op);
          op.WriteListEnd();
          op.WriteFieldEnd();
        }
        // Without this marker a reader's field loop has no end point.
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
      public bool Result;
      public bool RoadShopChangeList;
      public bool MoneyChangeList;
      public bool BarnChangeList;
      public bool SiloChangeList;
    }
  }
}
