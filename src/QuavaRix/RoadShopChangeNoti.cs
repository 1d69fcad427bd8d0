/*
 * Carries a list of RoadShopChangeBase entries as field 1 of a Thrift struct. Read rebuilds the
 * list by letting each element read itself from the same protocol, and Write does the reverse, so
 * both sides must agree on the field ID and the element type. A private flag struct records
 * whether the list was ever assigned. Write emits the field only when that flag is set and the
 * list is non-null.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class RoadShopChangeNoti : NotiBase, TBase
  {
    private List<RoadShopChangeBase> _RoadShopChangeList;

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

    /// <summary>
    /// Tracks which properties were assigned through their setters. A new instance has every flag
    /// false, so Write sends only the stop marker until a setter runs.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool RoadShopChangeList;
    }

    public void Read(TProtocol ip)
    {
      // The depth is raised before reading and lowered in finally, so nested element reads count
      // against the protocol's recursion limit and an exception mid-read does not leave the
      // counter raised.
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
              // A field with ID 1 but a different wire type is skipped rather than read, which
              // leaves the list and its flag as they were.
              if (field.Type == TType.List)
              {
                {
                  // Assigning through the property sets the flag, so even an incoming list with
                  // count 0 is written back out as an empty list.
                  RoadShopChangeList = new List<RoadShopChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    RoadShopChangeBase _elem1 = new RoadShopChangeBase();
                    _elem1.Read(ip);
                    RoadShopChangeList.Add(_elem1);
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
        TStruct struc = new TStruct("RoadShopChangeNoti");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A list that was assigned and later set to null is omitted, but an empty list still
        // writes a list header with count 0.
        if (RoadShopChangeList != null && __isset.RoadShopChangeList)
        {
          field.Name = "RoadShopChangeList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, RoadShopChangeList.Count));
            foreach (RoadShopChangeBase _iter2 in RoadShopChangeList)
            {
              _iter2.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Read loops until it sees this marker, so it is written even when the list field was left
        // out.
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
