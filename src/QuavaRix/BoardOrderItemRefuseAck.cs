/*
 * Serializes a reply struct with a BoardOrderResult as field 1 and an optional list of
 * BoardOrderChangeBase structs as field 2. Setters raise flags in the private Isset struct. Write
 * sends Result when it is flagged and the list when it is flagged and non-null. Read assigns
 * through the setters, so decoded fields stay flagged. Only these two fields are read or written
 * here.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class BoardOrderItemRefuseAck : AckBase, TBase
  {
    private BoardOrderResult _Result;
    private List<BoardOrderChangeBase> _BoardOrderChangeList;

    public BoardOrderResult Result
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

    public List<BoardOrderChangeBase> BoardOrderChangeList
    {
      get
      {
        return _BoardOrderChangeList;
      }
      set
      {
        __isset.BoardOrderChangeList = true;
        this._BoardOrderChangeList = value;
      }
    }

    /// <summary>
    /// Flags go up only in the setters and are never cleared, so assigning null to the list still
    /// marks it set.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool BoardOrderChangeList;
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
                // Any 32-bit number passes the cast, including ones outside the named
                // BoardOrderResult members.
                Result = (BoardOrderResult)ip.ReadI32();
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
                  // A new list is built on each occurrence, so a repeated field 2 keeps only the
                  // last one.
                  BoardOrderChangeList = new List<BoardOrderChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    // Elements are always decoded as BoardOrderChangeBase itself.
                    BoardOrderChangeBase _elem1 = new BoardOrderChangeBase();
                    _elem1.Read(ip);
                    BoardOrderChangeList.Add(_elem1);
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
        TStruct struc = new TStruct("BoardOrderItemRefuseAck");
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
        // Both conditions are needed: the flag can be set while the list is null, and Count would
        // then throw.
        if (BoardOrderChangeList != null && __isset.BoardOrderChangeList)
        {
          field.Name = "BoardOrderChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The count precedes the elements; an empty list writes 0 and no elements.
            op.WriteListBegin(new TList(TType.Struct, BoardOrderChangeList.Count));
            foreach (BoardOrderChangeBase _iter2 in BoardOrderChangeList)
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
