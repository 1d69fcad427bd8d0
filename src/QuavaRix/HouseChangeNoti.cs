/*
 * A notification carrying a list of HouseChangeBase entries, encoded as Thrift field 1. Read
 * builds a new list and fills it by reading as many nested structs as the list header announces.
 * Write emits a header with element type Struct and the current count, then calls each element's
 * own Write, but only when the list is flagged and not null.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class HouseChangeNoti : NotiBase, TBase
  {
    private List<HouseChangeBase> _HouseChangeList;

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

    private Isset __isset;
    private struct Isset
    {
      public bool HouseChangeList;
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
              if (field.Type == TType.List)
              {
                {
                  // A new list replaces any earlier one rather than extending it, so a repeated
                  // field 1 keeps only the last list read.
                  HouseChangeList = new List<HouseChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // The loop runs exactly the header's count of times; a count of 0 yields an
                  // empty list that is still flagged as present.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    HouseChangeBase _elem1 = new HouseChangeBase();
                    _elem1.Read(ip);
                    HouseChangeList.Add(_elem1);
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
        TStruct struc = new TStruct("HouseChangeNoti");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (HouseChangeList != null && __isset.HouseChangeList)
        {
          field.Name = "HouseChangeList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // The header count must match the number of elements written after it; an empty list
            // still writes a header with a count of 0.
            op.WriteListBegin(new TList(TType.Struct, HouseChangeList.Count));
            foreach (HouseChangeBase _iter2 in HouseChangeList)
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
