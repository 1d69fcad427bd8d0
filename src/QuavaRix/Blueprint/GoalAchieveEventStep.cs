/*
 * Holds one goal-event step and converts it to and from a Thrift protocol stream. The step carries
 * identifiers, a goal value, three integer amounts (Coin, Crystal, Heart) and six RewardItem
 * lists. Each property setter raises a matching flag in the private Isset struct, and Write checks
 * those flags so that only assigned fields are sent. Read matches incoming fields by numeric ID
 * and assigns through the same setters, so the flags reflect what was received; it hands each list
 * element to RewardItem.Read. Write emits flagged fields in ascending ID order and ends with the
 * stop marker that Read needs to leave its loop.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix.Blueprint
{
  /// <param name="ID">場合ID</param>
  /// <param name="Event">目標イベントID</param>
  /// <param name="Step">目標ステップ</param>
  /// <param name="GoalValue">目標値(カンストは0で表現して、実績達成を通知する必要がない目標には-1を入れる）</param>
  /// <param name="Coin">無料通貨</param>
  /// <param name="Crystal">有料通貨</param>
  /// <param name="Heart">Android用ハート</param>
  /// <param name="Stuff">素材</param>
  /// <param name="Equipment">装備品</param>
  /// <param name="Furniture">家具</param>
  /// <param name="Artifact">聖物</param>
  /// <param name="Specialty">特産品</param>
  /// <param name="Ticket">モンストチケット</param>
  public class GoalAchieveEventStep : TBase
  {
    /// <summary>
    /// Backing values start at their type defaults (0 for the numbers) until a setter or Read
    /// assigns them. A 0 read back here does not show whether it was ever sent; only the matching
    /// Isset flag records that.
    /// </summary>
    private int _ID;
    private int _Event;
    private short _Step;
    private int _GoalValue;
    private int _Coin;
    private int _Crystal;
    private int _Heart;
    /// <summary>
    /// The six reward lists start out null, not empty. Read allocates a list only when the stream
    /// carries that field with list type, so callers must null-check before iterating.
    /// </summary>
    private List<RewardItem> _Stuff;
    private List<RewardItem> _Equipment;
    private List<RewardItem> _Furniture;
    private List<RewardItem> _Artifact;
    private List<RewardItem> _Specialty;
    private List<RewardItem> _Ticket;

    /// <summary>
    /// Every property follows this pattern: the setter raises the Isset flag and then stores the
    /// value. Assigning the default (ID = 0) therefore still makes Write emit field 1, while an
    /// instance whose ID was never assigned writes nothing for it.
    /// </summary>
    public int ID
    {
      get
      {
        return _ID;
      }
      set
      {
        __isset.ID = true;
        this._ID = value;
      }
    }

    public int Event
    {
      get
      {
        return _Event;
      }
      set
      {
        __isset.Event = true;
        this._Event = value;
      }
    }

    public short Step
    {
      get
      {
        return _Step;
      }
      set
      {
        __isset.Step = true;
        this._Step = value;
      }
    }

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
    /// Assigning null or an empty list still raises the flag. Write also requires the list to be
    /// non-null and non-empty, so Stuff = null and Stuff = new List&lt;RewardItem&gt;() both leave
    /// field 8 out of the output.
    /// </summary>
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

    public List<RewardItem> Equipment
    {
      get
      {
        return _Equipment;
      }
      set
      {
        __isset.Equipment = true;
        this._Equipment = value;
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


    /// <summary>
    /// Holds one flag per field, all false in a fresh instance because the struct is
    /// default-initialised. Nothing here ever clears a flag, so once set it stays set for the life
    /// of the object, including across later Read calls.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool ID;
      public bool Event;
      public bool Step;
      public bool GoalValue;
      public bool Coin;
      public bool Crystal;
      public bool Heart;
      public bool Stuff;
      public bool Equipment;
      public bool Furniture;
      public bool Artifact;
      public bool Specialty;
      public bool Ticket;
    }

    /// <summary>
    /// Fills this instance from the protocol until a Stop field arrives. Fields absent from the
    /// stream keep the value and flag the object already had, so reading into a reused instance can
    /// mix old and new data; a fresh instance avoids that.
    /// </summary>
    public void Read (TProtocol ip)
    {
      // The depth counter is raised before any reading and lowered in the finally block. This
      // keeps it balanced even when a nested RewardItem.Read or the protocol throws partway
      // through.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          // A Stop header marks the end of the struct; apart from an exception, it is the only way
          // out of the loop.
          if (field.Type == TType.Stop) { 
            break;
          }
          // Dispatch is by numeric field ID, not by name, so these IDs must match the ones Write
          // assigns. Renaming a property is harmless, but changing an ID breaks compatibility with
          // data already encoded.
          switch (field.ID)
          {
            case 1:
              // A field whose ID matches but whose wire type differs, for example field 1 arriving
              // as a string, is skipped rather than converted. ID and its flag stay untouched.
              if (field.Type == TType.I32) {
                ID = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                Event = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              // Step is the only 16-bit field here, so an I32 arriving under ID 3 goes to the skip
              // branch instead of being narrowed.
              if (field.Type == TType.I16) {
                Step = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32) {
                GoalValue = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I32) {
                Coin = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I32) {
                Crystal = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.I32) {
                Heart = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              // Each list field builds a fresh list sized by the header count. A header of 3 runs
              // the loop three times, and each new RewardItem consumes its own struct from the
              // stream. A count of 0 yields an empty list whose flag is still set. If field 8
              // appeared twice, the second occurrence would replace the first list rather than
              // append to it.
              if (field.Type == TType.List) {
                {
                  Stuff = new List<RewardItem>();
                  TList _list0 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list0.Count; ++_i1)
                  {
                    RewardItem _elem2;
                    _elem2 = new RewardItem();
                    _elem2.Read(ip);
                    Stuff.Add(_elem2);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == TType.List) {
                {
                  Equipment = new List<RewardItem>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i4 = 0; _i4 < _list3.Count; ++_i4)
                  {
                    RewardItem _elem5;
                    _elem5 = new RewardItem();
                    _elem5.Read(ip);
                    Equipment.Add(_elem5);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 10:
              if (field.Type == TType.List) {
                {
                  Furniture = new List<RewardItem>();
                  TList _list6 = ip.ReadListBegin();
                  for (int _i7 = 0; _i7 < _list6.Count; ++_i7)
                  {
                    RewardItem _elem8;
                    _elem8 = new RewardItem();
                    _elem8.Read(ip);
                    Furniture.Add(_elem8);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 11:
              if (field.Type == TType.List) {
                {
                  Artifact = new List<RewardItem>();
                  TList _list9 = ip.ReadListBegin();
                  for (int _i10 = 0; _i10 < _list9.Count; ++_i10)
                  {
                    RewardItem _elem11;
                    _elem11 = new RewardItem();
                    _elem11.Read(ip);
                    Artifact.Add(_elem11);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 12:
              if (field.Type == TType.List) {
                {
                  Specialty = new List<RewardItem>();
                  TList _list12 = ip.ReadListBegin();
                  for (int _i13 = 0; _i13 < _list12.Count; ++_i13)
                  {
                    RewardItem _elem14;
                    _elem14 = new RewardItem();
                    _elem14.Read(ip);
                    Specialty.Add(_elem14);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 13:
              if (field.Type == TType.List) {
                {
                  Ticket = new List<RewardItem>();
                  TList _list15 = ip.ReadListBegin();
                  for (int _i16 = 0; _i16 < _list15.Count; ++_i16)
                  {
                    RewardItem _elem17;
                    _elem17 = new RewardItem();
                    _elem17.Read(ip);
                    Ticket.Add(_elem17);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Field IDs outside 1 to 13 are consumed by Skip together with any nested content, so
            // input carrying extra fields still decodes.
            default: 
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // ReadFieldEnd runs for every field, including skipped and mismatched ones, which is why
          // it sits outside the switch.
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
    /// Writes the struct header, then each assigned field in ID order, then a stop marker and the
    /// struct end. This is the layout Read expects.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("GoalAchieveEventStep");
        op.WriteStructBegin(struc);
        // A single TField is reused for every field: Name, Type and ID are overwritten before each
        // WriteFieldBegin. Any added field block must therefore set all three, or it inherits the
        // previous field's values.
        TField field = new TField();
        if (__isset.ID) {
          field.Name = "ID";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ID);
          op.WriteFieldEnd();
        }
        if (__isset.Event) {
          field.Name = "Event";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(Event);
          op.WriteFieldEnd();
        }
        if (__isset.Step) {
          field.Name = "Step";
          field.Type = TType.I16;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI16(Step);
          op.WriteFieldEnd();
        }
        if (__isset.GoalValue) {
          field.Name = "GoalValue";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(GoalValue);
          op.WriteFieldEnd();
        }
        if (__isset.Coin) {
          field.Name = "Coin";
          field.Type = TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI32(Coin);
          op.WriteFieldEnd();
        }
        if (__isset.Crystal) {
          field.Name = "Crystal";
          field.Type = TType.I32;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI32(Crystal);
          op.WriteFieldEnd();
        }
        if (__isset.Heart) {
          field.Name = "Heart";
          field.Type = TType.I32;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteI32(Heart);
          op.WriteFieldEnd();
        }
        // A list field is written only if it is non-null, flagged and holds at least one element.
        // An empty list is never written, so a receiver reading into a fresh instance sees null
        // rather than an empty list.
        if (Stuff != null && __isset.Stuff && Stuff.Count != 0) {
          field.Name = "Stuff";
          field.Type = TType.List;
          field.ID = 8;
          op.WriteFieldBegin(field);
          {
            // The header declares the element type as Struct and fixes the count before the
            // elements follow, so the list must not change while this loop runs. Each RewardItem
            // then writes its own struct.
            op.WriteListBegin(new TList(TType.Struct, Stuff.Count));
            foreach (RewardItem _iter18 in Stuff)
            {
              _iter18.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Equipment != null && __isset.Equipment && Equipment.Count != 0) {
          field.Name = "Equipment";
          field.Type = TType.List;
          field.ID = 9;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Equipment.Count));
            foreach (RewardItem _iter19 in Equipment)
            {
              _iter19.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Furniture != null && __isset.Furniture && Furniture.Count != 0) {
          field.Name = "Furniture";
          field.Type = TType.List;
          field.ID = 10;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Furniture.Count));
            foreach (RewardItem _iter20 in Furniture)
            {
              _iter20.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Artifact != null && __isset.Artifact && Artifact.Count != 0) {
          field.Name = "Artifact";
          field.Type = TType.List;
          field.ID = 11;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Artifact.Count));
            foreach (RewardItem _iter21 in Artifact)
            {
              _iter21.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Specialty != null && __isset.Specialty && Specialty.Count != 0) {
          field.Name = "Specialty";
          field.Type = TType.List;
          field.ID = 12;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Specialty.Count));
            foreach (RewardItem _iter22 in Specialty)
            {
              _iter22.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Ticket != null && __isset.Ticket && Ticket.Count != 0) {
          field.Name = "Ticket";
          field.Type = TType.List;
          field.ID = 13;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Ticket.Count));
            foreach (RewardItem _iter23 in Ticket)
            {
              _iter23.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The stop marker is required, because Read's loop ends only when it sees it.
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
