/*
 * Carries the reply to a crop-watering request and serialises it with Thrift. It holds a
 * FarmResult code, a water bucket status struct and six lists of change records: bingo, farm, main
 * quest, money, barn and ticket. Setters mark Isset flags, Read rebuilds every list element by
 * element through those setters, and Write emits only flagged, non-null fields in ID order 1 to 8.
 * Each list goes out as a struct-typed header with its count, followed by each element's own
 * Write, and is read back using that same count.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FarmCropWaterAck : AckBase, TBase
  {
    private FarmResult _Result;
    private List<BingoChangeBase> _BingoChangeList;
    private List<FarmChangeBase> _FarmChangeList;
    private FarmWaterBucketInfo _FarmWaterBucketInfo;
    private List<MainQuestChangeBase> _MainQuestChangeList;
    private List<AvatarMoneyChangeBase> _MoneyChangeList;
    private List<BarnChangeBase> _BarnChangeList;
    private List<TicketChangeBase> _TicketChangeList;

    public FarmResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        this._Result = value;
      }
    }

    public List<BingoChangeBase> BingoChangeList
    {
      get
      {
        return _BingoChangeList;
      }
      set
      {
        __isset.BingoChangeList = true;
        this._BingoChangeList = value;
      }
    }

    public List<FarmChangeBase> FarmChangeList
    {
      get
      {
        return _FarmChangeList;
      }
      set
      {
        __isset.FarmChangeList = true;
        this._FarmChangeList = value;
      }
    }

    public FarmWaterBucketInfo FarmWaterBucketInfo
    {
      get
      {
        return _FarmWaterBucketInfo;
      }
      set
      {
        __isset.FarmWaterBucketInfo = true;
        this._FarmWaterBucketInfo = value;
      }
    }

    public List<MainQuestChangeBase> MainQuestChangeList
    {
      get
      {
        return _MainQuestChangeList;
      }
      set
      {
        __isset.MainQuestChangeList = true;
        this._MainQuestChangeList = value;
      }
    }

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
    /// Flags start false. Write sends only fields whose flag is set, and for the seven
    /// reference-typed fields it also requires a non-null value.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool BingoChangeList;
      public bool FarmChangeList;
      public bool FarmWaterBucketInfo;
      public bool MainQuestChangeList;
      public bool MoneyChangeList;
      public bool BarnChangeList;
      public bool TicketChangeList;
    }

    public void Read(TProtocol ip)
    {
      // The finally block restores the protocol's depth counter even if a nested element read
      // throws. Every element struct read below adds one more level while it runs.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          // A Stop marker ends the struct; until then fields are accepted in any order.
          if (field.Type == TType.Stop)
          {
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                // The enum cast does not check the value, so an int with no named FarmResult
                // member is kept as it is and written back unchanged.
                Result = (FarmResult)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List)
              {
                {
                  // A new list replaces any earlier one, so a repeated field 2 keeps only the last
                  // copy. A count of 0 leaves an empty list with its flag set, which Write then
                  // sends as an empty list rather than omitting it.
                  BingoChangeList = new List<BingoChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // The loop trusts the count from the list header. Each element is a new
                  // BingoChangeBase that reads its own struct from the stream, and elements are
                  // kept in wire order.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    BingoChangeBase _elem1 = new BingoChangeBase();
                    _elem1.Read(ip);
                    BingoChangeList.Add(_elem1);
                  }
                  // ReadListEnd closes the list before ReadFieldEnd closes the field, matching the
                  // order Write uses.
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.List)
              {
                {
                  // This follows the same pattern as field 2: replace the list, read count
                  // elements, then close the list.
                  FarmChangeList = new List<FarmChangeBase>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    FarmChangeBase _elem2 = new FarmChangeBase();
                    _elem2.Read(ip);
                    FarmChangeList.Add(_elem2);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.Struct)
              {
                // A new FarmWaterBucketInfo replaces any earlier one, and its own Read consumes
                // the count and the timestamp.
                FarmWaterBucketInfo = new FarmWaterBucketInfo();
                FarmWaterBucketInfo.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.List)
              {
                {
                  // A repeated field 5 discards the quest changes read before it.
                  MainQuestChangeList = new List<MainQuestChangeBase>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    MainQuestChangeBase _elem3 = new MainQuestChangeBase();
                    _elem3.Read(ip);
                    MainQuestChangeList.Add(_elem3);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.List)
              {
                {
                  // Money changes are read in wire order into a fresh list, so earlier entries
                  // never accumulate across repeats.
                  MoneyChangeList = new List<AvatarMoneyChangeBase>();
                  TList _list4 = ip.ReadListBegin();
                  for (int _i4 = 0; _i4 < _list4.Count; ++_i4)
                  {
                    AvatarMoneyChangeBase _elem4 = new AvatarMoneyChangeBase();
                    _elem4.Read(ip);
                    MoneyChangeList.Add(_elem4);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.List)
              {
                {
                  // Barn changes follow the same replace-then-fill steps.
                  BarnChangeList = new List<BarnChangeBase>();
                  TList _list5 = ip.ReadListBegin();
                  for (int _i5 = 0; _i5 < _list5.Count; ++_i5)
                  {
                    BarnChangeBase _elem5 = new BarnChangeBase();
                    _elem5.Read(ip);
                    BarnChangeList.Add(_elem5);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.List)
              {
                {
                  // Ticket changes, field 8, are the last known ID.
                  TicketChangeList = new List<TicketChangeBase>();
                  TList _list6 = ip.ReadListBegin();
                  for (int _i6 = 0; _i6 < _list6.Count; ++_i6)
                  {
                    TicketChangeBase _elem6 = new TicketChangeBase();
                    _elem6.Read(ip);
                    TicketChangeList.Add(_elem6);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // Unknown IDs, and list fields of the wrong type above, are skipped whole so parsing
              // stays aligned with the stream.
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
        TStruct struc = new TStruct("FarmCropWaterAck");
        op.WriteStructBegin(struc);
        // One TField is reused; each block sets Name, Type and ID before it is written.
        TField field = new TField();
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // Casting back to int mirrors the read side, so any stored value survives a round trip.
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // A flagged but null list is left out, and readers then leave their BingoChangeList null.
        if (BingoChangeList != null && __isset.BingoChangeList)
        {
          field.Name = "BingoChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header declares element type Struct and the current Count. Changing the list
            // during the foreach below throws InvalidOperationException, so it must stay fixed
            // while it is written.
            op.WriteListBegin(new TList(TType.Struct, BingoChangeList.Count));
            foreach (BingoChangeBase _iter7 in BingoChangeList)
            {
              _iter7.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (FarmChangeList != null && __isset.FarmChangeList)
        {
          field.Name = "FarmChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FarmChangeList.Count));
            foreach (FarmChangeBase _iter8 in FarmChangeList)
            {
              _iter8.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The bucket info is written as a nested struct through its own Write.
        if (FarmWaterBucketInfo != null && __isset.FarmWaterBucketInfo)
        {
          field.Name = "FarmWaterBucketInfo";
          field.Type = TType.Struct;
          field.ID = 4;
          op.WriteFieldBegin(field);
          FarmWaterBucketInfo.Write(op);
          op.WriteFieldEnd();
        }
        if (MainQuestChangeList != null && __isset.MainQuestChangeList)
        {
          field.Name = "MainQuestChangeList";
          field.Type = TType.List;
          field.ID = 5;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MainQuestChangeList.Count));
            foreach (MainQuestChangeBase _iter9 in MainQuestChangeList)
            {
              _iter9.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (MoneyChangeList != null && __isset.MoneyChangeList)
        {
          field.Name = "MoneyChangeList";
          field.Type = TType.List;
          field.ID = 6;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
            foreach (AvatarMoneyChangeBase _iter10 in MoneyChangeList)
            {
              _iter10.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (BarnChangeList != null && __isset.BarnChangeList)
        {
          field.Name = "BarnChangeList";
          field.Type = TType.List;
          field.ID = 7;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
            foreach (BarnChangeBase _iter11 in BarnChangeList)
            {
              _iter11.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (TicketChangeList != null && __isset.TicketChangeList)
        {
          field.Name = "TicketChangeList";
          field.Type = TType.List;
          field.ID = 8;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, TicketChangeList.Count));
            foreach (TicketChangeBase _iter12 in TicketChangeList)
            {
              _iter12.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The stop marker ends the reader's loop; fields that were not written stay null or
        // default on the other side.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        // The depth counter is decremented here even when an element Write throws.
        op.DecrementRecursionDepth();
      }
    }
  }
}
