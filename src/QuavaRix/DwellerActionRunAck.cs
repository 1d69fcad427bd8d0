/*
 * Models the reply to a dweller action run: a DwellerActionResult enum as field 1 and a list of
 * DwellerActionChangeBase entries as field 2. Presence follows the setters' flags, and the list is
 * written only when flagged and non-null, so a reply can carry a result with no change list. Read
 * walks fields until Stop, dispatching by ID and wire type. It builds the list element by element,
 * and each element reads itself from the same protocol.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class DwellerActionRunAck : AckBase, TBase
  {
    private DwellerActionResult _Result;
    private List<DwellerActionChangeBase> _DwellerActionChangeList;

    public DwellerActionResult Result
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

    public List<DwellerActionChangeBase> DwellerActionChangeList
    {
      get
      {
        return _DwellerActionChangeList;
      }
      set
      {
        __isset.DwellerActionChangeList = true;
        this._DwellerActionChangeList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool DwellerActionChangeList;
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
          // The loop ends only on a Stop field; IDs other than 1 and 2 are skipped whole, so a
          // struct from a sender with extra fields still decodes the known ones.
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
                Result = (DwellerActionResult)ip.ReadI32();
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
                  // Each arrival of field 2 allocates a new list, so duplicates replace rather
                  // than merge; for example, a header count of 3 constructs and reads three
                  // elements in order.
                  DwellerActionChangeList = new List<DwellerActionChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    DwellerActionChangeBase _elem1 = new DwellerActionChangeBase();
                    _elem1.Read(ip);
                    DwellerActionChangeList.Add(_elem1);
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
        TStruct struc = new TStruct("DwellerActionRunAck");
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
        if (DwellerActionChangeList != null && __isset.DwellerActionChangeList)
        {
          field.Name = "DwellerActionChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header states element type Struct and the current Count, and the loop then
            // writes exactly that many elements; modifying the list during the foreach throws, so
            // it must stay unchanged while this runs.
            op.WriteListBegin(new TList(TType.Struct, DwellerActionChangeList.Count));
            foreach (DwellerActionChangeBase _iter2 in DwellerActionChangeList)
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
