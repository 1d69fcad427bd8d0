/*
 * Carries a Result code and a list of OutfitChangeBase entries across a Thrift protocol. Setters
 * flag each value as assigned, and Write emits the flagged ones in ID order. Read rebuilds both
 * values from the stream, creating each list element and handing the element to its own Read.
 * Write likewise hands each element to its own Write, so the layout of a list entry is decided by
 * OutfitChangeBase.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class OutfitRemoveAck : AckBase, TBase
  {
    private Result _Result;
    private List<OutfitChangeBase> _OutfitChangeList;

    public Result Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        this._Result = value;
      }
    }

    public List<OutfitChangeBase> OutfitChangeList
    {
      get
      {
        return _OutfitChangeList;
      }
      set
      {
        // Assigning null still raises the flag. The null check in Write keeps a null list off the
        // wire.
        __isset.OutfitChangeList = true;
        this._OutfitChangeList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool OutfitChangeList;
    }

    public void Read(TProtocol ip)
    {
      // Nested element reads increase the depth further, and this decrement in finally undoes only
      // this level.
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
                // Any integer is accepted into Result without a range check.
                Result = (Result)ip.ReadI32();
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
                  // A fresh list replaces any earlier one, so a repeated field 2 keeps only its
                  // last contents.
                  OutfitChangeList = new List<OutfitChangeBase>();
                  TList _list3 = ip.ReadListBegin();
                  // The element count comes from the list header. For a header of 3, three
                  // elements are created, and each one consumes its own bytes from ip.
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    OutfitChangeBase _elem3 = new OutfitChangeBase();
                    _elem3.Read(ip);
                    OutfitChangeList.Add(_elem3);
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
              // IDs other than 1 and 2 are skipped.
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
        TStruct struc = new TStruct("OutfitRemoveAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // A list that is flagged but null is left out instead of failing on Count.
        if (OutfitChangeList != null && __isset.OutfitChangeList)
        {
          field.Name = "OutfitChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header declares Struct elements and the current Count, and the reader trusts
            // that count. The number of elements written after it must match.
            op.WriteListBegin(new TList(TType.Struct, OutfitChangeList.Count));
            foreach (OutfitChangeBase _iter6 in OutfitChangeList)
            {
              _iter6.Write(op);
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
