/*
 * Carries the reply to a farm removal as a FarmResult code and the farm change records it caused,
 * serialised with Thrift. Isset flags set by the property setters decide which fields Write emits.
 * Read assigns through those setters, so a decoded reply re-encodes with the same fields. The
 * change list is rebuilt element by element from the count in its header.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FarmRemoveAck : AckBase, TBase
  {
    private FarmResult _Result;
    private List<FarmChangeBase> _FarmChangeList;

    public FarmResult Result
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

    public List<FarmChangeBase> FarmChangeList
    {
      get
      {
        return _FarmChangeList;
      }
      set
      {
        __isset.FarmChangeList = true;
        this._FarmChangeList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool FarmChangeList;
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
                // No range check is made on the cast, so unknown result codes pass through
                // untouched.
                Result = (FarmResult)ip.ReadI32();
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
                  // Each occurrence of field 2 starts a new list, discarding any entries read
                  // earlier; a zero count leaves an empty but flagged list.
                  FarmChangeList = new List<FarmChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    // Each element is a new instance that consumes exactly its own struct from the
                    // stream, which keeps the next element aligned.
                    FarmChangeBase _elem1 = new FarmChangeBase();
                    _elem1.Read(ip);
                    FarmChangeList.Add(_elem1);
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
        TStruct struc = new TStruct("FarmRemoveAck");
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
        // Write requires both the flag and a non-null list. An empty list still goes out with a
        // count of 0.
        if (FarmChangeList != null && __isset.FarmChangeList)
        {
          field.Name = "FarmChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FarmChangeList.Count));
            foreach (FarmChangeBase _iter2 in FarmChangeList)
            {
              _iter2.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Ending with the stop marker lets the reader leave its field loop.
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
