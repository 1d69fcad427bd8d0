/*
 * Holds one main-quest record and moves it to and from a Thrift protocol. Each public property
 * keeps its value in a private field, and its setter raises the matching flag in the private Isset
 * struct. Write checks those flags, so only assigned fields reach the output. Read assigns through
 * the same setters, so fields taken from input count as assigned. Read accepts fields in any order
 * and skips unknown IDs or mismatched types, while Write emits fields in ascending ID order. The
 * RewardItem lists are handled by passing each element to RewardItem on the same protocol.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Protocol;

namespace QuavaRix.Blueprint
{
  /// <summary>
  /// Thrift struct with 27 properties on field IDs 1 to 27. It has one int list, three enum-typed
  /// action slots with three int parameters each, one string, several 16-bit and 32-bit scalars,
  /// one bool and five lists of RewardItem.
  /// </summary>
  public class MainQuest : TBase, TAbstractBase
  {
    /// <summary>
    /// Backing fields are assigned only inside the property setters, and Read also goes through
    /// those setters, so each stored value stays paired with its flag in __isset. A value written
    /// straight into a backing field without its flag would never be emitted by Write.
    /// </summary>
    private int _ID;
    private short _LevLimit;
    /// <summary>
    /// Stays null until assigned or filled by Read. An input list for field 3 with zero items
    /// yields an empty list, not null.
    /// </summary>
    private List<int> _PreQuest;
    private int _OpenNpcID;
    /// <summary>
    /// Slot 1 (Action1 and its three parameters) uses field IDs 5 to 8, slot 2 uses IDs 9 to 12 and
    /// slot 3 uses IDs 13 to 16. Each slot is read and written as four I32 values.
    /// </summary>
    private MainQuestActionType _Action1;
    private int _Action1Param1;
    private int _Action1Param2;
    private int _Action1Param3;
    private MainQuestActionType _Action2;
    private int _Action2Param1;
    private int _Action2Param2;
    private int _Action2Param3;
    private MainQuestActionType _Action3;
    private int _Action3Param1;
    private int _Action3Param2;
    private int _Action3Param3;
    private string _Script;
    /// <summary>
    /// Exp, Coin, Crystal and Heart are signed 16-bit fields, so each holds -32768 to 32767 and
    /// travels as a Thrift I16.
    /// </summary>
    private short _Exp;
    private short _Coin;
    private short _Crystal;
    private List<RewardItem> _EquipmentReward;
    private List<RewardItem> _FurnitureReward;
    private List<RewardItem> _StuffReward;
    private List<RewardItem> _ArtifactReward;
    private bool _QuestOpenType;
    private short _Heart;
    private List<RewardItem> _TicketReward;

    /// <summary>
    /// Per-property presence flags. Being a struct field, it starts with every flag false, so a
    /// newly constructed MainQuest writes nothing but the stop marker.
    /// </summary>
    private Isset __isset;
    
    /// <summary>
    /// 任务ID ,uint 
    /// </summary>
    public int ID
    {
      get
      {
        return _ID;
      }
      set
      {
        // The flag is raised for any assigned value, including 0, so ID = 0 still makes Write emit
        // field 1. No member of the class ever clears a flag once raised.
        __isset.ID = true;
        this._ID = value;
      }
    }

    /// <summary>
    /// 冒险等级限制 ,uint16 
    /// </summary>
    public short LevLimit
    {
      get
      {
        return _LevLimit;
      }
      set
      {
        __isset.LevLimit = true;
        this._LevLimit = value;
      }
    }

    /// <summary>
    /// 前置任务 ,int[]   (default [])  
    /// </summary>
    public List<int> PreQuest
    {
      get
      {
        return _PreQuest;
      }
      set
      {
        // Assigning null still raises the flag, but Write also requires a non-null, non-empty
        // list. A raised flag alone does not guarantee field 3 is written.
        __isset.PreQuest = true;
        this._PreQuest = value;
      }
    }
    
    /// <summary>
    /// 开启本任务的NPC ,uint 
    /// </summary>
    public int OpenNpcID
    {
      get
      {
        return _OpenNpcID;
      }
      set
      {
        __isset.OpenNpcID = true;
        this._OpenNpcID = value;
      }
    }

    /// <summary>
    /// 事件1类型 ,byte   (default 0)  
    /// </summary>
    public MainQuestActionType Action1
    {
      get
      {
        return _Action1;
      }
      set
      {
        // Any MainQuestActionType value is stored as given, including numbers the enum has no
        // member for.
        __isset.Action1 = true;
        this._Action1 = value;
      }
    }

    /// <summary>
    /// 事件1参数1 ,uint 
    /// </summary>
    public int Action1Param1
    {
      get
      {
        return _Action1Param1;
      }
      set
      {
        __isset.Action1Param1 = true;
        this._Action1Param1 = value;
      }
    }

    /// <summary>
    /// 事件1参数2 ,uint 
    /// </summary>
    public int Action1Param2
    {
      get
      {
        return _Action1Param2;
      }
      set
      {
        __isset.Action1Param2 = true;
        this._Action1Param2 = value;
      }
    }

    /// <summary>
    /// 事件1参数3 ,uint 
    /// </summary>
    public int Action1Param3
    {
      get
      {
        return _Action1Param3;
      }
      set
      {
        __isset.Action1Param3 = true;
        this._Action1Param3 = value;
      }
    }

    /// <summary>
    /// 事件2类型 ,byte   (default 0)  
    /// </summary>
    public MainQuestActionType Action2
    {
      get
      {
        return _Action2;
      }
      set
      {
        __isset.Action2 = true;
        this._Action2 = value;
      }
    }

    /// <summary>
    /// 事件2参数1 ,uint 
    /// </summary>
    public int Action2Param1
    {
      get
      {
        return _Action2Param1;
      }
      set
      {
        __isset.Action2Param1 = true;
        this._Action2Param1 = value;
      }
    }

    /// <summary>
    /// 事件2参数2 ,uint 
    /// </summary>
    public int Action2Param2
    {
      get
      {
        return _Action2Param2;
      }
      set
      {
        __isset.Action2Param2 = true;
        this._Action2Param2 = value;
      }
    }

    /// <summary>
    /// 事件2参数3 ,uint 
    /// </summary>
    public int Action2Param3
    {
      get
      {
        return _Action2Param3;
      }
      set
      {
        __isset.Action2Param3 = true;
        this._Action2Param3 = value;
      }
    }

    /// <summary>
    /// 事件3类型 ,byte   (default 0)  
    /// </summary>
    public MainQuestActionType Action3
    {
      get
      {
        return _Action3;
      }
      set
      {
        __isset.Action3 = true;
        this._Action3 = value;
      }
    }

    /// <summary>
    /// 事件3参数1 ,uint 
    /// </summary>
    public int Action3Param1
    {
      get
      {
        return _Action3Param1;
      }
      set
      {
        __isset.Action3Param1 = true;
        this._Action3Param1 = value;
      }
    }

    /// <summary>
    /// 事件3参数2 ,uint 
    /// </summary>
    public int Action3Param2
    {
      get
      {
        return _Action3Param2;
      }
      set
      {
        __isset.Action3Param2 = true;
        this._Action3Param2 = value;
      }
    }

    /// <summary>
    /// 事件3参数3 ,uint 
    /// </summary>
    public int Action3Param3
    {
      get
      {
        return _Action3Param3;
      }
      set
      {
        __isset.Action3Param3 = true;
        this._Action3Param3 = value;
      }
    }

    /// <summary>
    /// 任务脚本 ,string   (default "") 
    /// </summary>
    public string Script
    {
      get
      {
        return _Script;
      }
      set
      {
        // Null or empty Script is flagged here yet omitted by Write. After a round trip into a new
        // instance it therefore comes back as null.
        __isset.Script = true;
        this._Script = value;
      }
    }

    /// <summary>
    /// 奖励的经验 ,uint16   (DefaultValue = 0)  ,(x1000)
    /// </summary>
    public short Exp
    {
      get
      {
        return _Exp;
      }
      set
      {
        __isset.Exp = true;
        this._Exp = value;
      }
    }

    /// <summary>
    /// 奖励的体力 ,uint16   (DefaultValue = 0)  
    /// </summary>
    public short Coin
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

    /// <summary>
    /// 奖励的钻石 ,uint16   (DefaultValue = 0)  
    /// </summary>
    public short Crystal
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

    /// <summary>
    /// 奖励的武器 ,OneOfReward[]   (default [])  
    /// </summary>
    public List<RewardItem> EquipmentReward
    {
      get
      {
        return _EquipmentReward;
      }
      set
      {
        __isset.EquipmentReward = true;
        this._EquipmentReward = value;
      }
    }

    /// <summary>
    /// 奖励的家具 ,OneOfReward[]   (default [])  
    /// </summary>
    public List<RewardItem> FurnitureReward
    {
      get
      {
        return _FurnitureReward;
      }
      set
      {
        __isset.FurnitureReward = true;
        this._FurnitureReward = value;
      }
    }

    /// <summary>
    /// 奖励的家装 ,OneOfReward[]   (default [])  
    /// </summary>
    public List<RewardItem> StuffReward
    {
      get
      {
        return _StuffReward;
      }
      set
      {
        __isset.StuffReward = true;
        this._StuffReward = value;
      }
    }

    /// <summary>
    /// 奖励的圣遗物 ,OneOfReward[]   (default [])  
    /// </summary>
    public List<RewardItem> ArtifactReward
    {
      get
      {
        return _ArtifactReward;
      }
      set
      {
        __isset.ArtifactReward = true;
        this._ArtifactReward = value;
      }
    }

    /// <summary>
    /// 任务是否有前提条件才开放 ,bool   (default false)  
    /// </summary>
    public bool QuestOpenType
    {
      get
      {
        return _QuestOpenType;
      }
      set
      {
        // False counts as assigned too, so QuestOpenType = false is written as field 25.
        __isset.QuestOpenType = true;
        this._QuestOpenType = value;
      }
    }

    /// <summary>
    /// 奖励的爱心数量 ,uint16   (DefaultValue = 0)  
    /// </summary>
    public short Heart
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
    /// 奖励的卷轴 ,OneOfReward[]   (default [])  
    /// </summary>
    public List<RewardItem> TicketReward
    {
      get
      {
        return _TicketReward;
      }
      set
      {
        __isset.TicketReward = true;
        this._TicketReward = value;
      }
    }


    /// <summary>
    /// Fills this instance from one Thrift struct on ip. Fields absent from the input keep their
    /// earlier values and flags, so reading into a reused instance mixes old and new data. Use a
    /// new MainQuest to hold only what the input carries.
    /// </summary>
    public void Read (TProtocol ip)
    {
      // Raises the protocol's nesting counter, which the nested RewardItem reads below share. The
      // finally block lowers it again even when reading throws, so the counter stays balanced.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        // Consumes fields one at a time until the Stop marker, in whatever order they arrive. If
        // an ID appears twice, the later value overwrites the earlier one.
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // A known ID with an unexpected wire type is skipped, leaving the property and its
              // flag unchanged. For example, field 1 sent as I64 leaves ID as it was. Every case
              // below follows this rule.
              if (field.Type == TType.I32) {
                ID = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I16) {
                LevLimit = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.List)
              {
                {
                  // A new list is created on each occurrence of field 3, replacing any list held
                  // before. The setter raises the flag even when the incoming list has zero items.
                  PreQuest = new List<int>();
                  TList _list0 = ip.ReadListBegin();
                  // Reads exactly the count given in the list header, each element as an I32. A
                  // header with count 3 consumes three ints before ReadListEnd.
                  for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                  {
                    int _elem2 = 0;
                    _elem2 = ip.ReadI32();
                    PreQuest.Add(_elem2);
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
              if (field.Type == TType.I32) {
                OpenNpcID = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I32) {
                // The wire int is cast directly to the enum. A value of 7 becomes
                // (MainQuestActionType)7 whether or not such a member exists; fields 9 and 13
                // behave the same.
                Action1 = (MainQuestActionType)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I32) {
                Action1Param1 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.I32) {
                Action1Param2 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.I32) {
                Action1Param3 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == TType.I32) {
                Action2 = (MainQuestActionType)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 10:
              if (field.Type == TType.I32) {
                Action2Param1 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 11:
              if (field.Type == TType.I32) {
                Action2Param2 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 12:
              if (field.Type == TType.I32) {
                Action2Param3 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 13:
              if (field.Type == TType.I32) {
                Action3 = (MainQuestActionType)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 14:
              if (field.Type == TType.I32) {
                Action3Param1 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 15:
              if (field.Type == TType.I32) {
                Action3Param2 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 16:
              if (field.Type == TType.I32) {
                Action3Param3 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 17:
              if (field.Type == TType.String) {
                Script = ip.ReadString();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 18:
              if (field.Type == TType.I16) {
                Exp = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 19:
              if (field.Type == TType.I16) {
                Coin = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 20:
              if (field.Type == TType.I16) {
                Crystal = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 21:
              if (field.Type == TType.List)
              {
                {
                  // Each element is a new RewardItem that reads its own struct from the same
                  // protocol, leaving the stream positioned at the next element. Fields 22, 23, 24
                  // and 27 repeat this pattern for their own lists.
                  EquipmentReward = new List<RewardItem>();
                  TList _list3 = ip.ReadListBegin();
                  for( int _i4 = 0; _i4 < _list3.Count; ++_i4)
                  {
                    RewardItem _elem5 = new RewardItem();
                    _elem5.Read(ip);
                    EquipmentReward.Add(_elem5);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 22:
              if (field.Type == TType.List)
              {
                {
                  FurnitureReward = new List<RewardItem>();
                  TList _list6 = ip.ReadListBegin();
                  for( int _i7 = 0; _i7 < _list6.Count; ++_i7)
                  {
                    RewardItem _elem8 = new RewardItem();
                    _elem8.Read(ip);
                    FurnitureReward.Add(_elem8);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 23:
              if (field.Type == TType.List)
              {
                {
                  StuffReward = new List<RewardItem>();
                  TList _list9 = ip.ReadListBegin();
                  for( int _i10 = 0; _i10 < _list9.Count; ++_i10)
                  {
                    RewardItem _elem11 = new RewardItem();
                    _elem11.Read(ip);
                    StuffReward.Add(_elem11);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 24:
              if (field.Type == TType.List)
              {
                {
                  ArtifactReward = new List<RewardItem>();
                  TList _list12 = ip.ReadListBegin();
                  for( int _i13 = 0; _i13 < _list12.Count; ++_i13)
                  {
                    RewardItem _elem14 = new RewardItem();
                    _elem14.Read(ip);
                    ArtifactReward.Add(_elem14);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 25:
              if (field.Type == TType.Bool) {
                QuestOpenType = ip.ReadBool();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 26:
              if (field.Type == TType.I16) {
                Heart = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 27:
              if (field.Type == TType.List)
              {
                {
                  TicketReward = new List<RewardItem>();
                  TList _list15 = ip.ReadListBegin();
                  for( int _i16 = 0; _i16 < _list15.Count; ++_i16)
                  {
                    RewardItem _elem17 = new RewardItem();
                    _elem17.Read(ip);
                    TicketReward.Add(_elem17);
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
              // IDs outside 1 to 27 are skipped whole, including any nested structs or lists, so
              // input carrying extra fields still reads.
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // Closes every field, whether it was read or skipped, before the next ReadFieldBegin.
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      }
      finally
      {
        ip.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes the flagged fields as one Thrift struct in ascending ID order. Scalars go out
    /// whenever their flag is set; lists and Script also need to be non-null and non-empty. Write
    /// changes no state, so repeated calls on unchanged data produce the same output.
    /// </summary>
    public void Write(TProtocol op) {
      // Same nesting counter as Read. The RewardItem.Write calls below run inside it, and the
      // finally block lowers it even if a write throws.
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("MainQuest");
        op.WriteStructBegin(struc);
        // A single TField is reused for every field. Each block must set Name, Type and ID before
        // WriteFieldBegin, or the previous field's values would leak into the next header.
        TField field = new TField();
        if (this.__isset.ID) {
          field.Name = "ID";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ID);
          op.WriteFieldEnd();
        }
        if (this.__isset.LevLimit) {
          field.Name = "LevLimit";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(LevLimit);
          op.WriteFieldEnd();
        }
        // Needs both the flag and a non-null list, and the inner test drops empty lists. PreQuest
        // = new List<int>() writes no field 3, so a reader leaves PreQuest null.
        if ((this.__isset.PreQuest) && (PreQuest != null))
        {
          if(PreQuest.Count > 0) {
            field.Name = "PreQuest";
            field.Type = TType.List;
            field.ID = 3;
            op.WriteFieldBegin(field);
            {
              // The header states the element type and count before the items, which is how Read
              // knows how many I32 values follow. For example, [10, 20] writes count 2 and then
              // two ints.
              op.WriteListBegin(new TList(TType.I32, PreQuest.Count));
              foreach (int _iter18 in PreQuest)
              {
                op.WriteI32(_iter18);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        if (this.__isset.OpenNpcID) {
          field.Name = "OpenNpcID";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(OpenNpcID);
          op.WriteFieldEnd();
        }
        if (this.__isset.Action1) {
          field.Name = "Action1";
          field.Type = TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          // The enum is written as its underlying int, the inverse of the cast in Read; fields 9
          // and 13 do the same.
          op.WriteI32((int)Action1);
          op.WriteFieldEnd();
        }
        if (this.__isset.Action1Param1) {
          field.Name = "Action1Param1";
          field.Type = TType.I32;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI32(Action1Param1);
          op.WriteFieldEnd();
        }
        if (this.__isset.Action1Param2) {
          field.Name = "Action1Param2";
          field.Type = TType.I32;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteI32(Action1Param2);
          op.WriteFieldEnd();
        }
        if (this.__isset.Action1Param3) {
          field.Name = "Action1Param3";
          field.Type = TType.I32;
          field.ID = 8;
          op.WriteFieldBegin(field);
          op.WriteI32(Action1Param3);
          op.WriteFieldEnd();
        }
        if (this.__isset.Action2) {
          field.Name = "Action2";
          field.Type = TType.I32;
          field.ID = 9;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Action2);
          op.WriteFieldEnd();
        }
        if (this.__isset.Action2Param1) {
          field.Name = "Action2Param1";
          field.Type = TType.I32;
          field.ID = 10;
          op.WriteFieldBegin(field);
          op.WriteI32(Action2Param1);
          op.WriteFieldEnd();
        }
        if (this.__isset.Action2Param2) {
          field.Name = "Action2Param2";
          field.Type = TType.I32;
          field.ID = 11;
          op.WriteFieldBegin(field);
          op.WriteI32(Action2Param2);
          op.WriteFieldEnd();
        }
        if (this.__isset.Action2Param3) {
          field.Name = "Action2Param3";
          field.Type = TType.I32;
          field.ID = 12;
          op.WriteFieldBegin(field);
          op.WriteI32(Action2Param3);
          op.WriteFieldEnd();
        }
        if (this.__isset.Action3) {
          field.Name = "Action3";
          field.Type = TType.I32;
          field.ID = 13;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Action3);
          op.WriteFieldEnd();
        }
        if (this.__isset.Action3Param1) {
          field.Name = "Action3Param1";
          field.Type = TType.I32;
          field.ID = 14;
          op.WriteFieldBegin(field);
          op.WriteI32(Action3Param1);
          op.WriteFieldEnd();
        }
        if (this.__isset.Action3Param2) {
          field.Name = "Action3Param2";
          field.Type = TType.I32;
          field.ID = 15;
          op.WriteFieldBegin(field);
          op.WriteI32(Action3Param2);
          op.WriteFieldEnd();
        }
        if (this.__isset.Action3Param3) {
          field.Name = "Action3Param3";
          field.Type = TType.I32;
          field.ID = 16;
          op.WriteFieldBegin(field);
          op.WriteI32(Action3Param3);
          op.WriteFieldEnd();
        }
        if ((this.__isset.Script) && (Script != null))
        {
          // IsNullOrEmpty drops an empty Script as well as a null one, so in either case no field
          // 17 is written.
          if(!String.IsNullOrEmpty(Script)) {
            field.Name = "Script";
            field.Type = TType.String;
            field.ID = 17;
            op.WriteFieldBegin(field);
            op.WriteString(Script);
            op.WriteFieldEnd();
          }
        }
        if (this.__isset.Exp) {
          field.Name = "Exp";
          field.Type = TType.I16;
          field.ID = 18;
          op.WriteFieldBegin(field);
          op.WriteI16(Exp);
          op.WriteFieldEnd();
        }
        if (this.__isset.Coin) {
          field.Name = "Coin";
          field.Type = TType.I16;
          field.ID = 19;
          op.WriteFieldBegin(field);
          op.WriteI16(Coin);
          op.WriteFieldEnd();
        }
        if (this.__isset.Crystal) {
          field.Name = "Crystal";
          field.Type = TType.I16;
          field.ID = 20;
          op.WriteFieldBegin(field);
          op.WriteI16(Crystal);
          op.WriteFieldEnd();
        }
        if ((this.__isset.EquipmentReward) && (EquipmentReward != null))
        {
          if(EquipmentReward.Count > 0) {
            field.Name = "EquipmentReward";
            field.Type = TType.List;
            field.ID = 21;
            op.WriteFieldBegin(field);
            {
              // Elements are declared as Struct and each one writes itself through
              // RewardItem.Write. Count is taken once for the header, and changing the list during
              // the foreach makes the enumerator throw.
              op.WriteListBegin(new TList(TType.Struct, EquipmentReward.Count));
              foreach (RewardItem _iter19 in EquipmentReward)
              {
                _iter19.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        if ((this.__isset.FurnitureReward) && (FurnitureReward != null))
        {
          if(FurnitureReward.Count > 0) {
            field.Name = "FurnitureReward";
            field.Type = TType.List;
            field.ID = 22;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, FurnitureReward.Count));
              foreach (RewardItem _iter20 in FurnitureReward)
              {
                _iter20.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        if ((this.__isset.StuffReward) && (StuffReward != null))
        {
          if(StuffReward.Count > 0) {
            field.Name = "StuffReward";
            field.Type = TType.List;
            field.ID = 23;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, StuffReward.Count));
              foreach (RewardItem _iter21 in StuffReward)
              {
                _iter21.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        if ((this.__isset.ArtifactReward) && (ArtifactReward != null))
        {
          if(ArtifactReward.Count > 0) {
            field.Name = "ArtifactReward";
            field.Type = TType.List;
            field.ID = 24;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, ArtifactReward.Count));
              foreach (RewardItem _iter22 in ArtifactReward)
              {
                _iter22.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        // Written whenever the flag is set, including a false value; only a never-assigned
        // QuestOpenType is left out.
        if (this.__isset.QuestOpenType) {
          field.Name = "QuestOpenType";
          field.Type = TType.Bool;
          field.ID = 25;
          op.WriteFieldBegin(field);
          op.WriteBool(QuestOpenType);
          op.WriteFieldEnd();
        }
        if (this.__isset.Heart) {
          field.Name = "Heart";
          field.Type = TType.I16;
          field.ID = 26;
          op.WriteFieldBegin(field);
          op.WriteI16(Heart);
          op.WriteFieldEnd();
        }
        if ((this.__isset.TicketReward) && (TicketReward != null))
        {
          if(TicketReward.Count > 0) {
            field.Name = "TicketReward";
            field.Type = TType.List;
            field.ID = 27;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, TicketReward.Count));
              foreach (RewardItem _iter23 in TicketReward)
              {
                _iter23.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        // The stop marker ends the field sequence. Read's loop breaks only on it, so without it a
        // reader would run past the struct.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// One flag per property, with the same names. A new property needs a flag here, a setter that
    /// raises it, a case in Read and a guarded block in Write.
    /// </summary>
    private struct Isset {
      public bool ID;
      public bool LevLimit;
      public bool PreQuest;
      public bool OpenNpcID;
      public bool Action1;
      public bool Action1Param1;
      public bool Action1Param2;
      public bool Action1Param3;
      public bool Action2;
      public bool Action2Param1;
      public bool Action2Param2;
      public bool Action2Param3;
      public bool Action3;
      public bool Action3Param1;
      public bool Action3Param2;
      public bool Action3Param3;
      public bool Script;
      public bool Exp;
      public bool Coin;
      public bool Crystal;
      public bool EquipmentReward;
      public bool FurnitureReward;
      public bool StuffReward;
      public bool ArtifactReward;
      public bool QuestOpenType;
      public bool Heart;
      public bool TicketReward;
    }
  }
}
