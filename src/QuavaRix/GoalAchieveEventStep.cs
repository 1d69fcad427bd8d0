/*
 * Holds one slot of an achievement event's exchange rewards and converts it to and from the Thrift
 * wire format. A slot has a slot number, a goal value, three currency amounts and six lists of
 * reward items. Each property setter records in the private Isset struct that its field was
 * assigned, and Write checks those flags so that only assigned fields are emitted. Read takes
 * incoming fields by ID and assigns them through the same setters, so anything received from the
 * wire is marked set and will be written back out. Fields that never arrive keep their previous
 * value and flag.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  /// <summary>
  /// 達成イベントの交換アイテムの各枠
  /// </summary>
  public class GoalAchieveEventStep : TBase
  {

    /// <summary>
    /// 達成イベントの交換アイテムの枠番号
    /// </summary>
    private short _Step;

    /// <summary>
    /// 達成イベントの報酬を受け取る為の条件となる値。
    /// 全体のグラフ表示値に使う
    /// 
    /// <seealso cref="UseStepLockMethod.GoalValueが累積になる"/>
    /// </summary>
    private int _GoalValue;

    /// <summary>
    /// コイン
    /// 
    /// <seealso cref="CurrencyType.Coin"/>
    /// </summary>
    private int _Coin;

    /// <summary>
    /// クリスタル
    /// 
    /// <seealso cref="CurrencyType.Crystal"/>
    /// </summary>
    private int _Crystal;

    /// <summary>
    /// ハート
    /// 
    /// <seealso cref="CurrencyType.Heart"/>
    /// </summary>
    private int _Heart;

    /// <summary>
    /// 装備
    /// </summary>
    private List<RewardItem> _Equipment;

    /// <summary>
    /// 素材
    /// </summary>
    private List<RewardItem> _Stuff;

    /// <summary>
    /// 家具
    /// </summary>
    private List<RewardItem> _Furniture;

    /// <summary>
    /// 宝具
    /// </summary>
    private List<RewardItem> _Artifact;

    /// <summary>
    /// チケット
    /// </summary>
    private List<RewardItem> _Ticket;

    /// <summary>
    /// 特技書
    /// </summary>
    private List<RewardItem> _Specialty;

    /// <summary>
    /// Field ID 1 on the wire, encoded as an I16, so only values in short range can be carried.
    /// </summary>
    public short Step
    {
      get
      {
        return _Step;
      }
      set
      {
        // The flag is raised on every assignment, including an assignment of 0, so Write emits the
        // field even when it holds the default value. No shown code ever resets a flag to false.
        __isset.Step = true;
        this._Step = value;
      }
    }

    /// <summary>
    /// Field ID 2, encoded as an I32.
    /// </summary>
    public int GoalValue
    {
      get
      {
        return _GoalValue;
      }
      set
      {
        __isset.GoalValue = true;
        this._GoalValue = value;
      }
    }

    /// <summary>
    /// Coin, Crystal and Heart are IDs 3, 4 and 5, each an I32. Once its flag is set, an amount of
    /// 0 is still written.
    /// </summary>
    public int Coin
    {
      get
      {
        return _Coin;
      }
      set
      {
        __isset.Coin = true;
        this._Coin = value;
      }
    }

    public int Crystal
    {
      get
      {
        return _Crystal;
      }
      set
      {
        __isset.Crystal = true;
        this._Crystal = value;
      }
    }

    public int Heart
    {
      get
      {
        return _Heart;
      }
      set
      {
        __isset.Heart = true;
        this._Heart = value;
      }
    }

    /// <summary>
    /// The reward lists use IDs 6 through 11 in this order: Equipment, Stuff, Furniture, Artifact,
    /// Ticket, Specialty.
    /// </summary>
    public List<RewardItem> Equipment
    {
      get
      {
        return _Equipment;
      }
      set
      {
        // Assigning null also raises the flag. Write then skips the null list, so the field is
        // simply absent on the wire.
        __isset.Equipment = true;
        this._Equipment = value;
      }
    }

    public List<RewardItem> Stuff
    {
      get
      {
        return _Stuff;
      }
      set
      {
        __isset.Stuff = true;
        this._Stuff = value;
      }
    }

    public List<RewardItem> Furniture
    {
      get
      {
        return _Furniture;
      }
      set
      {
        __isset.Furniture = true;
        this._Furniture = value;
      }
    }

    public List<RewardItem> Artifact
    {
      get
      {
        return _Artifact;
      }
      set
      {
        __isset.Artifact = true;
        this._Artifact = value;
      }
    }

    public List<RewardItem> Ticket
    {
      get
      {
        return _Ticket;
      }
      set
      {
        __isset.Ticket = true;
        this._Ticket = value;
      }
    }

    public List<RewardItem> Specialty
    {
      get
      {
        return _Specialty;
      }
      set
      {
        __isset.Specialty = true;
        this._Specialty = value;
      }
    }


    /// <summary>
    /// All flags start false. A newly constructed instance that is written without any assignments
    /// therefore produces an empty struct holding only the stop marker.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Step;
      public bool GoalValue;
      public bool Coin;
      public bool Crystal;
      public bool Heart;
      public bool Equipment;
      public bool Stuff;
      public bool Furniture;
      public bool Artifact;
      public bool Ticket;
      public bool Specialty;
    }

    /// <summary>
    /// Populates this instance from the protocol by reading field headers until Stop and
    /// dispatching on field ID. Each value goes through its property setter, so its Isset flag is
    /// raised. Nested RewardItem elements are read by their own Read on the same protocol, which
    /// must be positioned at the start of this struct.
    /// </summary>
    public void Read(TProtocol ip)
    {
      // Paired with the decrement in the finally block, so the protocol's nesting count is
      // restored even if a nested read throws.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        // Fields are taken in whatever order they arrive. If an ID appears twice, it is assigned
        // twice and the later value wins.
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
              // A field with ID 1 but a different wire type is skipped rather than misread, and
              // Step keeps its earlier value and flag.
              if (field.Type == TType.I16)
              {
                Step = ip.ReadI16();
              }
              else
              {
                // Skip consumes the whole value, including any nested content, so the next
                // ReadFieldBegin starts at a field boundary.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                GoalValue = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                Coin = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32)
              {
                Crystal = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I32)
              {
                Heart = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.List)
              {
                {
                  // A new list replaces any list already held, so items are never appended to
                  // earlier contents. A zero-length wire list yields an empty list with its flag
                  // set.
                  Equipment = new List<RewardItem>();
                  TList _list71 = ip.ReadListBegin();
                  // The element count comes from the list header. Each element is a nested struct
                  // that consumes its own bytes through RewardItem.Read.
                  for( int _i72 = 0; _i72 < _list71.Count; ++_i72)
                  {
                    RewardItem _elem73 = new RewardItem();
                    _elem73 = new RewardItem();
                    _elem73.Read(ip);
                    Equipment.Add(_elem73);
                  }
                  // This closes the list before ReadFieldEnd, matching the order in which Write
                  // produced it.
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.List)
              {
                {
                  Stuff = new List<RewardItem>();
                  TList _list74 = ip.ReadListBegin();
                  for( int _i75 = 0; _i75 < _list74.Count; ++_i75)
                  {
                    RewardItem _elem76 = new RewardItem();
                    _elem76 = new RewardItem();
                    _elem76.Read(ip);
                    Stuff.Add(_elem76);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.List)
              {
                {
                  Furniture = new List<RewardItem>();
                  TList _list77 = ip.ReadListBegin();
                  for( int _i78 = 0; _i78 < _list77.Count; ++_i78)
                  {
                    RewardItem _elem79 = new RewardItem();
                    _elem79 = new RewardItem();
                    _elem79.Read(ip);
                    Furniture.Add(_elem79);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == TType.List)
              {
                {
                  Artifact = new List<RewardItem>();
                  TList _list80 = ip.ReadListBegin();
                  for( int _i81 = 0; _i81 < _list80.Count; ++_i81)
                  {
                    RewardItem _elem82 = new RewardItem();
                    _elem82 = new RewardItem();
                    _elem82.Read(ip);
                    Artifact.Add(_elem82);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 10:
              if (field.Type == TType.List)
              {
                {
                  Ticket = new List<RewardItem>();
                  TList _list83 = ip.ReadListBegin();
                  for( int _i84 = 0; _i84 < _list83.Count; ++_i84)
                  {
                    RewardItem _elem85 = new RewardItem();
                    _elem85 = new RewardItem();
                    _elem85.Read(ip);
                    Ticket.Add(_elem85);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 11:
              if (field.Type == TType.List)
              {
                {
                  Specialty = new List<RewardItem>();
                  TList _list86 = ip.ReadListBegin();
                  for( int _i87 = 0; _i87 < _list86.Count; ++_i87)
                  {
                    RewardItem _elem88 = new RewardItem();
                    _elem88 = new RewardItem();
                    _elem88.Read(ip);
                    Specialty.Add(_elem88);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // IDs this class does not know are skipped whole, so data carrying extra fields can
            // still be read. The unknown values are not kept and will not be written back.
            default: 
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // Every field, whether handled or skipped, is closed here before the next header is
          // read.
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      }
      finally
      {
        // This runs on both normal exit and exceptions, keeping increments and decrements
        // balanced.
        ip.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Serializes the flagged fields in ascending ID order, then a stop marker. Scalars depend only
    /// on their flag. Lists also need to be non-null and non-empty. Nested items are written by
    /// RewardItem.Write on the same protocol.
    /// </summary>
    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("GoalAchieveEventStep");
        op.WriteStructBegin(struc);
        // A single TField is reused. Each block overwrites Name, Type and ID before
        // WriteFieldBegin, so no values carry over from one field to the next.
        TField field = new TField();
        // Step is written whenever its flag is set, whatever its value. An unflagged Step is left
        // out entirely, so the reader keeps its own earlier value.
        if (__isset.Step) {
          field.Name = "Step";
          field.Type = TType.I16;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI16(Step);
          op.WriteFieldEnd();
        }
        if (__isset.GoalValue) {
          field.Name = "GoalValue";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(GoalValue);
          op.WriteFieldEnd();
        }
        if (__isset.Coin) {
          field.Name = "Coin";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(Coin);
          op.WriteFieldEnd();
        }
        if (__isset.Crystal) {
          field.Name = "Crystal";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(Crystal);
          op.WriteFieldEnd();
        }
        if (__isset.Heart) {
          field.Name = "Heart";
          field.Type = TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI32(Heart);
          op.WriteFieldEnd();
        }
        // All three conditions must hold. An empty list obtained from Read is therefore dropped
        // here, and a receiver will see the field as absent rather than as an empty list.
        if (Equipment != null && __isset.Equipment && Equipment.Count != 0) {
          field.Name = "Equipment";
          field.Type = TType.List;
          field.ID = 6;
          op.WriteFieldBegin(field);
          {
            // The header declares Struct elements and the current Count. The number of elements
            // written by the loop must equal that count, or a reader will misalign.
            op.WriteListBegin(new TList(TType.Struct, Equipment.Count));
            {
              foreach (RewardItem _iter89 in Equipment)
              {
                _iter89.Write(op);
              }
              op.WriteListEnd();
            }
          }
          op.WriteFieldEnd();
        }
        if (Stuff != null && __isset.Stuff && Stuff.Count != 0) {
          field.Name = "Stuff";
          field.Type = TType.List;
          field.ID = 7;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Stuff.Count));
            {
              foreach (RewardItem _iter90 in Stuff)
              {
                _iter90.Write(op);
              }
              op.WriteListEnd();
            }
          }
          op.WriteFieldEnd();
        }
        if (Furniture != null && __isset.Furniture && Furniture.Count != 0) {
          field.Name = "Furniture";
          field.Type = TType.List;
          field.ID = 8;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Furniture.Count));
            {
              foreach (RewardItem _iter91 in Furniture)
              {
                _iter91.Write(op);
              }
              op.WriteListEnd();
            }
          }
          op.WriteFieldEnd();
        }
        if (Artifact != null && __isset.Artifact && Artifact.Count != 0) {
          field.Name = "Artifact";
          field.Type = TType.List;
          field.ID = 9;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Artifact.Count));
            {
              foreach (RewardItem _iter92 in Artifact)
              {
                _iter92.Write(op);
              }
              op.WriteListEnd();
            }
          }
          op.WriteFieldEnd();
        }
        if (Ticket != null && __isset.Ticket && Ticket.Count != 0) {
          field.Name = "Ticket";
          field.Type = TType.List;
          field.ID = 10;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Ticket.Count));
            {
              foreach (RewardItem _iter93 in Ticket)
              {
                _iter93.Write(op);
              }
              op.WriteListEnd();
            }
          }
          op.WriteFieldEnd();
        }
        if (Specialty != null && __isset.Specialty && Specialty.Count != 0) {
          field.Name = "Specialty";
          field.Type = TType.List;
          field.ID = 11;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Specialty.Count));
            {
              foreach (RewardItem _iter94 in Specialty)
              {
                _iter94.Write(op);
              }
              op.WriteListEnd();
            }
          }
          op.WriteFieldEnd();
        }
        // The stop marker is what ends the reader's loop in Read. Without it, the reader would
        // treat whatever follows as another field header.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        // This restores the nesting count whether writing finished or threw.
        op.DecrementRecursionDepth();
      }
    }
  }

}
