/*
 * Holds a list of FishBookItem records as Thrift field 1, a list of structs whose elements encode
 * and decode themselves. Write sends the list only when it has been assigned and is non-null. Read
 * rebuilds it from the count in the list header.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FishBook : TBase
  {
    private List<FishBookItem> _FishBookItemList;

    public List<FishBookItem> FishBookItemList
    {
      get
      {
        return _FishBookItemList;
      }
      set
      {
        __isset.FishBookItemList = true;
        this._FishBookItemList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool FishBookItemList;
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
                  // A new list is created for each field 1, so a repeated field replaces the items
                  // rather than extending them. An empty list on the wire yields an empty, flagged
                  // list, not null.
                  FishBookItemList = new List<FishBookItem>();
                  TList _list1 = ip.ReadListBegin();
                  // The header count drives the loop: a count of 0 reads no elements, and a count
                  // of 5 calls FishBookItem.Read five times in a row.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    FishBookItem _elem1 = new FishBookItem();
                    _elem1.Read(ip);
                    FishBookItemList.Add(_elem1);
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
        TStruct struc = new TStruct("FishBook");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // An assigned but empty list is still written as a header with count 0, which the reader
        // turns back into an empty list.
        if (FishBookItemList != null && __isset.FishBookItemList)
        {
          field.Name = "FishBookItemList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FishBookItemList.Count));
            foreach (FishBookItem _iter2 in FishBookItemList)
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
