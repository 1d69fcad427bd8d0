/*
 * Carries the outcome of an advert abandon request: a result code plus a list of advert changes,
 * each element a nested struct. Setters mark a field present, and Write emits a field only when it
 * is marked and, for the list, non-null. The list is rebuilt element by element through
 * AdvertChangeBase.Read and written back, in the same order, through AdvertChangeBase.Write.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AdvertAbandonAck : AckBase, TBase
  {
    private AdvertResult _Result;
    private List<AdvertChangeBase> _AdvertChangeList;

    public AdvertResult Result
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

    public List<AdvertChangeBase> AdvertChangeList
    {
      get
      {
        return _AdvertChangeList;
      }
      set
      {
        __isset.AdvertChangeList = true;
        this._AdvertChangeList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool AdvertChangeList;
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
                // The integer is cast straight to AdvertResult; C# enum casts do not check the
                // value, so a code with no named member is kept as a bare number.
                Result = (AdvertResult)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              // A field 2 of any other wire type is skipped whole, leaving AdvertChangeList and
              // its flag as they were.
              if (field.Type == TType.List)
              {
                {
                  // A fresh list replaces any earlier one, and assigning it through the property
                  // marks the field present even when the header count is 0.
                  AdvertChangeList = new List<AdvertChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // The element count comes from the list header; each element reads its own
                  // nested struct from the stream in turn.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    AdvertChangeBase _elem1 = new AdvertChangeBase();
                    _elem1.Read(ip);
                    AdvertChangeList.Add(_elem1);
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
        TStruct struc = new TStruct("AdvertAbandonAck");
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
        // Both checks are needed: assigning null through the setter still raises the flag, and a
        // null list would throw on Count.
        if (AdvertChangeList != null && __isset.AdvertChangeList)
        {
          field.Name = "AdvertChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header states Struct elements and the count before any element is written, so
            // the count must match the elements that follow.
            op.WriteListBegin(new TList(TType.Struct, AdvertChangeList.Count));
            foreach (AdvertChangeBase _iter2 in AdvertChangeList)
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
