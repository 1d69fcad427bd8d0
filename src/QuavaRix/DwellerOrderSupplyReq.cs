/*
 * Converts a request made of an integer DwellerGroupRef and an integer ItemList to and from a
 * Thrift protocol stream. Each property setter raises the matching flag in the private Isset
 * struct, and Write emits only flagged fields. Read assigns through the same setters, so a decoded
 * instance writes back exactly the fields it received. Field IDs 1 and 2 are the contract between
 * Read and Write and must change together.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class DwellerOrderSupplyReq : ReqBase, TBase
  {
    private int _DwellerGroupRef;
    private List<int> _ItemList;

    public int DwellerGroupRef
    {
      get
      {
        return _DwellerGroupRef;
      }
      set
      {
        __isset.DwellerGroupRef = true;
        this._DwellerGroupRef = value;
      }
    }

    public List<int> ItemList
    {
      get
      {
        return _ItemList;
      }
      set
      {
        __isset.ItemList = true;
        this._ItemList = value;
      }
    }

    /// <summary>
    /// Starts all false, so a new instance writes no fields until a setter runs; no code here
    /// clears a flag once it is raised.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool DwellerGroupRef;
      public bool ItemList;
    }

    public void Read(TProtocol ip)
    {
      // Paired with the decrement in finally, so the protocol's depth counter is restored even
      // when a read throws partway.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        // Fields are taken in whatever order they arrive until the Stop marker; a field missing
        // from the input leaves that property and its flag as they were.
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
              if (field.Type == TType.I32)
              {
                DwellerGroupRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List)
              {
                {
                  // A new list replaces any earlier one before elements are read, so if an element
                  // read throws, ItemList holds only the elements read so far.
                  ItemList = new List<int>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    int _elem1 = ip.ReadI32();
                    ItemList.Add(_elem1);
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
        TStruct struc = new TStruct("DwellerOrderSupplyReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.DwellerGroupRef)
        {
          field.Name = "DwellerGroupRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(DwellerGroupRef);
          op.WriteFieldEnd();
        }
        // Setting ItemList to null still raises its flag, so the null test is what keeps the field
        // out; an empty list goes out as a list of count 0.
        if (ItemList != null && __isset.ItemList)
        {
          field.Name = "ItemList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.I32, ItemList.Count));
            foreach (int _iter2 in ItemList)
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
