/*
 * Holds a result code and a list of NamePlateChangeBase entries and moves them through a Thrift
 * protocol. Each setter raises a flag, and Read assigns through the setters as fields arrive.
 * Write emits only flagged fields, and the list must also be non-null. Elements are serialized by
 * each NamePlateChangeBase's own Read and Write, nested inside this struct's recursion-depth
 * count.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class NamePlateTextChangeAck : AckBase, TBase
  {
    private QuavaRix.Result _Result;
    private List<NamePlateChangeBase> _NamePlateChangeList;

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

    public List<NamePlateChangeBase> NamePlateChangeList
    {
      get
      {
        return _NamePlateChangeList;
      }
      set
      {
        __isset.NamePlateChangeList = true;
        this._NamePlateChangeList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool NamePlateChangeList;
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
                // Any i32 is cast to Result, including numbers that name no member of the enum.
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
                  // A new list replaces any earlier one, so if field 2 appears twice only the last
                  // list survives. A count of zero leaves an empty list rather than null, and
                  // Write then sends it back as an empty list.
                  NamePlateChangeList = new List<NamePlateChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    NamePlateChangeBase _elem1 = new NamePlateChangeBase();
                    _elem1.Read(ip);
                    NamePlateChangeList.Add(_elem1);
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
        TStruct struc = new TStruct("NamePlateTextChangeAck");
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
        // A list that was assigned and later set to null keeps its flag but is skipped here, so
        // the field is absent on the wire.
        if (NamePlateChangeList != null && __isset.NamePlateChangeList)
        {
          field.Name = "NamePlateChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header records the element type as Struct and the count up front, so the list
            // must not change size during the loop below.
            op.WriteListBegin(new TList(TType.Struct, NamePlateChangeList.Count));
            foreach (NamePlateChangeBase _iter2 in NamePlateChangeList)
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
