/*
 * Acknowledgement for removing a decoration item, carrying a RoadShopResult code (field 1) and
 * three change lists: decoration-item changes (field 2), HouseChangeBase entries (field 3) and
 * FurnitureChangeBase entries (field 4). Read walks the fields until Stop, casts the code from its
 * i32 and rebuilds each list by reading as many elements as its header declares; fields with
 * unknown IDs or the wrong wire type are skipped. Write emits the code when flagged and each list
 * when it is flagged and non-null, always in ID order, so any subset of the four fields can be
 * sent.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class DecoItemRemoveAck : AckBase, TBase
  {
    private RoadShopResult _Result;
    private List<DecoItemChangeBase> _DecoItemChangeList;
    private List<HouseChangeBase> _HouseChangeList;
    private List<FurnitureChangeBase> _FurnitureChangeList;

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

    public List<DecoItemChangeBase> DecoItemChangeList
    {
      get
      {
        return _DecoItemChangeList;
      }
      set
      {
        __isset.DecoItemChangeList = true;
        this._DecoItemChangeList = value;
      }
    }

    public List<HouseChangeBase> HouseChangeList
    {
      get
      {
        return _HouseChangeList;
      }
      set
      {
        __isset.HouseChangeList = true;
        this._HouseChangeList = value;
      }
    }

    public List<FurnitureChangeBase> FurnitureChangeList
    {
      get
      {
        return _FurnitureChangeList;
      }
      set
      {
        __isset.FurnitureChangeList = true;
        this._FurnitureChangeList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool DecoItemChangeList;
      public bool HouseChangeList;
      public bool FurnitureChangeList;
    }

    public void Read(TProtocol ip)
    {
      // Each nested element Read raises and restores the counter in turn, so the depth seen inside
      // an element is one more than here, and the finally block restores this level even if a list
      // element fails.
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
                // The code is cast without validation, so values outside RoadShopResult are kept
                // as they are.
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
                  // Each list field creates a fresh list, so a repeated field ID discards entries
                  // read earlier for that field.
                  DecoItemChangeList = new List<DecoItemChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    DecoItemChangeBase _elem1 = new DecoItemChangeBase();
                    _elem1.Read(ip);
                    DecoItemChangeList.Add(_elem1);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                // A field 2 that is not a list is skipped whole, so DecoItemChangeList stays null
                // on a fresh instance.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.List)
              {
                {
                  // House changes follow the same pattern as field 2 with their own element type;
                  // each element is decoded by HouseChangeBase's Read and appended in wire order.
                  HouseChangeList = new List<HouseChangeBase>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    HouseChangeBase _elem2 = new HouseChangeBase();
                    _elem2.Read(ip);
                    HouseChangeList.Add(_elem2);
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
                  // Furniture changes work the same way; if field 4 arrives with a non-list type
                  // it is skipped, and FurnitureChangeList keeps whatever it held, which is null
                  // on a fresh instance.
                  FurnitureChangeList = new List<FurnitureChangeBase>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    FurnitureChangeBase _elem3 = new FurnitureChangeBase();
                    _elem3.Read(ip);
                    FurnitureChangeList.Add(_elem3);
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
        TStruct struc = new TStruct("DecoItemRemoveAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Fields are written in ID order 1 to 4, whatever order the properties were assigned in.
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // Each list check needs both a raised flag and a non-null reference; for example,
        // HouseChangeList assigned an empty list writes field 3 with count 0, while leaving it
        // unassigned omits field 3.
        if (DecoItemChangeList != null && __isset.DecoItemChangeList)
        {
          field.Name = "DecoItemChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, DecoItemChangeList.Count));
            foreach (DecoItemChangeBase _iter4 in DecoItemChangeList)
            {
              _iter4.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (HouseChangeList != null && __isset.HouseChangeList)
        {
          field.Name = "HouseChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            // The header count is taken from the list before the loop, and Read relies on it to
            // know how many HouseChangeBase structs follow.
            op.WriteListBegin(new TList(TType.Struct, HouseChangeList.Count));
            foreach (HouseChangeBase _iter5 in HouseChangeList)
            {
              _iter5.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (FurnitureChangeList != null && __isset.FurnitureChangeList)
        {
          field.Name = "FurnitureChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            // The same count-then-elements layout applies to furniture changes, so the header
            // count must match the number of Write calls below.
            op.WriteListBegin(new TList(TType.Struct, FurnitureChangeList.Count));
            foreach (FurnitureChangeBase _iter6 in FurnitureChangeList)
            {
              _iter6.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The Stop marker ends the field sequence so that Read's loop on the receiving side
        // terminates.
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
