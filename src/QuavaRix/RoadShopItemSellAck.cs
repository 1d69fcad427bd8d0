/*
 * Holds a reply message made of a result code, a point in time carried as DateTime ticks, and five
 * lists of change records, and moves it to and from a Thrift protocol. Every setter raises a flag
 * in the private Isset struct. Write consults those flags to decide which fields go out, and for
 * lists also requires them to be non-null and non-empty. Read dispatches incoming fields by ID and
 * assigns them through the setters, so the fields it finds end up flagged. Mistyped or unknown
 * fields are skipped.
 */
namespace QuavaRix
{
  using System;
  using System.Collections.Generic;
  using Thrift;
  using Thrift.Collections;
  using Thrift.Protocol;
  using Thrift.Transport;

  public class RoadShopItemSellAck : AckBase, TBase
  {
    private RoadShopResult _Result;
    private List<RoadShopChangeBase> _RoadShopChangeList;
    /// <summary>
    /// Goes on the wire only as its Ticks count; a new instance holds DateTime.MinValue (0 ticks),
    /// but nothing is written until the setter has run.
    /// </summary>
    private DateTime _CanAdvertAt;
    private List<BingoChangeBase> _BingoChangeList;
    private List<BarnChangeBase> _BarnChangeList;
    private List<SiloChangeBase> _SiloChangeList;
    private List<MainQuestChangeBase> _MainQuestChangeList;
    /// <summary>
    /// Seven flags, one per property, raised only by the setters; Write reads these rather than the
    /// values to decide what to emit.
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

    public DateTime CanAdvertAt
    {
      get
      {
        return this._CanAdvertAt;
      }
      set
      {
        this.__isset.CanAdvertAt = true;
        this._CanAdvertAt = value;
      }
    }

    public List<BingoChangeBase> BingoChangeList
    {
      get
      {
        return this._BingoChangeList;
      }
      set
      {
        this.__isset.BingoChangeList = true;
        this._BingoChangeList = value;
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

    public List<MainQuestChangeBase> MainQuestChangeList
    {
      get
      {
        return this._MainQuestChangeList;
      }
      set
      {
        this.__isset.MainQuestChangeList = true;
        this._MainQuestChangeList = value;
      }
    }

    /// <summary>
    /// Dispatches by field ID, so fields may arrive in any order; fields missing from the stream
    /// leave this instance's earlier values and flags untouched.
    /// </summary>
    public void Read(TProtocol ip)
    {
      // Paired with the decrement in finally so the depth count stays balanced even if an
      // element's Read throws partway through.
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          TField field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
            break;
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                // The enum cast accepts any 32-bit value, including codes the enum does not name.
                this.Result = (RoadShopResult) ip.ReadI32();
                break;
              }
              TProtocolUtil.Skip(ip, field.Type);
              break;
            case 2:
              if (field.Type == TType.List)
              {
                // Assigning a new list discards any earlier one, so a repeated field 2 keeps only
                // its last occurrence.
                this.RoadShopChangeList = new List<RoadShopChangeBase>();
                TList tlist1 = ip.ReadListBegin();
                for (int index = 0; index < tlist1.Count; ++index)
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
              // The time travels as an I64 tick count; a field 3 carrying any other type is
              // skipped and CanAdvertAt keeps its prior value.
              if (field.Type == TType.I64)
              {
                // Rebuilds the time from raw ticks, e.g. 864000000000 ticks (10,000,000 per second
                // × 86,400 seconds) reads back as one day after DateTime.MinValue. A tick count
                // below 0 or above DateTime.MaxValue.Ticks makes the constructor throw, which
                // stops Read with fields only partly filled.
                this.CanAdvertAt = new DateTime(ip.ReadI64());
                break;
              }
              TProtocolUtil.Skip(ip, field.Type);
              break;
            case 4:
              if (field.Type == TType.List)
              {
                this.BingoChangeList = new List<BingoChangeBase>();
                TList tlist2 = ip.ReadListBegin();
                for (int index = 0; index < tlist2.Count; ++index)
                {
                  BingoChangeBase bingoChangeBase = new BingoChangeBase();
                  bingoChangeBase.Read(ip);
                  this.BingoChangeList.Add(bingoChangeBase);
                }
                ip.ReadListEnd();
                break;
              }
              TProtocolUtil.Skip(ip, field.Type);
              break;
            case 5:
              if (field.Type == TType.List)
              {
                // Field IDs belong to this message alone: here barn changes are 5, silo 6 and main
                // quest 7, so Read and Write must use the same numbers.
                this.BarnChangeList = new List<BarnChangeBase>();
                TList tlist2 = ip.ReadListBegin();
                for (int index = 0; index < tlist2.Count; ++index)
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
            case 6:
              if (field.Type == TType.List)
              {
                this.SiloChangeList = new List<SiloChangeBase>();
                TList tlist2 = ip.ReadListBegin();
                for (int index = 0; index < tlist2.Count; ++index)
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
            case 7:
              if (field.Type == TType.List)
              {
                this.MainQuestChangeList = new List<MainQuestChangeBase>();
                TList tlist2 = ip.ReadListBegin();
                // Element count comes from the list header; each record is built new, filled by
                // its own Read and appended in stream order.
                for (int index = 0; index < tlist2.Count; ++index)
                {
                  MainQuestChangeBase questChangeBase = new MainQuestChangeBase();
                  questChangeBase.Read(ip);
                  this.MainQuestChangeList.Add(questChangeBase);
                }
                ip.ReadListEnd();
                break;
              }
              TProtocolUtil.Skip(ip, field.Type);
              break;
            // Unknown IDs are skipped whole so the remaining fields still parse.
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
    /// Emits flagged fields in ascending ID order and ends with the stop marker that ends Read's
    /// loop.
    /// </summary>
    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("RoadShopItemSellAck");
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
        // Lists go out only when flagged, non-null and non-empty; an empty list is therefore
        // omitted and arrives as a null property on the reading side.
        if (this.__isset.RoadShopChangeList && this.RoadShopChangeList != null && this.RoadShopChangeList.Count != 0)
        {
          TField field = new TField();
          field.Name = "RoadShopChangeList";
          field.Type = TType.List;
          field.ID = (short) 2;
          op.WriteFieldBegin(field);
          op.WriteListBegin(new TList(TType.Struct, this.RoadShopChangeList.Count));
          foreach (RoadShopChangeBase roadShopChange in this.RoadShopChangeList)
            roadShopChange.Write(op);
          op.WriteListEnd();
          op.WriteFieldEnd();
        }
        // No null or range check applies here: once set, even default(DateTime) is written, as 0
        // ticks.
        if (this.__isset.CanAdvertAt)
        {
          TField field = new TField();
          field.Name = "CanAdvertAt";
          field.Type = TType.I64;
          field.ID = (short) 3;
          op.WriteFieldBegin(field);
          // Only the tick count is written, so DateTime.Kind is dropped and the reader's value
          // comes back with Kind Unspecified, whatever zone the sender meant.
          op.WriteI64(this.CanAdvertAt.Ticks);
          op.WriteFieldEnd();
        }
        if (this.__isset.BingoChangeList && this.BingoChangeList != null && this.BingoChangeList.Count != 0)
        {
          TField field = new TField();
          field.Name = "BingoChangeList";
          field.Type = TType.List;
          field.ID = (short) 4;
          op.WriteFieldBegin(field);
          // The declared count must equal the number of element writes that follow; modifying the
          // list during this foreach throws InvalidOperationException.
          op.WriteListBegin(new TList(TType.Struct, this.BingoChangeList.Count));
          foreach (BingoChangeBase bingoChange in this.BingoChangeList)
            bingoChange.Write(op);
          op.WriteListEnd();
          op.WriteFieldEnd();
        }
        if (this.__isset.BarnChangeList && this.BarnChangeList != null && this.BarnChangeList.Count != 0)
        {
          TField field = new TField();
          field.Name = "BarnChangeList";
          field.Type = TType.List;
          field.ID = (short) 5;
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
          field.ID = (short) 6;
          op.WriteFieldBegin(field);
          op.WriteListBegin(new TList(TType.Struct, this.SiloChangeList.Count));
          foreach (SiloChangeBase siloChange in this.SiloChangeList)
            siloChange.Write(op);
          op.WriteListEnd();
          op.WriteFieldEnd();
        }
        if (this.__isset.MainQuestChangeList && this.MainQuestChangeList != null && this.MainQuestChangeList.Count != 0)
        {
          TField field = new TField();
          field.Name = "MainQuestChangeList";
          field.Type = TType.List;
          field.ID = (short) 7;
          op.WriteFieldBegin(field);
          op.WriteListBegin(new TList(TType.Struct, this.MainQuestChangeList.Count));
          foreach (MainQuestChangeBase mainQuestChange in this.MainQuestChangeList)
            mainQuestChange.Write(op);
          op.WriteListEnd();
          op.WriteFieldEnd();
        }
        // Marks the end of fields; readers loop until they see it.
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
      public bool CanAdvertAt;
      public bool BingoChangeList;
      public bool BarnChangeList;
      public bool SiloChangeList;
      public bool MainQuestChangeList;
    }
  }
}
