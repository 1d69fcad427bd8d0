/*
 * Holds a FarmResult value and eight lists of change records, and converts them to and from a
 * Thrift struct whose field IDs run from 1 to 9. Each property setter records in __isset that the
 * field was assigned. Write uses those flags to decide which fields to emit, and also skips any
 * list that is null or empty. Read fills the object through the same setters, so whatever it reads
 * is flagged and would be written back out. Nested records are read and written by their own Read
 * and Write methods.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class FarmCropCollectAck : AckBase, TBase
  {
    /// <summary>
    /// Read fills this by casting a wire int to FarmResult with no range check, so a number that
    /// matches no named value is kept as received.
    /// </summary>
    private FarmResult _Result;
    /// <summary>
    /// Each list stays null until its setter or Read assigns it; Write treats a null list and an
    /// empty list the same and omits the field.
    /// </summary>
    private List<FarmChangeBase> _FarmChangeList;
    private List<AvatarLevelChangeBase> _LevelChangeList;
    private List<BingoChangeBase> _BingoChangeList;
    private List<BarnChangeBase> _BarnChangeList;
    private List<SiloChangeBase> _SiloChangeList;
    private List<MainQuestChangeBase> _MainQuestChangeList;
    private List<AchievementChangeBase> _AchievementChangeList;
    private List<SkillChangeBase> _SkillChangeList;
    /// <summary>
    /// Tracks which properties have been assigned. Isset is a struct, so a new instance starts with
    /// every flag false and Write sends nothing but the Stop marker.
    /// </summary>
    private FarmCropCollectAck.Isset __isset;

    public FarmCropCollectAck()
    {
    }

    public FarmResult Result
    {
      get
      {
        return this._Result;
      }
      set
      {
        // Any assignment marks Result for Write, including the enum's zero value, so an explicit
        // zero is sent while a never-assigned Result is not.
        this.__isset.Result = true;
        this._Result = value;
      }
    }

    public List<FarmChangeBase> FarmChangeList
    {
      get
      {
        return this._FarmChangeList;
      }
      set
      {
        // Assigning null or an empty list still sets the flag, but Write's null and Count checks
        // leave the field out, so a receiver then reads FarmChangeList as null.
        this.__isset.FarmChangeList = true;
        this._FarmChangeList = value;
      }
    }

    public List<AvatarLevelChangeBase> LevelChangeList
    {
      get
      {
        return this._LevelChangeList;
      }
      set
      {
        this.__isset.LevelChangeList = true;
        this._LevelChangeList = value;
      }
    }

    public List<BingoChangeBase> BingoChangeList
    {
      get
      {
        return this._BingoChangeList;
      }
      set
      {
        this.__isset.BingoChangeList = true;
        this._BingoChangeList = value;
      }
    }

    public List<BarnChangeBase> BarnChangeList
    {
      get
      {
        return this._BarnChangeList;
      }
      set
      {
        this.__isset.BarnChangeList = true;
        this._BarnChangeList = value;
      }
    }

    public List<SiloChangeBase> SiloChangeList
    {
      get
      {
        return this._SiloChangeList;
      }
      set
      {
        this.__isset.SiloChangeList = true;
        this._SiloChangeList = value;
      }
    }

    public List<MainQuestChangeBase> MainQuestChangeList
    {
      get
      {
        return this._MainQuestChangeList;
      }
      set
      {
        this.__isset.MainQuestChangeList = true;
        this._MainQuestChangeList = value;
      }
    }

    public List<AchievementChangeBase> AchievementChangeList
    {
      get
      {
        return this._AchievementChangeList;
      }
      set
      {
        this.__isset.AchievementChangeList = true;
        this._AchievementChangeList = value;
      }
    }

    public List<SkillChangeBase> SkillChangeList
    {
      get
      {
        return this._SkillChangeList;
      }
      set
      {
        this.__isset.SkillChangeList = true;
        this._SkillChangeList = value;
      }
    }

    /// <summary>
    /// Reads field headers until a Stop field and assigns each recognised field through its
    /// property setter. Fields that do not appear in the input keep their current values, so
    /// reading into a reused instance can leave earlier data in place.
    /// </summary>
    public void Read(TProtocol ip)
    {
      // Lets the protocol count how deeply structs are nested while reading; the finally block
      // decrements the count even when a read throws partway through.
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          TField tfield = ip.ReadFieldBegin();
          if (tfield.Type == TType.Stop)
            break;
          // Dispatch is by numeric field ID and not by name, so these cases must use the same IDs
          // that Write assigns.
          switch (tfield.ID)
          {
            case 1:
              // A known ID that arrives with an unexpected wire type is skipped rather than
              // misread, which keeps the stream aligned for the next field header.
              if (tfield.Type == TType.I32)
              {
                this.Result = (FarmResult) ip.ReadI32();
                break;
              }
              TProtocolUtil.Skip(ip, tfield.Type);
              break;
            case 2:
              if (tfield.Type == TType.List)
              {
                // A new list is created each time field 2 appears, so a repeated field replaces
                // the earlier list instead of adding to it. Example: a list header with count 3
                // runs the loop three times, and each element reads its own nested struct through
                // FarmChangeBase.Read.
                this.FarmChangeList = new List<FarmChangeBase>();
                TList tlist = ip.ReadListBegin();
                for (int index = 0; index < tlist.Count; ++index)
                {
                  FarmChangeBase farmChangeBase = new FarmChangeBase();
                  farmChangeBase.Read(ip);
                  this.FarmChangeList.Add(farmChangeBase);
                }
                // The list end is read before ReadFieldEnd, which reverses the order of the
                // ReadFieldBegin and ReadListBegin calls.
                ip.ReadListEnd();
                break;
              }
              TProtocolUtil.Skip(ip, tfield.Type);
              break;
            case 3:
              if (tfield.Type == TType.List)
              {
                this.LevelChangeList = new List<AvatarLevelChangeBase>();
                TList tlist = ip.ReadListBegin();
                for (int index = 0; index < tlist.Count; ++index)
                {
                  AvatarLevelChangeBase levelChangeBase = new AvatarLevelChangeBase();
                  levelChangeBase.Read(ip);
                  this.LevelChangeList.Add(levelChangeBase);
                }
                ip.ReadListEnd();
                break;
              }
              TProtocolUtil.Skip(ip, tfield.Type);
              break;
            case 4:
              if (tfield.Type == TType.List)
              {
                this.BingoChangeList = new List<BingoChangeBase>();
                TList tlist = ip.ReadListBegin();
                for (int index = 0; index < tlist.Count; ++index)
                {
                  BingoChangeBase bingoChangeBase = new BingoChangeBase();
                  bingoChangeBase.Read(ip);
                  this.BingoChangeList.Add(bingoChangeBase);
                }
                ip.ReadListEnd();
                break;
              }
              TProtocolUtil.Skip(ip, tfield.Type);
              break;
            case 5:
              if (tfield.Type == TType.List)
              {
                this.BarnChangeList = new List<BarnChangeBase>();
                TList tlist = ip.ReadListBegin();
                for (int index = 0; index < tlist.Count; ++index)
                {
                  BarnChangeBase barnChangeBase = new BarnChangeBase();
                  barnChangeBase.Read(ip);
                  this.BarnChangeList.Add(barnChangeBase);
                }
                ip.ReadListEnd();
                break;
              }
              TProtocolUtil.Skip(ip, tfield.Type);
              break;
            case 6:
              if (tfield.Type == TType.List)
              {
                this.SiloChangeList = new List<SiloChangeBase>();
                TList tlist = ip.ReadListBegin();
                for (int index = 0; index < tlist.Count; ++index)
                {
                  SiloChangeBase siloChangeBase = new SiloChangeBase();
                  siloChangeBase.Read(ip);
                  this.SiloChangeList.Add(siloChangeBase);
                }
                ip.ReadListEnd();
                break;
              }
              TProtocolUtil.Skip(ip, tfield.Type);
              break;
            case 7:
              if (tfield.Type == TType.List)
              {
                this.MainQuestChangeList = new List<MainQuestChangeBase>();
                TList tlist = ip.ReadListBegin();
                for (int index = 0; index < tlist.Count; ++index)
                {
                  MainQuestChangeBase mainQuestChangeBase = new MainQuestChangeBase();
                  mainQuestChangeBase.Read(ip);
                  this.MainQuestChangeList.Add(mainQuestChangeBase);
                }
                ip.ReadListEnd();
                break;
              }
              TProtocolUtil.Skip(ip, tfield.Type);
              break;
            case 8:
              if (tfield.Type == TType.List)
              {
                this.AchievementChangeList = new List<AchievementChangeBase>();
                TList tlist = ip.ReadListBegin();
                for (int index = 0; index < tlist.Count; ++index)
                {
                  AchievementChangeBase achievementChangeBase = new AchievementChangeBase();
                  achievementChangeBase.Read(ip);
                  this.AchievementChangeList.Add(achievementChangeBase);
                }
                ip.ReadListEnd();
                break;
              }
              TProtocolUtil.Skip(ip, tfield.Type);
              break;
            case 9:
              if (tfield.Type == TType.List)
              {
                this.SkillChangeList = new List<SkillChangeBase>();
                TList tlist = ip.ReadListBegin();
                for (int index = 0; index < tlist.Count; ++index)
                {
                  SkillChangeBase skillChangeBase = new SkillChangeBase();
                  skillChangeBase.Read(ip);
                  this.SkillChangeList.Add(skillChangeBase);
                }
                ip.ReadListEnd();
                break;
              }
              TProtocolUtil.Skip(ip, tfield.Type);
              break;
            // Unknown IDs are skipped whole, value included, so reading continues at the next
            // field header.
            default:
              TProtocolUtil.Skip(ip, tfield.Type);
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

    /// <summary>
    /// Emits fields in ID order from 1 to 9. Each field needs its flag set, and a list also needs
    /// to be non-null and non-empty. Example: setting BingoChangeList to a new empty list sets the
    /// flag, but Count 0 means no field 4 is written, so a reader of the output leaves
    /// BingoChangeList null.
    /// </summary>
    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        // The struct name is passed to the protocol; Thrift's binary and compact encodings
        // identify fields only by ID and type.
        TStruct struc = new TStruct("FarmCropCollectAck");
        op.WriteStructBegin(struc);
        if (this.__isset.Result)
        {
          TField field = new TField();
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = (short) 1;
          op.WriteFieldBegin(field);
          // The enum goes out as its underlying int, which matches the I32 type that Read checks
          // for field 1.
          op.WriteI32((int) this.Result);
          op.WriteFieldEnd();
        }
        if (this.__isset.FarmChangeList && this.FarmChangeList != null && this.FarmChangeList.Count != 0)
        {
          TField field = new TField();
          field.Name = "FarmChangeList";
          field.Type = TType.List;
          field.ID = (short) 2;
          op.WriteFieldBegin(field);
          // The header carries the count taken before iterating, and the list must not change
          // during the foreach, since modifying a List<T> while enumerating it throws.
          op.WriteListBegin(new TList(TType.Struct, this.FarmChangeList.Count));
          foreach (FarmChangeBase farmChange in this.FarmChangeList)
            farmChange.Write(op);
          op.WriteListEnd();
          op.WriteFieldEnd();
        }
        if (this.__isset.LevelChangeList && this.LevelChangeList != null && this.LevelChangeList.Count != 0)
        {
          TField field = new TField();
          field.Name = "LevelChangeList";
          field.Type = TType.List;
          field.ID = (short) 3;
          op.WriteFieldBegin(field);
          op.WriteListBegin(new TList(TType.Struct, this.LevelChangeList.Count));
          foreach (AvatarLevelChangeBase levelChangeBase in this.LevelChangeList)
            levelChangeBase.Write(op);
          op.WriteListEnd();
          op.WriteFieldEnd();
        }
        if (this.__isset.BingoChangeList && this.BingoChangeList != null && this.BingoChangeList.Count != 0)
        {
          TField field = new TField();
          field.Name = "BingoChangeList";
          field.Type = TType.List;
          field.ID = (short) 4;
          op.WriteFieldBegin(field);
          op.WriteListBegin(new TList(TType.Struct, this.BingoChangeList.Count));
          foreach (BingoChangeBase bingoChangeBase in this.BingoChangeList)
            bingoChangeBase.Write(op);
          op.WriteListEnd();
          op.WriteFieldEnd();
        }
        if (this.__isset.BarnChangeList && this.BarnChangeList != null && this.BarnChangeList.Count != 0)
        {
          TField field = new TField();
          field.Name = "BarnChangeList";
          field.Type = TType.List;
          field.ID = (short) 5;
          op.WriteFieldBegin(field);
          op.WriteListBegin(new TList(TType.Struct, this.BarnChangeList.Count));
          foreach (BarnChangeBase barnChangeBase in this.BarnChangeList)
            barnChangeBase.Write(op);
          op.WriteListEnd();
          op.WriteFieldEnd();
        }
        if (this.__isset.SiloChangeList && this.SiloChangeList != null && this.SiloChangeList.Count != 0)
        {
          TField field = new TField();
          field.Name = "SiloChangeList";
          field.Type = TType.List;
          field.ID = (short) 6;
          op.WriteFieldBegin(field);
          op.WriteListBegin(new TList(TType.Struct, this.SiloChangeList.Count));
          foreach (SiloChangeBase siloChangeBase in this.SiloChangeList)
            siloChangeBase.Write(op);
          op.WriteListEnd();
          op.WriteFieldEnd();
        }
        if (this.__isset.MainQuestChangeList && this.MainQuestChangeList != null && this.MainQuestChangeList.Count != 0)
        {
          TField field = new TField();
          field.Name = "MainQuestChangeList";
          field.Type = TType.List;
          field.ID = (short) 7;
          op.WriteFieldBegin(field);
          op.WriteListBegin(new TList(TType.Struct, this.MainQuestChangeList.Count));
          foreach (MainQuestChangeBase questChangeBase in this.MainQuestChangeList)
            questChangeBase.Write(op);
          op.WriteListEnd();
          op.WriteFieldEnd();
        }
        if (this.__isset.AchievementChangeList && this.AchievementChangeList != null && this.AchievementChangeList.Count != 0)
        {
          TField field = new TField();
          field.Name = "AchievementChangeList";
          field.Type = TType.List;
          field.ID = (short) 8;
          op.WriteFieldBegin(field);
          op.WriteListBegin(new TList(TType.Struct, this.AchievementChangeList.Count));
          foreach (AchievementChangeBase achievementChangeBase in this.AchievementChangeList)
            achievementChangeBase.Write(op);
          op.WriteListEnd();
          op.WriteFieldEnd();
        }
        if (this.__isset.SkillChangeList && this.SkillChangeList != null && this.SkillChangeList.Count != 0)
        {
          TField field = new TField();
          field.Name = "SkillChangeList";
          field.Type = TType.List;
          field.ID = (short) 9;
          op.WriteFieldBegin(field);
          op.WriteListBegin(new TList(TType.Struct, this.SkillChangeList.Count));
          foreach (SkillChangeBase skillChangeBase in this.SkillChangeList)
            skillChangeBase.Write(op);
          op.WriteListEnd();
          op.WriteFieldEnd();
        }
        // The Stop marker is what ends the field loop in Read; without it the reader would treat
        // whatever follows as another field header.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Holds one flag per property. The flags are set only by the setters and are never cleared, so
    /// once a field has been assigned it stays eligible for Write.
    /// </summary>
    private struct Isset
    {
      public bool Result;
      public bool FarmChangeList;
      public bool LevelChangeList;
      public bool BingoChangeList;
      public bool BarnChangeList;
      public bool SiloChangeList;
      public bool MainQuestChangeList;
      public bool AchievementChangeList;
      public bool SkillChangeList;
    }
  }
}
