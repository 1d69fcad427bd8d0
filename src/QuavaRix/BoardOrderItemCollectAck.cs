/*
 * Serializes a Thrift reply struct holding a BoardOrderResult (field 1) and three optional lists:
 * BoardOrderChangeBase entries (field 2), AvatarLevelChangeBase entries (field 3) and
 * AvatarMoneyChangeBase entries (field 4). Setters raise flags in the private Isset struct. Write
 * emits a list only when it is flagged and non-null, and the result only when flagged. Read fills
 * properties through the setters. Read and Write touch only the fields declared here, and every
 * list element is encoded by its own Read or Write nested inside this struct's recursion-depth
 * bracket.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class BoardOrderItemCollectAck : AckBase, TBase
  {
    private BoardOrderResult _Result;
    private List<BoardOrderChangeBase> _BoardOrderChangeList;
    private List<AvatarLevelChangeBase> _LevelChangeList;
    private List<AvatarMoneyChangeBase> _MoneyChangeList;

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

    public List<AvatarLevelChangeBase> LevelChangeList
    {
      get
      {
        return _LevelChangeList;
      }
      set
      {
        __isset.LevelChangeList = true;
        this._LevelChangeList = value;
      }
    }

    public List<AvatarMoneyChangeBase> MoneyChangeList
    {
      get
      {
        return _MoneyChangeList;
      }
      set
      {
        __isset.MoneyChangeList = true;
        this._MoneyChangeList = value;
      }
    }

    /// <summary>
    /// Flags are raised only by setters and never cleared; for Result the flag alone decides
    /// whether it is written, so an assigned default value is still sent.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool BoardOrderChangeList;
      public bool LevelChangeList;
      public bool MoneyChangeList;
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
          // IDs outside 1 to 4, and known IDs with an unexpected wire type, are skipped to keep
          // the reader aligned; the property keeps its prior value.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                // The cast keeps any 32-bit number, even one that matches no named
                // BoardOrderResult member.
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
                  // Each list field builds a fresh list, so a field repeated on the wire keeps
                  // only its last copy.
                  BoardOrderChangeList = new List<BoardOrderChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    // Elements are always created as BoardOrderChangeBase itself, so decoded
                    // entries are of exactly that type.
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
            case 3:
              if (field.Type == TType.List)
              {
                {
                  LevelChangeList = new List<AvatarLevelChangeBase>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    // Each list uses its own counter and TList header, and is read in full and
                    // closed with ReadListEnd before the next field begins.
                    AvatarLevelChangeBase _elem2 = new AvatarLevelChangeBase();
                    _elem2.Read(ip);
                    LevelChangeList.Add(_elem2);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.List)
              {
                {
                  MoneyChangeList = new List<AvatarMoneyChangeBase>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    AvatarMoneyChangeBase _elem3 = new AvatarMoneyChangeBase();
                    _elem3.Read(ip);
                    MoneyChangeList.Add(_elem3);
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
        TStruct struc = new TStruct("BoardOrderItemCollectAck");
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
        // Lists need the null check as well as the flag, because assigning null leaves the flag
        // set and Count would throw.
        if (BoardOrderChangeList != null && __isset.BoardOrderChangeList)
        {
          field.Name = "BoardOrderChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // Element type Struct and the count lead the elements; an empty list writes a count of
            // 0 and no elements.
            op.WriteListBegin(new TList(TType.Struct, BoardOrderChangeList.Count));
            foreach (BoardOrderChangeBase _iter4 in BoardOrderChangeList)
            {
              _iter4.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (LevelChangeList != null && __isset.LevelChangeList)
        {
          field.Name = "LevelChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, LevelChangeList.Count));
            foreach (AvatarLevelChangeBase _iter5 in LevelChangeList)
            {
              _iter5.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Field 4 follows fields 1 to 3, so fields always go out in ascending ID order.
        if (MoneyChangeList != null && __isset.MoneyChangeList)
        {
          field.Name = "MoneyChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
            foreach (AvatarMoneyChangeBase _iter6 in MoneyChangeList)
            {
              _iter6.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The stop marker ends the struct and is what the reading loop breaks on.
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
