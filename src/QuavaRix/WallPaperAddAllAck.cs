/*
 * Carries a result code and a list of WallPaperChangeBase entries through a Thrift protocol as
 * fields 1 (I32) and 2 (a list of structs). Setters flag fields in __isset. Write sends the result
 * when it is flagged, and sends the list only when it is both flagged and non-null, writing each
 * element through that element's own Write. Read rebuilds the list from scratch and lets every
 * element read itself, so the nesting depth grows through those calls.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class WallPaperAddAllAck : AckBase, TBase
  {
    private WallPaperResult _Result;
    private List<WallPaperChangeBase> _WallPaperChangeList;

    public WallPaperResult Result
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

    public List<WallPaperChangeBase> WallPaperChangeList
    {
      get
      {
        return _WallPaperChangeList;
      }
      set
      {
        __isset.WallPaperChangeList = true;
        this._WallPaperChangeList = value;
      }
    }

    /// <summary>
    /// Assigning null to WallPaperChangeList still raises its flag, and Write's null check keeps
    /// that case off the wire.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool WallPaperChangeList;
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
                // Any int is kept, even one with no named WallPaperResult member, so an unknown
                // code survives a round trip.
                Result = (WallPaperResult)ip.ReadI32();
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
                  // A new list replaces any earlier one rather than appending to it, and the
                  // assignment also flags the field.
                  WallPaperChangeList = new List<WallPaperChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // The element count comes from the list header, and a count of 0 leaves an empty
                  // but flagged list.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    WallPaperChangeBase _elem1 = new WallPaperChangeBase();
                    _elem1.Read(ip);
                    WallPaperChangeList.Add(_elem1);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                // A field 2 that is not a list is skipped, and the old list, if any, stays.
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
        TStruct struc = new TStruct("WallPaperAddAllAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // The enum is sent as its underlying int.
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        if (WallPaperChangeList != null && __isset.WallPaperChangeList)
        {
          field.Name = "WallPaperChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header declares struct elements and the current count, so the list must not
            // change while the loop below runs.
            op.WriteListBegin(new TList(TType.Struct, WallPaperChangeList.Count));
            foreach (WallPaperChangeBase _iter2 in WallPaperChangeList)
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
