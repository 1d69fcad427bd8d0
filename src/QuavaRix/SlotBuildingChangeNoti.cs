/*
 * Notification carrying a list of SlotBuildingChangeBase entries, serialized as a Thrift list of
 * structs in field 1. Reading the list header gives the element count, then each element parses
 * its own nested struct in sequence.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class SlotBuildingChangeNoti : NotiBase, TBase
  {
    private List<SlotBuildingChangeBase> _SlotBuildingChangeList;

    public List<SlotBuildingChangeBase> SlotBuildingChangeList
    {
      get
      {
        return _SlotBuildingChangeList;
      }
      set
      {
        __isset.SlotBuildingChangeList = true;
        this._SlotBuildingChangeList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool SlotBuildingChangeList;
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
                  // A list field always replaces the previous list rather than appending to it. A
                  // header count of 0 yields an empty, non-null list with its flag set.
                  SlotBuildingChangeList = new List<SlotBuildingChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    SlotBuildingChangeBase _elem1 = new SlotBuildingChangeBase();
                    // Each element reads its whole struct from the shared stream before the next
                    // begins, so the elements must be consumed strictly in order.
                    _elem1.Read(ip);
                    SlotBuildingChangeList.Add(_elem1);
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
        TStruct struc = new TStruct("SlotBuildingChangeNoti");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // An empty list is still written, as a header with count 0. Only a null or never-assigned
        // list is left out.
        if (SlotBuildingChangeList != null && __isset.SlotBuildingChangeList)
        {
          field.Name = "SlotBuildingChangeList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // The header names Struct as the element type and uses the count taken before
            // iterating. The list must not change during the loop, or foreach throws
            // InvalidOperationException.
            op.WriteListBegin(new TList(TType.Struct, SlotBuildingChangeList.Count));
            foreach (SlotBuildingChangeBase _iter2 in SlotBuildingChangeList)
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
