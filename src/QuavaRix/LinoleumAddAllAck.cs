/*
 * Carries a LinoleumResult code and a list of LinoleumChangeBase entries, encoded as a Thrift
 * struct with fields 1 and 2. The result enum travels as a 32-bit integer. The list is read
 * element by element, and each entry parses itself from the same protocol stream. Write emits the
 * result when it is flagged and the list only when it is flagged and non-null, writing entries in
 * list order.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class LinoleumAddAllAck : AckBase, TBase
  {
    private LinoleumResult _Result;
    private List<LinoleumChangeBase> _LinoleumChangeList;

    public LinoleumResult Result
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

    public List<LinoleumChangeBase> LinoleumChangeList
    {
      get
      {
        return _LinoleumChangeList;
      }
      set
      {
        __isset.LinoleumChangeList = true;
        this._LinoleumChangeList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool LinoleumChangeList;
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
                // The cast accepts any integer, so a code that is not a named LinoleumResult
                // member is kept as its raw number.
                Result = (LinoleumResult)ip.ReadI32();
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
                  // A new list replaces any earlier one, so a repeated field 2 keeps only the last
                  // list; a count of zero leaves an empty list that is still flagged as present.
                  LinoleumChangeList = new List<LinoleumChangeBase>();
                  // The header count drives the loop, and each element's Read consumes exactly one
                  // struct, which leaves the stream at the next element.
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    LinoleumChangeBase _elem1 = new LinoleumChangeBase();
                    _elem1.Read(ip);
                    LinoleumChangeList.Add(_elem1);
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
        TStruct struc = new TStruct("LinoleumAddAllAck");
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
        // Assigning null through the setter flags the field yet writes nothing; both checks are
        // needed to avoid dereferencing a null list.
        if (LinoleumChangeList != null && __isset.LinoleumChangeList)
        {
          field.Name = "LinoleumChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The element type is declared as Struct and the count is taken before iterating, so
            // the list must not change while it is being written.
            op.WriteListBegin(new TList(TType.Struct, LinoleumChangeList.Count));
            foreach (LinoleumChangeBase _iter2 in LinoleumChangeList)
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
