/*
 * Carries a list of tree changes across a Thrift protocol. Read fills TreeChangeList from the
 * stream, and Write sends it back out, with each list element reading and writing itself through
 * TreeChangeBase. The private Isset flag records whether the property was assigned. Write checks
 * that flag, so only assigned, non-null data goes on the wire.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class TreeChangeNoti : NotiBase, TBase
  {
    private List<TreeChangeBase> _TreeChangeList;

    public List<TreeChangeBase> TreeChangeList
    {
      get
      {
        return _TreeChangeList;
      }
      set
      {
        // Any assignment marks the list as present, including null. Write still leaves out a null
        // list, but it writes an empty list with a count of zero.
        __isset.TreeChangeList = true;
        this._TreeChangeList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool TreeChangeList;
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
                  // A fresh list replaces any earlier one, so if field 1 arrives twice, only the
                  // last copy survives. Assigning through the property also raises the presence
                  // flag.
                  TreeChangeList = new List<TreeChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    TreeChangeBase _elem1 = new TreeChangeBase();
                    _elem1.Read(ip);
                    TreeChangeList.Add(_elem1);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                // A field 1 with an unexpected wire type is skipped instead of failing, and
                // TreeChangeList keeps whatever it held before.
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
        // This runs even when an element's Read throws, so the protocol's depth count stays
        // balanced.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("TreeChangeNoti");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (TreeChangeList != null && __isset.TreeChangeList)
        {
          field.Name = "TreeChangeList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, TreeChangeList.Count));
            foreach (TreeChangeBase _iter2 in TreeChangeList)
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
