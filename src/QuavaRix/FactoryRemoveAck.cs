/*
 * Carries the reply to a remove request over a Thrift protocol: a FactoryResult code and a list of
 * FactoryChangeBase entries. Setters flag each field in __isset. Write emits the result when
 * flagged and the list only when it is both flagged and non-null, and Read rebuilds both through
 * the setters until it reaches the Stop marker.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FactoryRemoveAck : AckBase, TBase
  {
    private FactoryResult _Result;
    private List<FactoryChangeBase> _FactoryChangeList;

    public FactoryResult Result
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

    public List<FactoryChangeBase> FactoryChangeList
    {
      get
      {
        return _FactoryChangeList;
      }
      set
      {
        __isset.FactoryChangeList = true;
        this._FactoryChangeList = value;
      }
    }

    /// <summary>
    /// The flags are never reset here, so an assigned value, even the enum's zero value, is always
    /// included by Write.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool FactoryChangeList;
    }

    public void Read(TProtocol ip)
    {
      // The finally block lowers the depth again on every path out of Read.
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
                // Any 32-bit integer is accepted and cast, including values that are not named
                // FactoryResult members.
                Result = (FactoryResult)ip.ReadI32();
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
                  // A fresh list on every field-2 decode means a repeated field keeps only the
                  // last list.
                  FactoryChangeList = new List<FactoryChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // Reads exactly the count announced by ReadListBegin, each element decoding
                  // itself as a struct. A count of zero leaves an empty list that is still flagged
                  // as set.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    FactoryChangeBase _elem1 = new FactoryChangeBase();
                    _elem1.Read(ip);
                    FactoryChangeList.Add(_elem1);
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
        TStruct struc = new TStruct("FactoryRemoveAck");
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
        // A null list is skipped even when flagged, so the field is absent on the wire rather than
        // sent as an empty list.
        if (FactoryChangeList != null && __isset.FactoryChangeList)
        {
          field.Name = "FactoryChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FactoryChangeList.Count));
            foreach (FactoryChangeBase _iter2 in FactoryChangeList)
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
