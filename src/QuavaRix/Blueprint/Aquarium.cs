/*
 * Holds one aquarium layout record and converts it to and from the Thrift wire format. Each of the
 * 23 values has a private backing field and a property whose setter also raises a matching flag in
 * the private Isset struct. Read walks the incoming struct field by field, matches each field ID
 * and wire type, and assigns through the properties, so every value it accepts is also flagged.
 * Write emits only flagged values in ascending field ID order, then a stop marker. Nested values
 * (GrSize, Vector2f, MaterialItem, RewardItem) read and write themselves on the same protocol
 * between this struct's field markers.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix.Blueprint
{
  /// <summary>
  /// 水族馆布局
  /// </summary>
  public class Aquarium : TBase
  {
    /// <summary>
    /// Backing fields bypass the Isset flags. A value stored here directly, rather than through its
    /// property or Read, is left out by Write.
    /// </summary>
    private int _ID;
    private int _GroupID;
    private string _Exterior;
    private string _Interior;
    private string _BGM;
    private GrSize _Area;
    private Vector2f _PivotOffset;
    private sbyte _Grade;
    private short _LevLimit;
    private int _Price;
    private short _BuildTime;
    private short _SeaFishTank;
    private short _RiverFishTank;
    private int _Npc;
    private MaterialItem _Material1;
    private MaterialItem _Material2;
    private MaterialItem _Material3;
    private int _FieldPointLimit;
    private int _CoinLimit;
    private short _VisitorMin;
    private short _VisitorMax;
    private int _BundleNumber;
    private RewardItem _HelperTicketReward;
    /// <summary>
    /// Records which fields were assigned. Being a struct, it starts with every flag false on a new
    /// Aquarium, and nothing in this class ever clears a flag once set.
    /// </summary>
    private Isset __isset;
    public int ID
    {
      get
      {
        return _ID;
      }
      set
      {
        // The flag is raised for any assignment, including the default. Setting ID = 0 explicitly
        // still makes Write emit field 1 with value 0, while a never-assigned ID is omitted.
        __isset.ID = true;
        _ID = value;
      }
    }

    public int GroupID
    {
      get
      {
        return _GroupID;
      }
      set
      {
        __isset.GroupID = true;
        _GroupID = value;
      }
    }

    public string Exterior
    {
      get
      {
        return _Exterior;
      }
      set
      {
        // Assigning null or "" still raises the flag, but Write also requires a non-empty string,
        // so such a value is not emitted at all.
        __isset.Exterior = true;
        _Exterior = value;
      }
    }

    public string Interior
    {
      get
      {
        return _Interior;
      }
      set
      {
        __isset.Interior = true;
        _Interior = value;
      }
    }

    public string BGM
    {
      get
      {
        return _BGM;
      }
      set
      {
        __isset.BGM = true;
        _BGM = value;
      }
    }

    /// <summary>
    /// 地块
    /// </summary>
    public GrSize Area
    {
      get
      {
        return _Area;
      }
      set
      {
        // For struct-typed properties the flag is raised even when the value is null. Write's null
        // check is what keeps a null Area off the wire.
        __isset.Area = true;
        _Area = value;
      }
    }

    /// <summary>
    /// 图片渲染中心偏移量，每格单位为100
    /// </summary>
    public Vector2f PivotOffset
    {
      get
      {
        return _PivotOffset;
      }
      set
      {
        __isset.PivotOffset = true;
        _PivotOffset = value;
      }
    }

    /// <summary>
    /// 品阶
    /// </summary>
    public sbyte Grade
    {
      get
      {
        return _Grade;
      }
      set
      {
        __isset.Grade = true;
        _Grade = value;
      }
    }

    /// <summary>
    /// 等级限制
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
        _LevLimit = value;
      }
    }

    /// <summary>
    /// 费用
    /// </summary>
    public int Price
    {
      get
      {
        return _Price;
      }
      set
      {
        __isset.Price = true;
        _Price = value;
      }
    }

    /// <summary>
    /// 建造周期
    /// </summary>
    public short BuildTime
    {
      get
      {
        return _BuildTime;
      }
      set
      {
        __isset.BuildTime = true;
        _BuildTime = value;
      }
    }

    /// <summary>
    /// 每个类型海洋的数量
    /// </summary>
    public short SeaFishTank
    {
      get
      {
        return _SeaFishTank;
      }
      set
      {
        __isset.SeaFishTank = true;
        _SeaFishTank = value;
      }
    }

    /// <summary>
    /// 每种类型河川的数量
    /// </summary>
    public short RiverFishTank
    {
      get
      {
        return _RiverFishTank;
      }
      set
      {
        __isset.RiverFishTank = true;
        _RiverFishTank = value;
      }
    }

    /// <summary>
    /// 默认解锁的NPC
    /// </summary>
    public int Npc
    {
      get
      {
        return _Npc;
      }
      set
      {
        __isset.Npc = true;
        _Npc = value;
      }
    }

    /// <summary>
    /// 建筑材料1
    /// </summary>
    public MaterialItem Material1
    {
      get
      {
        return _Material1;
      }
      set
      {
        __isset.Material1 = true;
        _Material1 = value;
      }
    }

    /// <summary>
    /// 建筑材料2
    /// </summary>
    public MaterialItem Material2
    {
      get
      {
        return _Material2;
      }
      set
      {
        __isset.Material2 = true;
        _Material2 = value;
      }
    }

    /// <summary>
    /// 建筑材料3
    /// </summary>
    public MaterialItem Material3
    {
      get
      {
        return _Material3;
      }
      set
      {
        __isset.Material3 = true;
        _Material3 = value;
      }
    }

    /// <summary>
    /// 玩家智力值上限
    /// </summary>
    public int FieldPointLimit
    {
      get
      {
        return _FieldPointLimit;
      }
      set
      {
        __isset.FieldPointLimit = true;
        _FieldPointLimit = value;
      }
    }

    /// <summary>
    /// 玩家贸易点上限
    /// </summary>
    public int CoinLimit
    {
      get
      {
        return _CoinLimit;
      }
      set
      {
        __isset.CoinLimit = true;
        _CoinLimit = value;
      }
    }

    /// <summary>
    /// 每周随机来客的最小值
    /// </summary>
    public short VisitorMin
    {
      get
      {
        return _VisitorMin;
      }
      set
      {
        __isset.VisitorMin = true;
        _VisitorMin = value;
      }
    }

    /// <summary>
    /// 每周随机来客的最大值
    /// </summary>
    public short VisitorMax
    {
      get
      {
        return _VisitorMax;
      }
      set
      {
        __isset.VisitorMax = true;
        _VisitorMax = value;
      }
    }

    /// <summary>
    /// 限定道具展览销售数量
    /// </summary>
    public int BundleNumber
    {
      get
      {
        return _BundleNumber;
      }
      set
      {
        __isset.BundleNumber = true;
        _BundleNumber = value;
      }
    }

    /// <summary>
    /// 帮助券奖励
    /// </summary>
    public RewardItem HelperTicketReward
    {
      get
      {
        return _HelperTicketReward;
      }
      set
      {
        __isset.HelperTicketReward = true;
        _HelperTicketReward = value;
      }
    }

    /// <summary>
    /// Fields missing from the input keep whatever value and flag the object already had, because
    /// nothing is reset first. Reading into a reused instance therefore merges the new data over
    /// the old.
    /// </summary>
    public void Read (TProtocol ip)
    {
      // Counts nesting depth on the protocol, since nested structs call Read on the same protocol.
      // The finally block restores the count even when a read throws partway through.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          // A Stop field ends the struct. The loop exits before ReadFieldEnd, so ReadFieldEnd is
          // never called for the stop marker.
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // Each known ID is accepted only with its expected wire type. For example, field 1
              // arriving as a String is skipped whole, and ID keeps its prior value and flag.
              if (field.Type == TType.I32) {
                ID = ip.ReadI32();
              } else { 
                // Skipping consumes the mismatched value in full, so the next ReadFieldBegin
                // starts at the following field instead of inside this one.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                GroupID = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.String) {
                Exterior = ip.ReadString();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.String) {
                Interior = ip.ReadString();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.String) {
                BGM = ip.ReadString();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.Struct) {
                // A new GrSize is created and assigned before its contents are read, so the flag
                // is already set. If Area.Read throws, Area remains a partly filled instance.
                Area = new GrSize();
                Area.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.Struct) {
                // Like Area, the offset is replaced by a fresh instance rather than reusing any
                // existing one. Per its doc comment, each grid unit is 100 in this value.
                PivotOffset = new Vector2f();
                PivotOffset.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.Byte) {
                // The Byte wire type carries a signed 8-bit value, so Grade can only hold -128 to
                // 127.
                Grade = ip.ReadByte();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == TType.I16) {
                LevLimit = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 10:
              if (field.Type == TType.I32) {
                Price = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 11:
              if (field.Type == TType.I16) {
                BuildTime = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 12:
              if (field.Type == TType.I16) {
                SeaFishTank = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 13:
              if (field.Type == TType.I16) {
                RiverFishTank = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 14:
              if (field.Type == TType.I32) {
                Npc = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 15:
              if (field.Type == TType.Struct) {
                // The three material slots are independent fields (15, 16 and 17). Any of them may
                // be absent from the input and then stays null on a new instance.
                Material1 = new MaterialItem();
                Material1.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 16:
              if (field.Type == TType.Struct) {
                Material2 = new MaterialItem();
                Material2.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 17:
              if (field.Type == TType.Struct) {
                Material3 = new MaterialItem();
                Material3.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 18:
              if (field.Type == TType.I32) {
                FieldPointLimit = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 19:
              if (field.Type == TType.I32) {
                CoinLimit = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 20:
              if (field.Type == TType.I16) {
                // VisitorMin and VisitorMax are read independently. No check here keeps VisitorMin
                // at or below VisitorMax.
                VisitorMin = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 21:
              if (field.Type == TType.I16) {
                VisitorMax = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 22:
              if (field.Type == TType.I32) {
                BundleNumber = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 23:
              if (field.Type == TType.Struct) {
                // HelperTicketReward is the highest known ID (23). Anything numbered above it
                // falls to the default branch.
                HelperTicketReward = new RewardItem();
                HelperTicketReward.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              // An unknown ID, such as 24, is skipped including any nested content. This keeps
              // later fields aligned and lets input carry fields this class does not know.
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // Called after every non-stop field, whether it was read or skipped, to keep begin/end
          // calls paired for the protocol.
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
    /// Fields are written in ascending ID order, from 1 to 23. Value-type fields are emitted
    /// whenever flagged, while strings and structs are emitted only when flagged and also non-empty
    /// or non-null.
    /// </summary>
    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        // The struct name is passed to the protocol, but Read identifies fields only by ID and
        // wire type, never by name.
        TStruct struc = new TStruct("Aquarium");
        op.WriteStructBegin(struc);
        // One TField instance is reused for every field. Each block overwrites Name, Type and ID
        // before WriteFieldBegin, so nothing carries over from the previous field.
        TField field = new TField();
        if (__isset.ID) {
          field.Name = "ID";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ID);
          op.WriteFieldEnd();
        }
        if (__isset.GroupID) {
          field.Name = "GroupID";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(GroupID);
          op.WriteFieldEnd();
        }
        // An Exterior set to "" is flagged but omitted. A reader of this output sees field 3 as
        // absent and keeps its own Exterior value.
        if (!string.IsNullOrEmpty(Exterior) && __isset.Exterior) {
          field.Name = "Exterior";
          field.Type = TType.String;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteString(Exterior);
          op.WriteFieldEnd();
        }
        if (!string.IsNullOrEmpty(Interior) && __isset.Interior) {
          field.Name = "Interior";
          field.Type = TType.String;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteString(Interior);
          op.WriteFieldEnd();
        }
        if (!string.IsNullOrEmpty(BGM) && __isset.BGM) {
          field.Name = "BGM";
          field.Type = TType.String;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteString(BGM);
          op.WriteFieldEnd();
        }
        // Both conditions must hold. A flagged null Area is skipped here rather than passed to
        // Area.Write.
        if (Area != null && __isset.Area) {
          field.Name = "Area";
          field.Type = TType.Struct;
          field.ID = 6;
          op.WriteFieldBegin(field);
          // The nested struct writes its own begin, fields, stop marker and end between this
          // field's WriteFieldBegin and WriteFieldEnd.
          Area.Write(op);
          op.WriteFieldEnd();
        }
        if (PivotOffset != null && __isset.PivotOffset) {
          field.Name = "PivotOffset";
          field.Type = TType.Struct;
          field.ID = 7;
          op.WriteFieldBegin(field);
          PivotOffset.Write(op);
          op.WriteFieldEnd();
        }
        // Grade is written whenever flagged, so an explicit 0 is sent while an unset Grade is not.
        if (__isset.Grade) {
          field.Name = "Grade";
          field.Type = TType.Byte;
          field.ID = 8;
          op.WriteFieldBegin(field);
          op.WriteByte(Grade);
          op.WriteFieldEnd();
        }
        if (__isset.LevLimit) {
          field.Name = "LevLimit";
          field.Type = TType.I16;
          field.ID = 9;
          op.WriteFieldBegin(field);
          op.WriteI16(LevLimit);
          op.WriteFieldEnd();
        }
        if (__isset.Price) {
          field.Name = "Price";
          field.Type = TType.I32;
          field.ID = 10;
          op.WriteFieldBegin(field);
          op.WriteI32(Price);
          op.WriteFieldEnd();
        }
        if (__isset.BuildTime) {
          field.Name = "BuildTime";
          field.Type = TType.I16;
          field.ID = 11;
          op.WriteFieldBegin(field);
          op.WriteI16(BuildTime);
          op.WriteFieldEnd();
        }
        if (__isset.SeaFishTank) {
          field.Name = "SeaFishTank";
          field.Type = TType.I16;
          field.ID = 12;
          op.WriteFieldBegin(field);
          op.WriteI16(SeaFishTank);
          op.WriteFieldEnd();
        }
        if (__isset.RiverFishTank) {
          field.Name = "RiverFishTank";
          field.Type = TType.I16;
          field.ID = 13;
          op.WriteFieldBegin(field);
          op.WriteI16(RiverFishTank);
          op.WriteFieldEnd();
        }
        if (__isset.Npc) {
          field.Name = "Npc";
          field.Type = TType.I32;
          field.ID = 14;
          op.WriteFieldBegin(field);
          op.WriteI32(Npc);
          op.WriteFieldEnd();
        }
        // Each material slot is checked on its own. For example, Material1 and Material3 set with
        // Material2 null yields fields 15 and 17 only.
        if (Material1 != null && __isset.Material1) {
          field.Name = "Material1";
          field.Type = TType.Struct;
          field.ID = 15;
          op.WriteFieldBegin(field);
          Material1.Write(op);
          op.WriteFieldEnd();
        }
        if (Material2 != null && __isset.Material2) {
          field.Name = "Material2";
          field.Type = TType.Struct;
          field.ID = 16;
          op.WriteFieldBegin(field);
          Material2.Write(op);
          op.WriteFieldEnd();
        }
        if (Material3 != null && __isset.Material3) {
          field.Name = "Material3";
          field.Type = TType.Struct;
          field.ID = 17;
          op.WriteFieldBegin(field);
          Material3.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.FieldPointLimit) {
          field.Name = "FieldPointLimit";
          field.Type = TType.I32;
          field.ID = 18;
          op.WriteFieldBegin(field);
          op.WriteI32(FieldPointLimit);
          op.WriteFieldEnd();
        }
        if (__isset.CoinLimit) {
          field.Name = "CoinLimit";
          field.Type = TType.I32;
          field.ID = 19;
          op.WriteFieldBegin(field);
          op.WriteI32(CoinLimit);
          op.WriteFieldEnd();
        }
        if (__isset.VisitorMin) {
          field.Name = "VisitorMin";
          field.Type = TType.I16;
          field.ID = 20;
          op.WriteFieldBegin(field);
          op.WriteI16(VisitorMin);
          op.WriteFieldEnd();
        }
        // VisitorMax is written as a 16-bit value, matching the I16 type Read expects for field
        // 21; a type mismatch would make the reader skip it.
        if (__isset.VisitorMax) {
          field.Name = "VisitorMax";
          field.Type = TType.I16;
          field.ID = 21;
          op.WriteFieldBegin(field);
          op.WriteI16(VisitorMax);
          op.WriteFieldEnd();
        }
        if (__isset.BundleNumber) {
          field.Name = "BundleNumber";
          field.Type = TType.I32;
          field.ID = 22;
          op.WriteFieldBegin(field);
          op.WriteI32(BundleNumber);
          op.WriteFieldEnd();
        }
        // The reward struct follows the same rule as the other nested values: it needs both a
        // non-null value and a raised flag.
        if (HelperTicketReward != null && __isset.HelperTicketReward) {
          field.Name = "HelperTicketReward";
          field.Type = TType.Struct;
          field.ID = 23;
          op.WriteFieldBegin(field);
          HelperTicketReward.Write(op);
          op.WriteFieldEnd();
        }
        // The stop marker is what ends Read's field loop. Without it, a reader would treat
        // whatever bytes follow as more fields.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// One flag per property, 23 in all, each named after the property whose setter raises it.
    /// Write consults these flags, while Read only raises them through the setters.
    /// </summary>
    private struct Isset {
      public bool ID;
      public bool GroupID;
      public bool Exterior;
      public bool Interior;
      public bool BGM;
      public bool Area;
      public bool PivotOffset;
      public bool Grade;
      public bool LevLimit;
      public bool Price;
      public bool BuildTime;
      public bool SeaFishTank;
      public bool RiverFishTank;
      public bool Npc;
      public bool Material1;
      public bool Material2;
      public bool Material3;
      public bool FieldPointLimit;
      public bool CoinLimit;
      public bool VisitorMin;
      public bool VisitorMax;
      public bool BundleNumber;
      public bool HelperTicketReward;
    }
  }
}
