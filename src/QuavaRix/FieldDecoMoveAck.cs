/*
 * Carries a Result enum (field 1, sent as I32) and a list of FieldDecoChangeBase structs (field
 * 2). Read rebuilds the list from scratch: it reads the declared element count and lets each
 * element read itself from the same protocol. Write does the reverse, writing the count and then
 * handing each element's encoding to its own Write. The property setters track presence for both
 * fields in __isset.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FieldDecoMoveAck : AckBase, TBase
  {
    private QuavaRix.Result _Result;
    private List<FieldDecoChangeBase> _FieldDecoChangeList;

    public QuavaRix.Result Result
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

    public List<FieldDecoChangeBase> FieldDecoChangeList
    {
      get
      {
        return _FieldDecoChangeList;
      }
      set
      {
        __isset.FieldDecoChangeList = true;
        this._FieldDecoChangeList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool FieldDecoChangeList;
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
              if (field.Type == TType.I32)
              {
                // The cast accepts any 32-bit value without checking it against the enum's named
                // members, so unknown codes are kept as raw numbers.
                Result = (QuavaRix.Result)ip.ReadI32();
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
                  // A new list replaces any earlier one, so elements from a previous Read are
                  // dropped rather than merged.
                  FieldDecoChangeList = new List<FieldDecoChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // The loop runs exactly the count given in the list header; a count of 0 yields
                  // an empty list that is still marked present.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    FieldDecoChangeBase _elem1 = new FieldDecoChangeBase();
                    _elem1.Read(ip);
                    FieldDecoChangeList.Add(_elem1);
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
        TStruct struc = new TStruct("FieldDecoMoveAck");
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
        // Assigning null through the setter still sets the flag, so the null check keeps Write
        // from reaching Count on a null list; such a list is simply omitted.
        if (FieldDecoChangeList != null && __isset.FieldDecoChangeList)
        {
          field.Name = "FieldDecoChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // Elements are always declared as Struct, and the count is taken from the list at this
            // moment, so the list must not change while the loop writes.
            op.WriteListBegin(new TList(TType.Struct, FieldDecoChangeList.Count));
            foreach (FieldDecoChangeBase _iter2 in FieldDecoChangeList)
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
