/*
 * Carries a list of PartitionChangeBase entries under field ID 1 across a Thrift protocol. The
 * setter flags the list as assigned. Write sends it as a Struct-typed list only when it is flagged
 * and non-null. Read creates a new list and fills it element by element, with each
 * PartitionChangeBase reading its own bytes.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class PartitionChangeNoti : NotiBase, TBase
  {
    private List<PartitionChangeBase> _PartitionChangeList;

    public List<PartitionChangeBase> PartitionChangeList
    {
      get
      {
        return _PartitionChangeList;
      }
      set
      {
        // A null assignment still sets this flag, and Write's null check is what keeps such a list
        // off the wire.
        __isset.PartitionChangeList = true;
        this._PartitionChangeList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool PartitionChangeList;
    }

    public void Read(TProtocol ip)
    {
      // Element reads nest inside this one, and the finally block undoes only this level's
      // increment.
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
                  // A new list replaces whatever was held before, so a repeated field 1 keeps only
                  // the last list read.
                  PartitionChangeList = new List<PartitionChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // The loop runs exactly the number of times given by the list header. A count of
                  // 0 yields an empty but flagged list.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    PartitionChangeBase _elem1 = new PartitionChangeBase();
                    _elem1.Read(ip);
                    PartitionChangeList.Add(_elem1);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                // A field 1 that is not a list is skipped, and PartitionChangeList stays as it
                // was.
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
        TStruct struc = new TStruct("PartitionChangeNoti");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // An unflagged or null list is omitted, and the struct then holds only the stop marker.
        if (PartitionChangeList != null && __isset.PartitionChangeList)
        {
          field.Name = "PartitionChangeList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // The declared count is taken from the list as it stands now. The reader expects
            // exactly that many elements to follow.
            op.WriteListBegin(new TList(TType.Struct, PartitionChangeList.Count));
            foreach (PartitionChangeBase _iter2 in PartitionChangeList)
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
