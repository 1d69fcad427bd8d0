/*
 * Holds one step record, made of an ID, an event and a step number, a goal value, three integer
 * amounts and five lists of RewardItem, and converts it to and from a Thrift protocol stream. Each
 * property setter raises a matching flag in the private Isset struct. Write emits only the flagged
 * fields. Read assigns through those same setters, so every field it accepts from the stream comes
 * back flagged and will be written again. Nested RewardItem elements are serialized by their own
 * Read and Write, which are called inside the list loops here.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix.Blueprint
{
  /// <summary>
  /// Every field starts at its type default and every presence flag starts false, so a freshly
  /// constructed instance writes an empty struct holding only the stop marker.
  /// </summary>
  public class GoalItemEventStep : TBase
  {
    private int _ID;
    private int _Event;
    private short _Step;
    private int _GoalValue;
    private int _Coin;
    private int _Crystal;
    private int _Heart;
    private List<RewardItem> _Stuff;
    private List<RewardItem> _Equipment;
    private List<RewardItem> _Furniture;
    private List<RewardItem> _Artifact;
    private List<RewardItem> _Ticket;
    /// <summary>
    /// Holds one presence flag per field, and Write consults it. A flag becomes true on the first
    /// assignment through its property, and nothing in this class sets it back to false.
    /// </summary>
    private Isset __isset;

    public int ID
    {
      get
      {
        return this._ID;
      }
      set
      {
        // Any assignment, including 0, marks the field present, so Write will emit it. Every
        // setter in this class follows the same rule.
        this.__isset.ID = true;
        this._ID = value;
      }
    }

    public int Event
    {
      get
      {
        return this._Event;
      }
      set
      {
        this.__isset.Event = true;
        this._Event = value;
      }
    }

    public short Step
    {
      get
      {
        return this._Step;
      }
      set
      {
        this.__isset.Step = true;
        this._Step = value;
      }
    }

    public int GoalValue
    {
      get
      {
        return this._GoalValue;
      }
      set
      {
        this.__isset.GoalValue = true;
        this._GoalValue = value;
      }
    }

    public int Coin
    {
      get
      {
        return this._Coin;
      }
      set
      {
        this.__isset.Coin = true;
        this._Coin = value;
      }
    }

    public int Crystal
    {
      get
      {
        return this._Crystal;
      }
      set
      {
        this.__isset.Crystal = true;
        this._Crystal = value;
      }
    }

    public int Heart
    {
      get
      {
        return this._Heart;
      }
      set
      {
        this.__isset.Heart = true;
        this._Heart = value;
      }
    }

    public List<RewardItem> Stuff
    {
      get
      {
        return this._Stuff;
      }
      set
      {
        // Assigning null still raises the flag. The null check in Write then leaves the field out,
        // so a null list and an unset list produce the same output.
        this.__isset.Stuff = true;
        this._Stuff = value;
      }
    }

    public List<RewardItem> Equipment
    {
      get
      {
        return this._Equipment;
      }
      set
      {
        this.__isset.Equipment = true;
        this._Equipment = value;
      }
    }

    public List<RewardItem> Furniture
    {
      get
      {
        return this._Furniture;
      }
      set
      {
        this.__isset.Furniture = true;
        this._Furniture = value;
      }
    }

    public List<RewardItem> Artifact
    {
      get
      {
        return this._Artifact;
      }
      set
      {
        this.__isset.Artifact = true;
        this._Artifact = value;
      }
    }

    public List<RewardItem> Ticket
    {
      get
      {
        return this._Ticket;
      }
      set
      {
        this.__isset.Ticket = true;
        this._Ticket = value;
      }
    }


    public void Read(TProtocol ip)
    {
      // This call pairs with the DecrementRecursionDepth in the finally block, so the protocol's
      // nesting count is restored even when a read throws. Each nested RewardItem read raises the
      // count again for its own level.
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        // Field headers are read until the Stop marker. Fields may arrive in any order, and each
        // one is dispatched by its numeric ID, not by its name.
        while (true)
        {
          TField field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
          {
            break;
          }

          // If a field's ID matches but its wire type differs, the field is skipped and its
          // current value and flag stay unchanged; unknown IDs are skipped in the default branch
          // in the same way. Fields missing from the stream are also left as they were, so reading
          // into a reused instance can mix old and new values.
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
              if (field.Type == TType.I32) {
                Event = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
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
              if (field.Type == TType.List) {
                {
                  // A new list replaces any earlier one. If ID 8 arrives twice, only the second
                  // list is kept, and the two are not merged.
                  Stuff = new List<RewardItem>();
                  TList _list8 = ip.ReadListBegin();
                  // The element count comes from the list header. With a count of 0 the loop body
                  // never runs, and Stuff becomes an empty list that is still flagged as present.
                  for( int _i9 = 0; _i9 < _list8.Count; ++_i9)
                  {
                    RewardItem _elem10;
                    _elem10 = new RewardItem();
                    // Each element consumes its own bytes from the stream, so the next element's
                    // data begins where this call stops. The other four list fields are read the
                    // same way.
                    _elem10.Read(ip);
                    Stuff.Add(_elem10);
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
                  TList _list11 = ip.ReadListBegin();
                  for( int _i12 = 0; _i12 < _list11.Count; ++_i12)
                  {
                    RewardItem _elem13;
                    _elem13 = new RewardItem();
                    _elem13.Read(ip);
                    Equipment.Add(_elem13);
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
                  TList _list14 = ip.ReadListBegin();
                  for( int _i15 = 0; _i15 < _list14.Count; ++_i15)
                  {
                    RewardItem _elem16;
                    _elem16 = new RewardItem();
                    _elem16.Read(ip);
                    Furniture.Add(_elem16);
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
                  TList _list17 = ip.ReadListBegin();
                  for( int _i18 = 0; _i18 < _list17.Count; ++_i18)
                  {
                    RewardItem _elem19;
                    _elem19 = new RewardItem();
                    _elem19.Read(ip);
                    Artifact.Add(_elem19);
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
                  Ticket = new List<RewardItem>();
                  TList _list20 = ip.ReadListBegin();
                  for( int _i21 = 0; _i21 < _list20.Count; ++_i21)
                  {
                    RewardItem _elem22;
                    _elem22 = new RewardItem();
                    _elem22.Read(ip);
                    Ticket.Add(_elem22);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // This closes the current field before the next header is read, and it is reached on the
          // read path and the skip path alike.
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
        // Read matches fields only by ID and wire type, never by this struct name or by the field
        // names set below.
        TStruct struc = new TStruct("GoalItemEventStep");
        op.WriteStructBegin(struc);
        // One TField instance is reused for every field. Each block resets Name, Type and ID
        // before writing, so a block that left one of them out would carry over the previous
        // field's value.
        TField field = new TField();
        // Scalar fields are written whenever their flag is set, even when the value is 0, and they
        // go out in ascending ID order.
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
        // A reward list is written only when it is non-null and flagged. An empty list is still
        // written, so the reader gets an empty list with its flag set.
        if (Stuff != null && __isset.Stuff) {
          field.Name = "Stuff";
          field.Type = TType.List;
          field.ID = 8;
          op.WriteFieldBegin(field);
          {
            // The header records the element type Struct and the count taken at this moment, and
            // Read uses that count as its loop bound. For example, three items produce a header
            // with count 3 followed by three RewardItem structs.
            op.WriteListBegin(new TList(TType.Struct, Stuff.Count));
            foreach (RewardItem _iter23 in Stuff)
            {
              _iter23.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Equipment != null && __isset.Equipment) {
          field.Name = "Equipment";
          field.Type = TType.List;
          field.ID = 9;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Equipment.Count));
            foreach (RewardItem _iter24 in Equipment)
            {
              _iter24.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Furniture != null && __isset.Furniture) {
          field.Name = "Furniture";
          field.Type = TType.List;
          field.ID = 10;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Furniture.Count));
            foreach (RewardItem _iter25 in Furniture)
            {
              _iter25.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Artifact != null && __isset.Artifact) {
          field.Name = "Artifact";
          field.Type = TType.List;
          field.ID = 11;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Artifact.Count));
            foreach (RewardItem _iter26 in Artifact)
            {
              _iter26.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Ticket != null && __isset.Ticket) {
          field.Name = "Ticket";
          field.Type = TType.List;
          field.ID = 12;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Ticket.Count));
            foreach (RewardItem _iter27 in Ticket)
            {
              _iter27.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The stop marker ends the field sequence, and it is what breaks the while loop in Read.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        // Restores the nesting count even if a nested RewardItem write throws partway through a
        // list.
        op.DecrementRecursionDepth();
      }
    }


    /// <summary>
    /// Mirrors the twelve fields one to one. Only the property setters write to it; Read reaches it
    /// indirectly through those setters.
    /// </summary>
    private struct Isset 
    {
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
      public bool Ticket;
    }
  }
}
