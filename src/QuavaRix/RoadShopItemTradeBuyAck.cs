/*
 * Carries the result of a trade purchase plus five lists of change records as Thrift fields 1 to
 * 6: bingo, road shop, main quest, silo and barn. Read builds each list fresh and lets every
 * element deserialize itself from the same protocol, so element reads nest inside this struct's
 * read and share its recursion depth. Write walks each assigned, non-null list and writes a
 * struct-typed list header with the element count, then calls each element's own Write. Field IDs
 * and element types must match the peer's definition, since a mismatched wire type makes Read skip
 * that whole field.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class RoadShopItemTradeBuyAck : AckBase, TBase
  {
    private RoadShopResult _Result;
    /// <summary>
    /// The setters store the caller's list reference, not a copy, so later changes the caller makes
    /// to that list appear in what Write sends.
    /// </summary>
    private List<BingoChangeBase> _BingoChangeList;
    private List<RoadShopChangeBase> _RoadShopChangeList;
    private List<MainQuestChangeBase> _MainQuestChangeList;
    private List<SiloChangeBase> _SiloChangeList;
    private List<BarnChangeBase> _BarnChangeList;

    public RoadShopResult Result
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

    public List<RoadShopChangeBase> RoadShopChangeList
    {
      get
      {
        return _RoadShopChangeList;
      }
      set
      {
        __isset.RoadShopChangeList = true;
        this._RoadShopChangeList = value;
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
    /// Each flag is set by its property's setter and never cleared. Write checks them to decide
    /// which fields exist on the wire.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool BingoChangeList;
      public bool RoadShopChangeList;
      public bool MainQuestChangeList;
      public bool SiloChangeList;
      public bool BarnChangeList;
    }

    public void Read(TProtocol ip)
    {
      // The depth taken here also covers every element Read called below, because those calls run
      // inside this try.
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
          // Every list case has the same shape. A field whose ID matches but whose wire type is
          // not List is skipped, which leaves any earlier list and its flag in place.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                // The integer is cast to RoadShopResult unchecked, so unnamed values are kept as
                // they are.
                Result = (RoadShopResult)ip.ReadI32();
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
                  // A new list replaces any earlier one, so if the same ID appears twice in the
                  // input, only the last occurrence's elements remain.
                  BingoChangeList = new List<BingoChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // The loop runs exactly the header's count and reads one element struct per
                  // pass. With a count of 0, the list is assigned but stays empty.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    BingoChangeBase _elem1 = new BingoChangeBase();
                    _elem1.Read(ip);
                    BingoChangeList.Add(_elem1);
                  }
                  // ReadListEnd must follow the last element so that the protocol leaves the list
                  // before ReadFieldEnd.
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
                  // This case builds the road shop list the same way as field 2, including
                  // replacing any earlier list on a repeated ID.
                  RoadShopChangeList = new List<RoadShopChangeBase>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    RoadShopChangeBase _elem2 = new RoadShopChangeBase();
                    _elem2.Read(ip);
                    RoadShopChangeList.Add(_elem2);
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
              if (field.Type == TType.List)
              {
                {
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
            case 5:
              if (field.Type == TType.List)
              {
                {
                  SiloChangeList = new List<SiloChangeBase>();
                  TList _list4 = ip.ReadListBegin();
                  for (int _i4 = 0; _i4 < _list4.Count; ++_i4)
                  {
                    SiloChangeBase _elem4 = new SiloChangeBase();
                    _elem4.Read(ip);
                    SiloChangeList.Add(_elem4);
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
        TStruct struc = new TStruct("RoadShopItemTradeBuyAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Result has no null state, so the flag alone governs it. An unassigned Result is omitted
        // rather than sent as zero.
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // An empty but assigned list still writes a header with count 0, which Read turns back
        // into an empty list. An unassigned or null list is omitted and reads back as null.
        if (BingoChangeList != null && __isset.BingoChangeList)
        {
          field.Name = "BingoChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header declares Struct elements and the current count, and the foreach must then
            // write exactly that many. The list must not change on another thread while Write
            // runs, or the declared count and the elements written could differ.
            op.WriteListBegin(new TList(TType.Struct, BingoChangeList.Count));
            foreach (BingoChangeBase _iter6 in BingoChangeList)
            {
              _iter6.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (RoadShopChangeList != null && __isset.RoadShopChangeList)
        {
          field.Name = "RoadShopChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, RoadShopChangeList.Count));
            foreach (RoadShopChangeBase _iter7 in RoadShopChangeList)
            {
              _iter7.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (MainQuestChangeList != null && __isset.MainQuestChangeList)
        {
          field.Name = "MainQuestChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MainQuestChangeList.Count));
            foreach (MainQuestChangeBase _iter8 in MainQuestChangeList)
            {
              _iter8.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (SiloChangeList != null && __isset.SiloChangeList)
        {
          field.Name = "SiloChangeList";
          field.Type = TType.List;
          field.ID = 5;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, SiloChangeList.Count));
            foreach (SiloChangeBase _iter9 in SiloChangeList)
            {
              _iter9.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (BarnChangeList != null && __isset.BarnChangeList)
        {
          field.Name = "BarnChangeList";
          field.Type = TType.List;
          field.ID = 6;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
            foreach (BarnChangeBase _iter10 in BarnChangeList)
            {
              _iter10.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The stop marker closes the struct for Read's loop, whichever of the six fields were
        // written.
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
