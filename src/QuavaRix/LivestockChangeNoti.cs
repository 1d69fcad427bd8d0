/*
 * Carries a list of LivestockChangeBase entries as Thrift field 1. The setter records presence,
 * and Write sends the list when it is flagged and non-null. Read rebuilds the list one element at
 * a time through each entry's own Read.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class LivestockChangeNoti : NotiBase, TBase
  {
    private List<LivestockChangeBase> _LivestockChangeList;

    public List<LivestockChangeBase> LivestockChangeList
    {
      get
      {
        return _LivestockChangeList;
      }
      set
      {
        __isset.LivestockChangeList = true;
        this._LivestockChangeList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool LivestockChangeList;
    }

    /// <summary>
    /// Reading repeats until the Stop marker, so extra or mistyped fields are skipped and do not
    /// end the struct early.
    /// </summary>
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
                  // The list is replaced, not appended to. With a header count of 3, three new
                  // entries are constructed and read in sequence before ReadListEnd.
                  LivestockChangeList = new List<LivestockChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    LivestockChangeBase _elem1 = new LivestockChangeBase();
                    _elem1.Read(ip);
                    LivestockChangeList.Add(_elem1);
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
        TStruct struc = new TStruct("LivestockChangeNoti");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A flagged empty list is sent as field 1 with count 0, which Read turns back into an
        // empty, non-null list.
        if (LivestockChangeList != null && __isset.LivestockChangeList)
        {
          field.Name = "LivestockChangeList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // The header records Struct as the element type and the list's current Count, which is
            // the number of entries the loop then writes.
            op.WriteListBegin(new TList(TType.Struct, LivestockChangeList.Count));
            foreach (LivestockChangeBase _iter2 in LivestockChangeList)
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
