/*
 * Carries one optional list of SiteChangeBase structs as Thrift field 1. Read rebuilds the list
 * element by element, with each SiteChangeBase decoding its own nested data. Write emits the list
 * header and then each element's Write, but only when the list was assigned and is not null.
 * Everything else on the wire is skipped.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class SiteChangeNoti : NotiBase, TBase
  {
    private List<SiteChangeBase> _SiteChangeList;

    public List<SiteChangeBase> SiteChangeList
    {
      get
      {
        return _SiteChangeList;
      }
      set
      {
        __isset.SiteChangeList = true;
        this._SiteChangeList = value;
      }
    }

    /// <summary>
    /// A single flag, set by the setter and never cleared here.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool SiteChangeList;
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
                  // Reading replaces the list entirely. The element count comes from the list
                  // header, so a header of 0 gives an empty but flagged list, while a header of 4
                  // reads four SiteChangeBase structs.
                  SiteChangeList = new List<SiteChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    SiteChangeBase _elem1 = new SiteChangeBase();
                    _elem1.Read(ip);
                    SiteChangeList.Add(_elem1);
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
        TStruct struc = new TStruct("SiteChangeNoti");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A null list assigned through the setter has its flag set, so the null test prevents a
        // Count call on null.
        if (SiteChangeList != null && __isset.SiteChangeList)
        {
          field.Name = "SiteChangeList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // The declared count is taken before the loop, so it matches the elements written only
            // if the list is left unchanged meanwhile.
            op.WriteListBegin(new TList(TType.Struct, SiteChangeList.Count));
            foreach (SiteChangeBase _iter2 in SiteChangeList)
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
