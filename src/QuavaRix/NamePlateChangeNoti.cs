/*
 * A notification carrying, as field 1, a list of name-plate changes, each element a
 * NamePlateChangeBase read or written in list order.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class NamePlateChangeNoti : NotiBase, TBase
  {
    /// <summary>
    /// Null until assigned or read; an empty list differs from null, since an assigned empty list
    /// is still written as a list with a count of 0.
    /// </summary>
    private List<NamePlateChangeBase> _NamePlateChangeList;

    public List<NamePlateChangeBase> NamePlateChangeList
    {
      get
      {
        return _NamePlateChangeList;
      }
      set
      {
        __isset.NamePlateChangeList = true;
        this._NamePlateChangeList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool NamePlateChangeList;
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
                  // A new list replaces any earlier one, so elements are never appended to a list
                  // kept from a prior Read.
                  NamePlateChangeList = new List<NamePlateChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // The loop runs exactly the count given in the list header, and each element
                  // reads its own struct from the stream; with a count of 3, three
                  // NamePlateChangeBase objects are added in order.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    NamePlateChangeBase _elem1 = new NamePlateChangeBase();
                    _elem1.Read(ip);
                    NamePlateChangeList.Add(_elem1);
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
        TStruct struc = new TStruct("NamePlateChangeNoti");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (NamePlateChangeList != null && __isset.NamePlateChangeList)
        {
          field.Name = "NamePlateChangeList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // The header gives the element type and Count before any element is written, and a
            // reader relies on that count to know how many follow, so the list must keep its size
            // until the loop ends.
            op.WriteListBegin(new TList(TType.Struct, NamePlateChangeList.Count));
            foreach (NamePlateChangeBase _iter2 in NamePlateChangeList)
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
