/*
 * Carries one optional list of BoardOrderItem structs, field 1, across a Thrift protocol. The
 * property setter raises a flag in the private Isset struct. Write emits the list only when that
 * flag is up and the list is non-null. Read assigns through the setter, so a decoded list is
 * flagged and writes back unchanged. Each element encodes and decodes itself inside this struct's
 * recursion-depth bracket.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class BoardOrderChangeItemUpdate : TBase
  {
    private List<BoardOrderItem> _BoardOrderItemList;

    public List<BoardOrderItem> BoardOrderItemList
    {
      get
      {
        return _BoardOrderItemList;
      }
      set
      {
        __isset.BoardOrderItemList = true;
        this._BoardOrderItemList = value;
      }
    }

    /// <summary>
    /// Only the setter raises the flag and nothing lowers it, so assigning null still leaves it
    /// true.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool BoardOrderItemList;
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
              // A field 1 with any other wire type is skipped and leaves the property as it was.
              if (field.Type == TType.List)
              {
                {
                  // A fresh list replaces any earlier one, so if field 1 arrives twice only the
                  // last list survives.
                  BoardOrderItemList = new List<BoardOrderItem>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    BoardOrderItem _elem1 = new BoardOrderItem();
                    _elem1.Read(ip);
                    BoardOrderItemList.Add(_elem1);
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
        TStruct struc = new TStruct("BoardOrderChangeItemUpdate");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // The null check matters because the flag stays true after a null assignment, and Count
        // below would then throw.
        if (BoardOrderItemList != null && __isset.BoardOrderItemList)
        {
          field.Name = "BoardOrderItemList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // Element type and count go in the header first; an empty list writes a count of 0 and
            // no elements.
            op.WriteListBegin(new TList(TType.Struct, BoardOrderItemList.Count));
            foreach (BoardOrderItem _iter2 in BoardOrderItemList)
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
