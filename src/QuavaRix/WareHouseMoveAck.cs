/*
 * Carries a warehouse result code and a list of WareHouseChangeBase entries through a Thrift
 * protocol as fields 1 (I32) and 2 (a list of structs). It has the same shape as
 * WallPaperAddAllAck, with different element and enum types. Setters flag fields in __isset. Read
 * rebuilds the list and lets each element read itself. Write sends the result when it is flagged,
 * and sends the list only when it is flagged and non-null.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class WareHouseMoveAck : AckBase, TBase
  {
    private WareHouseResult _Result;
    private List<WareHouseChangeBase> _WareHouseChangeList;

    public WareHouseResult Result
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
    /// Assigning null to the list still flags it, so Write checks for null separately.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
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
                // Any int is kept as a WareHouseResult, even one with no named member.
                Result = (WareHouseResult)ip.ReadI32();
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
                  // A fresh list replaces any earlier one, and the setter raises the flag.
                  WareHouseChangeList = new List<WareHouseChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // Elements are read in header order, and a count of 0 leaves an empty but
                  // flagged list.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    WareHouseChangeBase _elem1 = new WareHouseChangeBase();
                    _elem1.Read(ip);
                    WareHouseChangeList.Add(_elem1);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                // A non-list field 2 is skipped, keeping whatever list was there before.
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
        // Runs even when an element's Read throws, so the depth count stays balanced.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("WareHouseMoveAck");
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
        if (WareHouseChangeList != null && __isset.WareHouseChangeList)
        {
          field.Name = "WareHouseChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header declares struct elements and the count taken now, so the list must not
            // change during the loop.
            op.WriteListBegin(new TList(TType.Struct, WareHouseChangeList.Count));
            foreach (WareHouseChangeBase _iter2 in WareHouseChangeList)
            {
              _iter2.Write(op);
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
