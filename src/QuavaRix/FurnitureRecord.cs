/*
 * Holds a list of 32-bit furniture references as a Thrift list field with ID 1. Read builds a new
 * list and appends each integer in wire order. Write sends a list header of type I32 with the
 * current count, followed by each value.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FurnitureRecord : TBase
  {
    private List<int> _FurnitureList;

    public List<int> FurnitureList
    {
      get
      {
        return _FurnitureList;
      }
      set
      {
        __isset.FurnitureList = true;
        this._FurnitureList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool FurnitureList;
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
                  // Any earlier list is replaced rather than appended to, so decoding into a
                  // reused instance drops its old entries.
                  FurnitureList = new List<int>();
                  TList _list1 = ip.ReadListBegin();
                  // Reads exactly the header count; a header of 0 leaves an empty, flagged list.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    int _elem1 = ip.ReadI32();
                    FurnitureList.Add(_elem1);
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
              // Unknown IDs, and a field 1 that is not a list, are skipped without error.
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
        TStruct struc = new TStruct("FurnitureRecord");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Needs both a non-null list and its flag. An empty set list still writes a header with
        // count 0, so the reader gets an empty list rather than null.
        if (FurnitureList != null && __isset.FurnitureList)
        {
          field.Name = "FurnitureList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.I32, FurnitureList.Count));
            foreach (int _iter2 in FurnitureList)
            {
              op.WriteI32(_iter2);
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
