/*
 * Answers a need-help request on a boat box with a BoatResult in field 1 and a list of boat change
 * records in field 2. Setters flag fields in Isset. Read decodes by ID through the setters, and
 * Write emits the result when flagged and the list when it is flagged and non-null.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class BoatBoxNeedHelpAck : AckBase, TBase
  {
    private BoatResult _Result;
    private List<BoatChangeBase> _BoatChangeList;

    public BoatResult Result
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

    public List<BoatChangeBase> BoatChangeList
    {
      get
      {
        return _BoatChangeList;
      }
      set
      {
        __isset.BoatChangeList = true;
        this._BoatChangeList = value;
      }
    }

    /// <summary>
    /// Flags only turn on; reusing an instance for a second Read keeps a flag from the first even
    /// if the field is absent the second time.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool BoatChangeList;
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
              // A field 1 of a type other than I32 is skipped, and Result keeps its earlier value.
              if (field.Type == TType.I32)
              {
                Result = (BoatResult)ip.ReadI32();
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
                  // Replaced on each read; a header with count 3 yields exactly three
                  // BoatChangeBase entries, each read from its own nested struct in stream order.
                  BoatChangeList = new List<BoatChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    BoatChangeBase _elem1 = new BoatChangeBase();
                    _elem1.Read(ip);
                    BoatChangeList.Add(_elem1);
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
        TStruct struc = new TStruct("BoatBoxNeedHelpAck");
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
        // Setting BoatChangeList to null flags it but sends nothing; an empty list sends a
        // zero-count header, so the receiver sees the field as set.
        if (BoatChangeList != null && __isset.BoatChangeList)
        {
          field.Name = "BoatChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, BoatChangeList.Count));
            foreach (BoatChangeBase _iter2 in BoatChangeList)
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
        // In finally so the depth count returns to its prior value even after a failed write.
        op.DecrementRecursionDepth();
      }
    }
  }
}
