/*
 * Stores a list of 32-bit integers as Thrift field 1, written and read one element at a time
 * rather than as nested structs. The setter raises a flag that Write checks together with a null
 * test. Read replaces the list with a new one filled from the stream.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class ClothRecord : TBase
  {
    private List<int> _ClothList;

    public List<int> ClothList
    {
      get
      {
        return _ClothList;
      }
      set
      {
        __isset.ClothList = true;
        this._ClothList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      /// <summary>
      /// The flag is raised by any assignment, null included, and never cleared here.
      /// </summary>
      public bool ClothList;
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
                  ClothList = new List<int>();
                  TList _list1 = ip.ReadListBegin();
                  // The header count fixes how many integers are read. Example: count 4 reads four
                  // I32 values, and count 0 leaves an empty, flagged list.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    int _elem1 = ip.ReadI32();
                    ClothList.Add(_elem1);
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
              // Unknown IDs are skipped by type.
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
        TStruct struc = new TStruct("ClothRecord");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // The null test matters because assigning null raises the flag, and a null list is then
        // omitted.
        if (ClothList != null && __isset.ClothList)
        {
          field.Name = "ClothList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // The header declares I32 elements, matching the ReadI32 calls in Read.
            op.WriteListBegin(new TList(TType.I32, ClothList.Count));
            foreach (int _iter2 in ClothList)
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
