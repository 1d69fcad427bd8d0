/*
 * Serializes a notification carrying a list of TownChangeBase entries as Thrift field 1. Read
 * rebuilds the list element by element, and TownChangeBase.Read in turn reads each nested
 * TownChangeName. Write mirrors this by writing a list header followed by each entry's own Write.
 * Depth is incremented at every level, so nested structs count against the protocol's depth limit.
 */
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;
using System;
using System.Collections.Generic;

namespace QuavaRix
{
  public class TownChangeNoti : NotiBase, TBase
  {
    private List<TownChangeBase> _TownChangeList;
    private Isset __isset;
    private struct Isset
    {
      public bool TownChangeList;
    }

    public List<TownChangeBase> TownChangeList
    {
      get
      {
        return _TownChangeList;
      }
      set
      {
        __isset.TownChangeList = true;
        this._TownChangeList = value;
      }
    }

    public void Read (TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          TField field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.List) {
                {
                  // A fresh list replaces any earlier one, so if field 1 appears twice only the
                  // later list survives.
                  TownChangeList = new List<TownChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // The loop count comes from the list header. For a header of (Struct, 2),
                  // exactly two entries are read, and each one consumes its own struct up to its
                  // Stop marker.
                  for( int _i2 = 0; _i2 < _list1.Count; ++_i2)
                  {
                    TownChangeBase _elem3;
                    _elem3 = new TownChangeBase();
                    _elem3.Read(ip);
                    TownChangeList.Add(_elem3);
                  }
                  ip.ReadListEnd();
                }
              } else { 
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
        TStruct struc = new TStruct("TownChangeNoti");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (this.__isset.TownChangeList) {
          // A null or empty list is omitted entirely. A reader then sees the field as unset, and
          // TownChangeList stays null rather than empty.
          if (TownChangeList != null && TownChangeList.Count > 0) {
            field.Name = "TownChangeList";
            field.Type = TType.List;
            field.ID = 1;
            op.WriteFieldBegin(field);
            {
              // The element count in the header must match the entries written next, because a
              // reader loops exactly that many times.
              op.WriteListBegin(new TList(TType.Struct, TownChangeList.Count));
              foreach (TownChangeBase _iter4 in TownChangeList)
              {
                _iter4.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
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
