/*
 * Carries a list of Linoleum structs as Thrift field 1 and moves it to and from a protocol. The
 * setter records presence in __isset. Write sends the list only when that flag is set and the list
 * is non-null. Read rebuilds the list one element at a time, and each Linoleum decodes itself from
 * the same protocol.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class LinoleumChangeReplace : TBase
  {
    private List<Linoleum> _LinoleumList;

    public List<Linoleum> LinoleumList
    {
      get
      {
        return _LinoleumList;
      }
      set
      {
        // Any assignment, even of null, marks the field present, and nothing here clears the flag
        // again.
        __isset.LinoleumList = true;
        this._LinoleumList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool LinoleumList;
    }

    /// <summary>
    /// Reads fields until the Stop marker. A field 1 of List type fills LinoleumList. Any other ID,
    /// or a field 1 of another type, is skipped so the stream stays aligned for the next field.
    /// </summary>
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
                  // A fresh list replaces any earlier one, so if field 1 appears twice only the
                  // last copy survives.
                  LinoleumList = new List<Linoleum>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    Linoleum _elem1 = new Linoleum();
                    _elem1.Read(ip);
                    LinoleumList.Add(_elem1);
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
        TStruct struc = new TStruct("LinoleumChangeReplace");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // An empty list still goes out as field 1 with count 0, while a null list is left out even
        // when flagged.
        if (LinoleumList != null && __isset.LinoleumList)
        {
          field.Name = "LinoleumList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, LinoleumList.Count));
            foreach (Linoleum _iter2 in LinoleumList)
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
