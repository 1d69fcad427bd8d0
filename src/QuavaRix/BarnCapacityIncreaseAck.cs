/*
 * Returns the result of a barn capacity increase together with two lists of changes, one for the
 * barn and one for the warehouse, as Thrift fields 1 to 3. Read builds each list by reading the
 * list header, calling Read on a new element once per counted entry, then closing the list. Write
 * mirrors this with a header giving the element type and count. A list is emitted only when its
 * setter ran and it is not null, and an empty list is still written with a zero count.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class BarnCapacityIncreaseAck : AckBase, TBase
  {
    private BarnResult _Result;
    private List<BarnChangeBase> _BarnChangeList;
    private List<WareHouseChangeBase> _WareHouseChangeList;

    public BarnResult Result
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

    public List<WareHouseChangeBase> WareHouseChangeList
    {
      get
      {
        return _WareHouseChangeList;
      }
      set
      {
        __isset.WareHouseChangeList = true;
        this._WareHouseChangeList = value;
      }
    }

    /// <summary>
    /// The flags record whether each property was assigned. Write checks them before sending
    /// anything, and Read sets them only by way of the setters.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool BarnChangeList;
      public bool WareHouseChangeList;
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
                Result = (BarnResult)ip.ReadI32();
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
                  // A new list replaces whatever BarnChangeList held, so a reused object does not
                  // accumulate entries across reads.
                  BarnChangeList = new List<BarnChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // The loop runs exactly the count given in the list header. For a header of 3 it
                  // creates and reads three BarnChangeBase objects; for 0 it reads none but still
                  // leaves an empty list.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    BarnChangeBase _elem1 = new BarnChangeBase();
                    _elem1.Read(ip);
                    BarnChangeList.Add(_elem1);
                  }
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
                  WareHouseChangeList = new List<WareHouseChangeBase>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    WareHouseChangeBase _elem2 = new WareHouseChangeBase();
                    _elem2.Read(ip);
                    WareHouseChangeList.Add(_elem2);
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
        TStruct struc = new TStruct("BarnCapacityIncreaseAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        if (BarnChangeList != null && __isset.BarnChangeList)
        {
          field.Name = "BarnChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header carries Count taken before the loop. The foreach throws if the list is
            // changed while it runs, so the list must not be modified during Write.
            op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
            foreach (BarnChangeBase _iter3 in BarnChangeList)
            {
              _iter3.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The warehouse list is handled the same way as the barn list: it is skipped when unset or
        // null, and otherwise written as a struct-typed list with its current count.
        if (WareHouseChangeList != null && __isset.WareHouseChangeList)
        {
          field.Name = "WareHouseChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, WareHouseChangeList.Count));
            foreach (WareHouseChangeBase _iter4 in WareHouseChangeList)
            {
              _iter4.Write(op);
            }
            op.WriteListEnd();
          }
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
  }
}
