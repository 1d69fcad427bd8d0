/*
 * Holds one TimeOrder record of nine values and moves it to and from a Thrift protocol stream.
 * Each property setter stores its value and raises a matching flag in __isset. Write emits only
 * flagged fields, in ascending id order 1 to 7, then 9 and 10, and ends with a stop marker. Read
 * accepts fields in any order until that marker and assigns them through the same setters, so
 * every field it accepts becomes flagged. The two RewardItem fields are nested structs that read
 * and write themselves on the same protocol. Read never clears flags or values, so a reused
 * instance keeps whatever the input leaves out.
 */
using UnityEngine;

namespace QuavaRix
{
namespace Blueprint
{
/// <summary>
/// Lives in QuavaRix.Blueprint, apart from QuavaRix.TimeOrder, which writes the same struct name
/// "TimeOrder" with different fields; only the namespace tells the two classes apart in code.
/// </summary>
public class TimeOrder : Thrift.Protocol.TBase
  {
    private int _ID;
    private short _MinLevel;
    private short _MaxLevel;
    private int _NpcID;
    /// <summary>
    /// Null until assigned or read; Write leaves field 5 out while this is null, even if its flag
    /// is raised.
    /// </summary>
    private RewardItem _EquipmentReward;
    private RewardItem _FurnitureReward;
    private int _StringID;
    private int _Fame;
    private int _MainQuestID;

    public int ID
    {
      get
      {
        return _ID;
      }
      set
      {
        // Any assignment marks the field present, including 0, so Write will emit it; nothing in
        // this class lowers a flag once it is raised.
        __isset.ID = true;
        this._ID = value;
      }
    }

    public short MinLevel
    {
      get
      {
        return _MinLevel;
      }
      set
      {
        __isset.MinLevel = true;
        this._MinLevel = value;
      }
    }

    public short MaxLevel
    {
      get
      {
        return _MaxLevel;
      }
      set
      {
        __isset.MaxLevel = true;
        this._MaxLevel = value;
      }
    }

    public int NpcID
    {
      get
      {
        return _NpcID;
      }
      set
      {
        __isset.NpcID = true;
        this._NpcID = value;
      }
    }

    public RewardItem EquipmentReward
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

    public RewardItem FurnitureReward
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

    public int StringID
    {
      get
      {
        return _StringID;
      }
      set
      {
        __isset.StringID = true;
        this._StringID = value;
      }
    }

    public int Fame
    {
      get
      {
        return _Fame;
      }
      set
      {
        __isset.Fame = true;
        this._Fame = value;
      }
    }

    public int MainQuestID
    {
      get
      {
        return _MainQuestID;
      }
      set
      {
        __isset.MainQuestID = true;
        this._MainQuestID = value;
      }
    }


    public void Read (Thrift.Protocol.TProtocol ip)
    {
      // The depth counter goes up before any reading and comes down in finally, so it is restored
      // even when a read or a nested RewardItem.Read throws.
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          Thrift.Protocol.TField field = ip.ReadFieldBegin();
          // Only the Stop marker ends the loop; each other field header leads to exactly one read
          // or skip below.
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          // Cases match numeric field ids, not names; id 8 has no case and falls to the default
          // skip, like any other id this class does not list.
          switch (field.ID)
          {
            case 1:
              // A known id with an unexpected wire type is skipped, not converted; for example, an
              // ID sent as I64 leaves the ID property and its flag as they were.
              if (field.Type == Thrift.Protocol.TType.I32) {
                ID = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I16) {
                MinLevel = ip.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I16) {
                MaxLevel = ip.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                NpcID = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // A fresh RewardItem replaces any earlier one before its own Read consumes the
                // nested struct from the same stream.
                EquipmentReward = new RewardItem();
                EquipmentReward.Read(ip);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // Same pattern as EquipmentReward: the old FurnitureReward object is dropped, not
                // updated in place.
                FurnitureReward = new RewardItem();
                FurnitureReward.Read(ip);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.I32) {
                StringID = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Fame = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 10:
              if (field.Type == Thrift.Protocol.TType.I32) {
                MainQuestID = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              // Skip consumes the whole value of the given type, nested parts included, so the
              // next ReadFieldBegin starts on a field header.
              Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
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

    public void Write(Thrift.Protocol.TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("TimeOrder");
        op.WriteStructBegin(struc);
        // Each block writes only when its flag is set; an instance with no properties assigned
        // produces just the struct markers and a stop.
        if (__isset.ID) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "ID";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ID);
          op.WriteFieldEnd();
        }
        if (__isset.MinLevel) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "MinLevel";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(MinLevel);
          op.WriteFieldEnd();
        }
        if (__isset.MaxLevel) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "MaxLevel";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI16(MaxLevel);
          op.WriteFieldEnd();
        }
        if (__isset.NpcID) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "NpcID";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(NpcID);
          op.WriteFieldEnd();
        }
        // Both checks are needed: assigning null through the setter raises the flag, and calling
        // Write on a null reference would throw, so such a field is left out entirely.
        if (EquipmentReward != null && __isset.EquipmentReward) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "EquipmentReward";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 5;
          op.WriteFieldBegin(field);
          EquipmentReward.Write(op);
          op.WriteFieldEnd();
        }
        if (FurnitureReward != null && __isset.FurnitureReward) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "FurnitureReward";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 6;
          op.WriteFieldBegin(field);
          FurnitureReward.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.StringID) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "StringID";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteI32(StringID);
          op.WriteFieldEnd();
        }
        if (__isset.Fame) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "Fame";
          field.Type = Thrift.Protocol.TType.I32;
          // Fame goes out under id 9 to match case 9 in Read; reader and writer must agree on ids,
          // and property order does not matter.
          field.ID = 9;
          op.WriteFieldBegin(field);
          op.WriteI32(Fame);
          op.WriteFieldEnd();
        }
        if (__isset.MainQuestID) {
          Thrift.Protocol.TField field = new Thrift.Protocol.TField();
          field.Name = "MainQuestID";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 10;
          op.WriteFieldBegin(field);
          op.WriteI32(MainQuestID);
          op.WriteFieldEnd();
        }
        // This stop marker is what ends the while loop in Read; without it a reader would treat
        // the following bytes as another field header.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Value-type flags, all false for a new instance; each setter raises one, and Read raises them
    /// only through those setters.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool ID;
      public bool MinLevel;
      public bool MaxLevel;
      public bool NpcID;
      public bool EquipmentReward;
      public bool FurnitureReward;
      public bool StringID;
      public bool Fame;
      public bool MainQuestID;
    }
  }
}
}
