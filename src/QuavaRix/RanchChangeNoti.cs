/*
 * Carries a list of ranch change entries as a Thrift struct with one list field at ID 1. Read and
 * Write walk the list element by element and delegate each entry to RanchChangeBase's own Read and
 * Write.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class RanchChangeNoti : NotiBase, TBase
  {
    private List<RanchChangeBase> _RanchChangeList;

    public List<RanchChangeBase> RanchChangeList
    {
      get
      {
        return _RanchChangeList;
      }
      set
      {
        __isset.RanchChangeList = true;
        this._RanchChangeList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool RanchChangeList;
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
                  // A fresh list is created each time field 1 arrives, so a repeated field
                  // replaces the earlier list instead of appending to it; a header count of 0
                  // yields an empty list, not null.
                  RanchChangeList = new List<RanchChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // The loop runs exactly the count given in the list header, reading each element
                  // as a nested struct.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    RanchChangeBase _elem1 = new RanchChangeBase();
                    _elem1.Read(ip);
                    RanchChangeList.Add(_elem1);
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
        TStruct struc = new TStruct("RanchChangeNoti");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A null list is left out entirely, while an empty list is written as a header with count
        // 0. The reader then leaves its property untouched in the first case and gets an empty
        // list in the second.
        if (RanchChangeList != null && __isset.RanchChangeList)
        {
          field.Name = "RanchChangeList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, RanchChangeList.Count));
            foreach (RanchChangeBase _iter2 in RanchChangeList)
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
