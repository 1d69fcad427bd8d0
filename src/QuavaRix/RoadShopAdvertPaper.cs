/*
 * Bundles a list of RoadShopAdvertPaperItem structs with an expiry time and sends them as a Thrift
 * struct. The setters raise Isset flags that Write checks, so only assigned fields are sent, and
 * the list must also be non-null. Read fills the properties through those setters and hands each
 * item to that item's own Read. ExpireAt travels as a DateTime tick count.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class RoadShopAdvertPaper : TBase
  {
    private List<RoadShopAdvertPaperItem> _ItemList;
    private DateTime _ExpireAt;

    public List<RoadShopAdvertPaperItem> ItemList
    {
      get
      {
        return _ItemList;
      }
      set
      {
        __isset.ItemList = true;
        this._ItemList = value;
      }
    }

    public DateTime ExpireAt
    {
      get
      {
        return _ExpireAt;
      }
      set
      {
        __isset.ExpireAt = true;
        this._ExpireAt = value;
      }
    }

    /// <summary>
    /// The flags start false, so an untouched instance writes only the stop marker; nothing here
    /// clears a flag after a setter runs.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool ItemList;
      public bool ExpireAt;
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
                  // The list is assigned before its items are read, so an item whose Read throws
                  // leaves the items read so far in place. A count of 0 yields an empty, non-null
                  // list, and a repeated field 1 replaces the earlier list.
                  ItemList = new List<RoadShopAdvertPaperItem>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    RoadShopAdvertPaperItem _elem1 = new RoadShopAdvertPaperItem();
                    _elem1.Read(ip);
                    ItemList.Add(_elem1);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64)
              {
                // Tick counts outside the DateTime range throw ArgumentOutOfRangeException. The
                // rebuilt value has DateTimeKind.Unspecified whatever Kind the sender used.
                ExpireAt = new DateTime(ip.ReadI64());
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
        TStruct struc = new TStruct("RoadShopAdvertPaper");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Assigning null raises the flag, but this check still omits the list, so a reader sees it
        // as absent rather than empty.
        if (ItemList != null && __isset.ItemList)
        {
          field.Name = "ItemList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // The count in the header is fixed before the items are written, so the list must not
            // change during the loop. Each item must be non-null, because its own Write is called.
            op.WriteListBegin(new TList(TType.Struct, ItemList.Count));
            foreach (RoadShopAdvertPaperItem _iter2 in ItemList)
            {
              _iter2.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (__isset.ExpireAt)
        {
          field.Name = "ExpireAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI64(ExpireAt.Ticks);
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
