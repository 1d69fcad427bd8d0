/*
 * Carries a list of Partition structs under field ID 1 through a Thrift protocol. Assigning the
 * list flags it. Write emits it as a Struct-typed list only when flagged and non-null, and each
 * Partition writes itself. Read builds a fresh list, creates one Partition per counted entry, and
 * lets each entry read its own bytes.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class PartitionChangeReplace : TBase
  {
    private List<Partition> _PartitionList;

    public List<Partition> PartitionList
    {
      get
      {
        return _PartitionList;
      }
      set
      {
        // The flag is set even for a null list, but Write still skips null.
        __isset.PartitionList = true;
        this._PartitionList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool PartitionList;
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
                  // The existing list is replaced, not appended to, so a repeated field 1 keeps
                  // only its final contents.
                  PartitionList = new List<Partition>();
                  TList _list1 = ip.ReadListBegin();
                  // The header's count drives the loop. For a count of 2, two Partition objects
                  // are created and read in order.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    Partition _elem1 = new Partition();
                    _elem1.Read(ip);
                    PartitionList.Add(_elem1);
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
        TStruct struc = new TStruct("PartitionChangeReplace");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Both checks are needed: the flag says the list was assigned, and the null check avoids
        // failing on Count.
        if (PartitionList != null && __isset.PartitionList)
        {
          field.Name = "PartitionList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // Count is captured once for the header, and the element loop must then write exactly
            // that many entries.
            op.WriteListBegin(new TList(TType.Struct, PartitionList.Count));
            foreach (Partition _iter2 in PartitionList)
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
