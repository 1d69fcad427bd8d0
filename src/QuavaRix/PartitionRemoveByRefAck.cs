/*
 * Carries a PartitionResult code and a list of PartitionChangeBase entries under IDs 1 and 2
 * across a Thrift protocol. Setters flag values as assigned, and Write sends only flagged values,
 * leaving out a null list even when it is flagged. Read decodes fields until the stop marker. It
 * casts field 1 to PartitionResult and builds a new list for field 2, passing each element to its
 * own Read. On output, each element is passed to its own Write.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class PartitionRemoveByRefAck : AckBase, TBase
  {
    private PartitionResult _Result;
    private List<PartitionChangeBase> _PartitionChangeList;

    public PartitionResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        // Assigning any PartitionResult value, including the enum's 0 value, marks it for writing.
        this._Result = value;
      }
    }

    public List<PartitionChangeBase> PartitionChangeList
    {
      get
      {
        return _PartitionChangeList;
      }
      set
      {
        __isset.PartitionChangeList = true;
        this._PartitionChangeList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool PartitionChangeList;
    }

    public void Read(TProtocol ip)
    {
      // Nested list elements push the depth further, and this level is restored in finally even on
      // failure.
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
              if (field.Type == TType.I32)
              {
                // The integer is cast without a range check, so undefined codes come through as
                // raw numbers.
                Result = (PartitionResult)ip.ReadI32();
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
                  // A fresh list is created each time, so a second field 2 in the same stream
                  // discards the first.
                  PartitionChangeList = new List<PartitionChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // An element is created for each counted entry. A header count of 0 gives an
                  // empty list that is still flagged as set.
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
                // A field 2 that is not a list is skipped, and any list already held is left
                // unchanged.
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
        TStruct struc = new TStruct("PartitionRemoveByRefAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Result is written first, under ID 1, only when it has been flagged.
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // A flagged but null list is omitted rather than written with a count.
        if (PartitionChangeList != null && __isset.PartitionChangeList)
        {
          field.Name = "PartitionChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header announces Struct elements and the count, and exactly that many element
            // writes follow.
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
