/*
 * Carries a list of DwellerMission records across a Thrift protocol as optional field 1. Read
 * walks the incoming fields until the stop marker and rebuilds the list one element at a time.
 * Write emits the list only when it was assigned and is non-null, so a fresh instance serializes
 * as an empty struct. The __isset flag links the two: any assignment through the property,
 * including the one Read makes, marks the field for output.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class DwellerMissionChangeAdd : TBase
  {
    private List<DwellerMission> _DwellerMissionList;

    public List<DwellerMission> DwellerMissionList
    {
      get
      {
        return _DwellerMissionList;
      }
      set
      {
        // The flag is raised even when value is null. Write also tests for null, so assigning null
        // still produces no field.
        __isset.DwellerMissionList = true;
        this._DwellerMissionList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool DwellerMissionList;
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
                  // A fresh list replaces any earlier one, so if field 1 appears twice only the
                  // last copy survives. A count of zero leaves an empty, non-null list.
                  DwellerMissionList = new List<DwellerMission>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    DwellerMission _elem1 = new DwellerMission();
                    _elem1.Read(ip);
                    DwellerMissionList.Add(_elem1);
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
        TStruct struc = new TStruct("DwellerMissionChangeAdd");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (DwellerMissionList != null && __isset.DwellerMissionList)
        {
          field.Name = "DwellerMissionList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // The header states the element type and count up front, and a reader uses that count,
            // not a terminator, to know how many structs follow.
            op.WriteListBegin(new TList(TType.Struct, DwellerMissionList.Count));
            foreach (DwellerMission _iter2 in DwellerMissionList)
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
