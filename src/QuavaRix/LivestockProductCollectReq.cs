/*
 * Carries a single list of RanchLiveStock entries in field 1 across a Thrift TProtocol, with the
 * same layout as LivestockFeedPutReq. Read creates one element per counted entry in the list
 * header, and each element reads itself. Write sends the list only when its flag is raised and it
 * is not null, then writes the stop marker.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class LivestockProductCollectReq : ReqBase, TBase
  {
    private List<RanchLiveStock> _RanchLiveStockList;

    public List<RanchLiveStock> RanchLiveStockList
    {
      get
      {
        return _RanchLiveStockList;
      }
      set
      {
        __isset.RanchLiveStockList = true;
        this._RanchLiveStockList = value;
      }
    }

    /// <summary>
    /// The flag is raised by the setter, which Read also uses, and nothing ever lowers it.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool RanchLiveStockList;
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
              if (field.Type == TType.List)
              {
                {
                  // A repeated field 1 replaces the earlier list. A header count of 0 still leaves
                  // an empty, non-null list.
                  RanchLiveStockList = new List<RanchLiveStock>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    RanchLiveStock _elem1 = new RanchLiveStock();
                    _elem1.Read(ip);
                    RanchLiveStockList.Add(_elem1);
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
        TStruct struc = new TStruct("LivestockProductCollectReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A never-assigned or null list is omitted entirely, so the request then carries only the
        // stop marker.
        if (RanchLiveStockList != null && __isset.RanchLiveStockList)
        {
          field.Name = "RanchLiveStockList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, RanchLiveStockList.Count));
            foreach (RanchLiveStock _iter2 in RanchLiveStockList)
            {
              _iter2.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Only this marker tells the reader that the struct has ended.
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
