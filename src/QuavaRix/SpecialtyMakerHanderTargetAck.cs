/*
 * Returns a SpecialtyResult code and an optional list of specialty maker changes, serialized as a
 * Thrift struct. The property setters are the only place presence flags get raised. Write consults
 * those flags, plus a null check for the list, to choose which fields to emit before the Stop
 * marker. Read consumes fields until Stop and rebuilds the list element by element through each
 * element's own Read. Because it assigns via the setters, a decoded instance writes back the same
 * set of fields.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class SpecialtyMakerHanderTargetAck : AckBase, TBase
  {
    private SpecialtyResult _Result;
    private List<SpecialtyMakerChangeBase> _SpecialtyMakerChangeList;

    public SpecialtyResult Result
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

    public List<SpecialtyMakerChangeBase> SpecialtyMakerChangeList
    {
      get
      {
        return _SpecialtyMakerChangeList;
      }
      set
      {
        __isset.SpecialtyMakerChangeList = true;
        this._SpecialtyMakerChangeList = value;
      }
    }

    /// <summary>
    /// Flags are never cleared here, so reassigning a property keeps it present.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool SpecialtyMakerChangeList;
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
          // Only IDs 1 and 2 with their expected types are decoded. Everything else is skipped so
          // the stream stays aligned, including a field 2 sent as something other than a list.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                Result = (SpecialtyResult)ip.ReadI32();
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
                  // A repeated field 2 starts a new list, dropping what the earlier occurrence
                  // read.
                  SpecialtyMakerChangeList = new List<SpecialtyMakerChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    SpecialtyMakerChangeBase _elem1 = new SpecialtyMakerChangeBase();
                    _elem1.Read(ip);
                    SpecialtyMakerChangeList.Add(_elem1);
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
        TStruct struc = new TStruct("SpecialtyMakerHanderTargetAck");
        op.WriteStructBegin(struc);
        // The same TField is reused for every field; only its name, type and ID change between
        // writes.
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
        // Both conditions are needed: the flag says the property was assigned, and the null test
        // guards against it having been assigned null.
        if (SpecialtyMakerChangeList != null && __isset.SpecialtyMakerChangeList)
        {
          field.Name = "SpecialtyMakerChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, SpecialtyMakerChangeList.Count));
            foreach (SpecialtyMakerChangeBase _iter2 in SpecialtyMakerChangeList)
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
