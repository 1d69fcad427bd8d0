/*
 * Carries a list of SpecialtyMakerChangeBase entries as a single Thrift list field and serialises
 * it. Read builds a new list from the element count in the list header and reads each entry
 * through its own Read. Write sends the count followed by each entry's Write, in list order.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class SpecialtyMakerChangeNoti : NotiBase, TBase
  {
    private List<SpecialtyMakerChangeBase> _SpecialtyMakerChangeList;

    public List<SpecialtyMakerChangeBase> SpecialtyMakerChangeList
    {
      get
      {
        return _SpecialtyMakerChangeList;
      }
      set
      {
        __isset.SpecialtyMakerChangeList = true;
        this._SpecialtyMakerChangeList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool SpecialtyMakerChangeList;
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
                  // A new list replaces any earlier one each time field 1 arrives, so entries
                  // never accumulate across repeated fields.
                  SpecialtyMakerChangeList = new List<SpecialtyMakerChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // The loop runs exactly the header's Count times. A count of 0 yields an empty,
                  // non-null list that is still marked present.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    SpecialtyMakerChangeBase _elem1 = new SpecialtyMakerChangeBase();
                    _elem1.Read(ip);
                    SpecialtyMakerChangeList.Add(_elem1);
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
        TStruct struc = new TStruct("SpecialtyMakerChangeNoti");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A null list is left out even if flagged, while an empty list is written as a header with
        // count 0.
        if (SpecialtyMakerChangeList != null && __isset.SpecialtyMakerChangeList)
        {
          field.Name = "SpecialtyMakerChangeList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // The header declares Struct elements and takes Count before iterating. The list must
            // not change while it is written, or the header and the elements sent would disagree.
            op.WriteListBegin(new TList(TType.Struct, SpecialtyMakerChangeList.Count));
            foreach (SpecialtyMakerChangeBase _iter2 in SpecialtyMakerChangeList)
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
