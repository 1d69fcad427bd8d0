/*
 * Defines a 13-field record that converts to and from the Thrift wire format. It holds an ID,
 * short-integer category, sort and day values, a month-set enum, three integer amounts and five
 * nested `RewardItem` structs. Setters raise per-field flags in `__isset`. `Write` emits only
 * flagged fields, and nested structs only when they are also non-null. `Read` decodes fields by ID
 * through the same setters, so anything it reads is flagged for a later `Write`, and it skips
 * unknown IDs or mismatched wire types.
 */
namespace QuavaRix.Blueprint
{
  using System;

  using Thrift.Protocol;
  public class AttendanceBasic : TBase {
    private int _ID;
    public int ID {
      get {
        return this._ID;
      }
      set {
        // Every setter here raises its flag before storing. Assigning 0 or false, or a value equal
        // to the default, still causes `Write` to emit the field.
        this.__isset.ID = true;
        this._ID = value;
      }
    }

    private short _EventCategory;
    public short EventCategory {
      get {
        return this._EventCategory;
      }
      set {
        this.__isset.EventCategory = true;
        this._EventCategory = value;
      }
    }

    private short _EventSort;
    public short EventSort {
      get {
        return this._EventSort;
      }
      set {
        this.__isset.EventSort = true;
        this._EventSort = value;
      }
    }

    private AttendanceBasicMonthSet _MonthSet;
    public AttendanceBasicMonthSet MonthSet {
      get {
        return this._MonthSet;
      }
      set {
        this.__isset.MonthSet = true;
        this._MonthSet = value;
      }
    }

    private short _Day;
    public short Day {
      get {
        return this._Day;
      }
      set {
        this.__isset.Day = true;
        this._Day = value;
      }
    }

    private int _Coin;
    public int Coin {
      get {
        return this._Coin;
      }
      set {
        this.__isset.Coin = true;
        this._Coin = value;
      }
    }

    private int _Crystal;
    public int Crystal {
      get {
        return this._Crystal;
      }
      set {
        this.__isset.Crystal = true;
        this._Crystal = value;
      }
    }

    private int _Heart;
    public int Heart {
      get {
        return this._Heart;
      }
      set {
        this.__isset.Heart = true;
        this._Heart = value;
      }
    }

    /// <summary>
    /// The five `RewardItem` properties share one rule. Each is written only when non-null and
    /// flagged, and `Read` replaces any existing object with a freshly decoded one.
    /// </summary>
    private RewardItem _Stuff;
    public RewardItem Stuff {
      get {
        return this._Stuff;
      }
      set {
        this.__isset.Stuff = true;
        this._Stuff = value;
      }
    }

    private RewardItem _Equipment;
    public RewardItem Equipment {
      get {
        return this._Equipment;
      }
      set {
        this.__isset.Equipment = true;
        this._Equipment = value;
      }
    }

    private RewardItem _Furniture;
    public RewardItem Furniture {
      get {
        return this._Furniture;
      }
      set {
        this.__isset.Furniture = true;
        this._Furniture = value;
      }
    }

    private RewardItem _Artifact;
    public RewardItem Artifact {
      get {
        return this._Artifact;
      }
      set {
        this.__isset.Artifact = true;
        this._Artifact = value;
      }
    }

    private RewardItem _Ticket;
    public RewardItem Ticket {
      get {
        return this._Ticket;
      }
      set {
        this.__isset.Ticket = true;
        this._Ticket = value;
      }
    }

    private Isset __isset;
    /// <summary>
    /// Flags start false on construction and are raised only by the property setters.
    /// </summary>
    private struct Isset {
      public bool ID;
      public bool EventCategory;
      public bool EventSort;
      public bool MonthSet;
      public bool Day;
      public bool Coin;
      public bool Crystal;
      public bool Heart;
      public bool Stuff;
      public bool Equipment;
      public bool Furniture;
      public bool Artifact;
      public bool Ticket;
    }

    /// <summary>
    /// Loops over field headers until a Stop field. Each recognized ID with the expected wire type
    /// is assigned through its setter; anything else is skipped. Fields missing from the input keep
    /// their current value and flag.
    /// </summary>
    public void Read (TProtocol ip)
    {
      // Paired with the decrement in `finally`, so the nesting counter is restored even when
      // decoding throws.
      ip.IncrementRecursionDepth();
      try {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          // Dispatch is by numeric field ID, so input order does not matter. A later duplicate of
          // the same ID overwrites the earlier value.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                ID = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I16) {
                EventCategory = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I16) {
                EventSort = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32) {
                // An unchecked enum cast, so an integer outside the defined
                // `AttendanceBasicMonthSet` members is kept as read.
                MonthSet = (AttendanceBasicMonthSet)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I16) {
                Day = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I32) {
                Coin = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.I32) {
                Crystal = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.I32) {
                Heart = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == TType.Struct) {
                // A new `RewardItem` is assigned, then filled through the getter. It decodes its
                // own nested struct, including its own Stop marker.
                Stuff = new RewardItem();
                Stuff.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 10:
              if (field.Type == TType.Struct) {
                Equipment = new RewardItem();
                Equipment.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 11:
              if (field.Type == TType.Struct) {
                Furniture = new RewardItem();
                Furniture.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 12:
              if (field.Type == TType.Struct) {
                Artifact = new RewardItem();
                Artifact.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 13:
              if (field.Type == TType.Struct) {
                Ticket = new RewardItem();
                Ticket.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              // Unknown IDs are skipped by wire type, so extra fields in the input do not stop the
              // read.
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // Closes the current field before the loop reads the next header.
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      } finally {
        ip.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Encodes this object as a struct named "AttendanceBasic", emitting flagged fields in
    /// ascending ID order, then a Stop marker.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try {
        TStruct struc = new TStruct("AttendanceBasic");
        op.WriteStructBegin(struc);
        // A single `TField` is reused and overwritten for each emitted field.
        TField field = new TField();
        if (__isset.ID) {
          field.Name = "ID";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ID);
          op.WriteFieldEnd();
        }
        if (__isset.EventCategory) {
          field.Name = "EventCategory";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(EventCategory);
          op.WriteFieldEnd();
        }
        if (__isset.EventSort) {
          field.Name = "EventSort";
          field.Type = TType.I16;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI16(EventSort);
          op.WriteFieldEnd();
        }
        if (__isset.MonthSet) {
          field.Name = "MonthSet";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          // The enum is written as its underlying integer, matching the I32 cast in `Read`.
          op.WriteI32((int)MonthSet);
          op.WriteFieldEnd();
        }
        if (__isset.Day) {
          field.Name = "Day";
          field.Type = TType.I16;
          field.ID = 5;
          op.WriteFieldBegin(field);
          // `EventCategory`, `EventSort` and `Day` are written as I16, and `Read` accepts them
          // only with wire type I16.
          op.WriteI16(Day);
          op.WriteFieldEnd();
        }
        if (__isset.Coin) {
          field.Name = "Coin";
          field.Type = TType.I32;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI32(Coin);
          op.WriteFieldEnd();
        }
        if (__isset.Crystal) {
          field.Name = "Crystal";
          field.Type = TType.I32;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteI32(Crystal);
          op.WriteFieldEnd();
        }
        if (__isset.Heart) {
          field.Name = "Heart";
          field.Type = TType.I32;
          field.ID = 8;
          op.WriteFieldBegin(field);
          op.WriteI32(Heart);
          op.WriteFieldEnd();
        }
        // Setting a `RewardItem` property to null raises its flag, but this null check still omits
        // the field.
        if (Stuff != null && __isset.Stuff) {
          field.Name = "Stuff";
          field.Type = TType.Struct;
          field.ID = 9;
          op.WriteFieldBegin(field);
          Stuff.Write(op);
          op.WriteFieldEnd();
        }
        if (Equipment != null && __isset.Equipment) {
          field.Name = "Equipment";
          field.Type = TType.Struct;
          field.ID = 10;
          op.WriteFieldBegin(field);
          Equipment.Write(op);
          op.WriteFieldEnd();
        }
        if (Furniture != null && __isset.Furniture) {
          field.Name = "Furniture";
          field.Type = TType.Struct;
          field.ID = 11;
          op.WriteFieldBegin(field);
          Furniture.Write(op);
          op.WriteFieldEnd();
        }
        if (Artifact != null && __isset.Artifact) {
          field.Name = "Artifact";
          field.Type = TType.Struct;
          field.ID = 12;
          op.WriteFieldBegin(field);
          Artifact.Write(op);
          op.WriteFieldEnd();
        }
        if (Ticket != null && __isset.Ticket) {
          field.Name = "Ticket";
          field.Type = TType.Struct;
          field.ID = 13;
          op.WriteFieldBegin(field);
          Ticket.Write(op);
          op.WriteFieldEnd();
        }
        // The Stop marker is what ends the reader's field loop for this struct.
        op.WriteFieldStop();
        op.WriteStructEnd();
      } finally {
        // Restores the nesting counter whether or not writing succeeded.
        op.DecrementRecursionDepth();
      }
    }
  }
}
