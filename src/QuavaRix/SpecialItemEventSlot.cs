/*
 * Holds one slot's data as a Thrift struct and converts it to and from a TProtocol stream: a
 * reference, a slot number, three integer amounts, five lists of RewardItem and a purchase count.
 * Each property setter also raises a flag in the private Isset struct, and Write consults those
 * flags to decide which fields go on the wire, so a value only travels if it was assigned or read.
 * Read loops over tagged fields until the stop marker, routing each ID to its setter, so fields
 * read from a stream are flagged in the same way. List elements are handed to RewardItem.Read and
 * RewardItem.Write on the same protocol, which nests their encoding inside this struct's.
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
  /// Field IDs 1 to 11 used in Read and Write are the wire contract: changing an ID or its TType
  /// breaks compatibility with peers that use the old numbering, while names are only passed to the
  /// protocol as labels.
  /// </summary>
  public class SpecialItemEventSlot : TBase
  {
    private int _SaleItemRef;
    private short _Slot;
    private int _Coin;
    private int _Crystal;
    private int _Heart;
    /// <summary>
    /// The five reward lists start as null and stay null unless a setter or Read assigns a list.
    /// </summary>
    private List<RewardItem> _Equipment;
    private List<RewardItem> _Stuff;
    private List<RewardItem> _Furniture;
    private List<RewardItem> _Artifact;
    private List<RewardItem> _Ticket;
    private short _PurchaseCount;
    /// <summary>
    /// Being a struct, Isset starts with every flag false, so a freshly constructed object writes
    /// nothing but the stop marker.
    /// </summary>
    private Isset __isset;

    public int SaleItemRef
    {
      get
      {
        return _SaleItemRef;
      }
      set
      {
        // The flag is raised for any assigned value, including 0, so an explicit zero is still
        // written while an untouched field is not.
        __isset.SaleItemRef = true;
        this._SaleItemRef = value;
      }
    }

    public short Slot
    {
      get
      {
        return _Slot;
      }
      set
      {
        __isset.Slot = true;
        this._Slot = value;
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

    public short PurchaseCount
    {
      get
      {
        return _PurchaseCount;
      }
      set
      {
        __isset.PurchaseCount = true;
        this._PurchaseCount = value;
      }
    }

    /// <summary>
    /// Fields may arrive in any order; a field missing from the stream keeps its current value and
    /// flag, so reading into a reused object can leave earlier values in place.
    /// </summary>
    public void Read (TProtocol ip)
    {
      // Counts nesting depth on the protocol for this struct and the RewardItem structs read
      // inside it; the finally block lowers it again even if reading throws.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          // The stop marker ends the field sequence; without this break the loop would try to read
          // past the end of the struct.
          if (field.Type == TType.Stop) { 
            break;
          }
          // A known ID with an unexpected wire type is skipped rather than read, so for example
          // field 1 arriving as I16 leaves SaleItemRef and its flag unchanged.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                SaleItemRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I16) {
                Slot = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32) {
                Coin = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32) {
                Crystal = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I32) {
                Heart = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.List) {
                {
                  // A fresh list replaces any earlier one, so if field 6 appears twice only the
                  // second occurrence survives.
                  Equipment = new List<RewardItem>();
                  TList _list0 = ip.ReadListBegin();
                  // The element count comes from the list header; each element is read in turn so
                  // the stream stays aligned for the field that follows.
                  for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                  {
                    RewardItem _elem2;
                    _elem2 = new RewardItem();
                    _elem2.Read(ip);
                    Equipment.Add(_elem2);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.List) {
                {
                  Stuff = new List<RewardItem>();
                  TList _list3 = ip.ReadListBegin();
                  for( int _i4 = 0; _i4 < _list3.Count; ++_i4)
                  {
                    RewardItem _elem5;
                    _elem5 = new RewardItem();
                    _elem5.Read(ip);
                    Stuff.Add(_elem5);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.List) {
                {
                  Furniture = new List<RewardItem>();
                  TList _list6 = ip.ReadListBegin();
                  for( int _i7 = 0; _i7 < _list6.Count; ++_i7)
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
            case 9:
              if (field.Type == TType.List) {
                {
                  Artifact = new List<RewardItem>();
                  TList _list9 = ip.ReadListBegin();
                  for( int _i10 = 0; _i10 < _list9.Count; ++_i10)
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
            case 10:
              if (field.Type == TType.List) {
                {
                  Ticket = new List<RewardItem>();
                  TList _list12 = ip.ReadListBegin();
                  for( int _i13 = 0; _i13 < _list12.Count; ++_i13)
                  {
                    RewardItem _elem14;
                    _elem14 = new RewardItem();
                    _elem14.Read(ip);
                    Ticket.Add(_elem14);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 11:
              if (field.Type == TType.I16) {
                PurchaseCount = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown field IDs are skipped so streams carrying extra fields can still be read.
            default: 
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // Each ReadFieldBegin is paired with ReadFieldEnd, and the struct-level begin and end
          // bracket the loop.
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
    /// Writes flagged fields in ascending ID order, then the stop marker that Read relies on to end
    /// its loop.
    /// </summary>
    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("SpecialItemEventSlot");
        op.WriteStructBegin(struc);
        // One TField instance is reused for every field; its name, type and ID are overwritten
        // before each WriteFieldBegin.
        TField field = new TField();
        if (__isset.SaleItemRef) {
          field.Name = "SaleItemRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(SaleItemRef);
          op.WriteFieldEnd();
        }
        if (__isset.Slot) {
          field.Name = "Slot";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(Slot);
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
        // A list is written only if it is non-null, flagged and non-empty; an assigned empty list
        // is therefore omitted, and reading that output leaves Equipment null with its flag false.
        if (Equipment != null && __isset.Equipment && Equipment.Count != 0) {
          field.Name = "Equipment";
          field.Type = TType.List;
          field.ID = 6;
          op.WriteFieldBegin(field);
          {
            // The header declares element type Struct and the current count, so the list must not
            // change while it is being written or the count will not match the elements.
            op.WriteListBegin(new TList(TType.Struct, Equipment.Count));
            foreach (RewardItem _iter15 in Equipment)
            {
              _iter15.Write(op);
            }
            op.WriteListEnd();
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
            foreach (RewardItem _iter16 in Stuff)
            {
              _iter16.Write(op);
            }
            op.WriteListEnd();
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
            foreach (RewardItem _iter17 in Furniture)
            {
              _iter17.Write(op);
            }
            op.WriteListEnd();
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
            foreach (RewardItem _iter18 in Artifact)
            {
              _iter18.Write(op);
            }
            op.WriteListEnd();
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
            foreach (RewardItem _iter19 in Ticket)
            {
              _iter19.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Same rule as the scalar fields above: written only when flagged, whatever the value.
        if (__isset.PurchaseCount) {
          field.Name = "PurchaseCount";
          field.Type = TType.I16;
          field.ID = 11;
          op.WriteFieldBegin(field);
          op.WriteI16(PurchaseCount);
          op.WriteFieldEnd();
        }
        // The stop marker must come before WriteStructEnd.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// One flag per field, matching the properties by name; a new field needs a flag here plus
    /// matching branches in Read and Write.
    /// </summary>
    private struct Isset {
      public bool SaleItemRef;
      public bool Slot;
      public bool Coin;
      public bool Crystal;
      public bool Heart;
      public bool Equipment;
      public bool Stuff;
      public bool Furniture;
      public bool Artifact;
      public bool Ticket;
      public bool PurchaseCount;
    }
  }

}
