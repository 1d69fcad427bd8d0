/*
 * Holds one payment-promotion event record and converts it to and from a Thrift protocol stream.
 * The record has a start and end time, coin, crystal and heart amounts, five lists of RewardItem,
 * an image URL and two short values. Each property setter records in the private Isset flags that
 * the value was assigned, and Write sends only flagged fields, so a freshly constructed instance
 * writes an empty struct. Read walks incoming fields by numeric ID, assigns them through the same
 * setters so decoded fields count as set, and skips unknown IDs or unexpected wire types. Field
 * IDs and wire types must stay matched between Read and Write.
 */
namespace QuavaRix
{
  /// <summary>
  ///  決済導入促進発生時のハートプレゼント情報 
  /// </summary>
  public class PaymentFirstEvent : Thrift.Protocol.TBase
  {

    private int _PaymentFirstEventRef;
    /// <summary>
    /// StartAt and EndAt travel as DateTime tick counts (I64) and DateTimeKind is not carried, so a
    /// value read back always has Kind Unspecified.
    /// </summary>
    private System.DateTime _StartAt;
    private System.DateTime _EndAt;
    private int _Coin;
    private int _Crystal;
    private int _Heart;
    /// <summary>
    /// The five reward lists (IDs 7 to 11) stay null until assigned or read, and Write leaves out a
    /// list that is null or empty.
    /// </summary>
    private System.Collections.Generic.List<RewardItem> _Equipment;
    private System.Collections.Generic.List<RewardItem> _Stuff;
    private System.Collections.Generic.List<RewardItem> _Furniture;
    private System.Collections.Generic.List<RewardItem> _Artifact;
    private System.Collections.Generic.List<RewardItem> _Ticket;
    /// <summary>
    /// ImageUrl is written only when non-empty, so an assigned empty string reads back as null on
    /// the receiving side.
    /// </summary>
    private string _ImageUrl;
    private short _EventCategory;
    private short _EventSort;
    /// <summary>
    /// The per-field assignment flags separate "never set" from a set value of 0, false or default
    /// DateTime, and only flagged fields are serialized.
    /// </summary>
    private Isset __isset;

    /// <summary>
    /// Leaves every flag false, so Write on a fresh instance emits only the Stop marker.
    /// </summary>
    public PaymentFirstEvent()
    {
    }

    public int PaymentFirstEventRef
    {
      get
      {
        return _PaymentFirstEventRef;
      }
      // Every assignment, including 0, raises the flag that makes Write include the field, and no
      // member of this class lowers a flag again.
      set
      {
        __isset.PaymentFirstEventRef = true;
        this._PaymentFirstEventRef = value;
      }
    }

    public System.DateTime StartAt
    {
      get
      {
        return _StartAt;
      }
      set
      {
        __isset.StartAt = true;
        this._StartAt = value;
      }
    }

    public System.DateTime EndAt
    {
      get
      {
        return _EndAt;
      }
      set
      {
        __isset.EndAt = true;
        this._EndAt = value;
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

    public System.Collections.Generic.List<RewardItem> Equipment
    {
      get
      {
        return _Equipment;
      }
      // Assigning null still raises the flag, and Write then does its own null check and skips the
      // field.
      set
      {
        __isset.Equipment = true;
        this._Equipment = value;
      }
    }

    public System.Collections.Generic.List<RewardItem> Stuff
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

    public System.Collections.Generic.List<RewardItem> Furniture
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

    public System.Collections.Generic.List<RewardItem> Artifact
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

    public System.Collections.Generic.List<RewardItem> Ticket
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

    public string ImageUrl
    {
      get
      {
        return _ImageUrl;
      }
      set
      {
        __isset.ImageUrl = true;
        this._ImageUrl = value;
      }
    }

    public short EventCategory
    {
      get
      {
        return _EventCategory;
      }
      set
      {
        __isset.EventCategory = true;
        this._EventCategory = value;
      }
    }

    public short EventSort
    {
      get
      {
        return _EventSort;
      }
      set
      {
        __isset.EventSort = true;
        this._EventSort = value;
      }
    }

    /// <summary>
    /// Decodes fields in whatever order they arrive until the Stop marker. Fields missing from the
    /// stream keep their current values and flags, so a reused instance can mix data from two
    /// reads.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Counts this struct toward the protocol's recursion depth limit, and the finally block
      // undoes the count even if decoding throws, keeping the counter balanced for the caller.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          // Only a Stop marker leaves the loop, and it is the marker that Write puts after the
          // last field.
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            // Each case accepts a field only with its expected wire type. A mismatched type is
            // skipped and the property keeps its previous value and flag.
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                PaymentFirstEventRef = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I64) {
                // The raw tick count goes straight into the DateTime constructor, which throws
                // ArgumentOutOfRangeException for counts outside the DateTime range. For example,
                // 0 gives DateTime.MinValue.
                StartAt = new System.DateTime(iprot.ReadI64());
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I64) {
                EndAt = new System.DateTime(iprot.ReadI64());
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Coin = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Crystal = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Heart = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // A fresh list replaces any earlier one, so if ID 7 appears twice only the last
                  // occurrence survives, with elements decoded by RewardItem.Read in stream order.
                  Equipment = new System.Collections.Generic.List<RewardItem>();
                  Thrift.Protocol.TList _list176 = iprot.ReadListBegin();
                  // The count comes from the list header, and a count of 0 leaves Equipment as an
                  // empty, non-null list, which differs from the field being absent.
                  for( int _i177 = 0; _i177 < _list176.Count; ++_i177)
                  {
                    RewardItem _elem178;
                    _elem178 = new RewardItem();
                    _elem178.Read(iprot);
                    Equipment.Add(_elem178);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  Stuff = new System.Collections.Generic.List<RewardItem>();
                  Thrift.Protocol.TList _list179 = iprot.ReadListBegin();
                  for( int _i180 = 0; _i180 < _list179.Count; ++_i180)
                  {
                    RewardItem _elem181;
                    _elem181 = new RewardItem();
                    _elem181.Read(iprot);
                    Stuff.Add(_elem181);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 9:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  Furniture = new System.Collections.Generic.List<RewardItem>();
                  Thrift.Protocol.TList _list182 = iprot.ReadListBegin();
                  for( int _i183 = 0; _i183 < _list182.Count; ++_i183)
                  {
                    RewardItem _elem184;
                    _elem184 = new RewardItem();
                    _elem184.Read(iprot);
                    Furniture.Add(_elem184);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 10:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  Artifact = new System.Collections.Generic.List<RewardItem>();
                  Thrift.Protocol.TList _list185 = iprot.ReadListBegin();
                  for( int _i186 = 0; _i186 < _list185.Count; ++_i186)
                  {
                    RewardItem _elem187;
                    _elem187 = new RewardItem();
                    _elem187.Read(iprot);
                    Artifact.Add(_elem187);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 11:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  Ticket = new System.Collections.Generic.List<RewardItem>();
                  Thrift.Protocol.TList _list188 = iprot.ReadListBegin();
                  for( int _i189 = 0; _i189 < _list188.Count; ++_i189)
                  {
                    RewardItem _elem190;
                    _elem190 = new RewardItem();
                    _elem190.Read(iprot);
                    Ticket.Add(_elem190);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 12:
              if (field.Type == Thrift.Protocol.TType.String) {
                ImageUrl = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 13:
              if (field.Type == Thrift.Protocol.TType.I16) {
                EventCategory = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 14:
              if (field.Type == Thrift.Protocol.TType.I16) {
                EventSort = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Unknown field IDs are skipped, so streams that carry extra fields still decode.
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // ReadFieldEnd follows every field, including skipped ones, to keep the protocol in
          // step.
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes fields in ascending ID order, each guarded by its Isset flag. Numeric and date fields
    /// go out even when they hold 0, while the lists and the string also need to be non-empty.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("PaymentFirstEvent");
        oprot.WriteStructBegin(struc);
        // A single TField is reused, so every block must overwrite Name, Type and ID before
        // WriteFieldBegin or the previous field's header would be repeated.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.PaymentFirstEventRef) {
          field.Name = "PaymentFirstEventRef";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(PaymentFirstEventRef);
          oprot.WriteFieldEnd();
        }
        if (__isset.StartAt) {
          field.Name = "StartAt";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          // Only Ticks is sent; a set StartAt of DateTime.MinValue writes 0 and reads back as
          // DateTime.MinValue.
          oprot.WriteI64(StartAt.Ticks);
          oprot.WriteFieldEnd();
        }
        if (__isset.EndAt) {
          field.Name = "EndAt";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(EndAt.Ticks);
          oprot.WriteFieldEnd();
        }
        if (__isset.Coin) {
          field.Name = "Coin";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Coin);
          oprot.WriteFieldEnd();
        }
        if (__isset.Crystal) {
          field.Name = "Crystal";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Crystal);
          oprot.WriteFieldEnd();
        }
        if (__isset.Heart) {
          field.Name = "Heart";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Heart);
          oprot.WriteFieldEnd();
        }
        // The null check runs before Count is touched, so a flagged null list is left out instead
        // of dereferenced.
        if (Equipment != null && __isset.Equipment) {
          // An empty list writes nothing, not even the field header. Equipment assigned an empty
          // list is therefore absent on the wire, and the reader's Equipment stays null.
          if (Equipment.Count > 0) {
            field.Name = "Equipment";
            field.Type = Thrift.Protocol.TType.List;
            field.ID = 7;
            oprot.WriteFieldBegin(field);
            {
              // The header declares element type Struct and the element count, and Read uses that
              // count to know how many RewardItem values follow.
              oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Equipment.Count));
              foreach (RewardItem _iter191 in Equipment)
              {
                _iter191.Write(oprot);
              }
              oprot.WriteListEnd();
            }
            oprot.WriteFieldEnd();
          }
        }
        if (Stuff != null && __isset.Stuff) {
          if (Stuff.Count > 0) {
            field.Name = "Stuff";
            field.Type = Thrift.Protocol.TType.List;
            field.ID = 8;
            oprot.WriteFieldBegin(field);
            {
              oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Stuff.Count));
              foreach (RewardItem _iter192 in Stuff)
              {
                _iter192.Write(oprot);
              }
              oprot.WriteListEnd();
            }
            oprot.WriteFieldEnd();
          }
        }
        if (Furniture != null && __isset.Furniture) {
          if (Furniture.Count > 0) {
            field.Name = "Furniture";
            field.Type = Thrift.Protocol.TType.List;
            field.ID = 9;
            oprot.WriteFieldBegin(field);
            {
              oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Furniture.Count));
              foreach (RewardItem _iter193 in Furniture)
              {
                _iter193.Write(oprot);
              }
              oprot.WriteListEnd();
            }
            oprot.WriteFieldEnd();
          }
        }
        if (Artifact != null && __isset.Artifact) {
          if (Artifact.Count > 0) {
            field.Name = "Artifact";
            field.Type = Thrift.Protocol.TType.List;
            field.ID = 10;
            oprot.WriteFieldBegin(field);
            {
              oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Artifact.Count));
              foreach (RewardItem _iter194 in Artifact)
              {
                _iter194.Write(oprot);
              }
              oprot.WriteListEnd();
            }
            oprot.WriteFieldEnd();
          }
        }
        if (Ticket != null && __isset.Ticket) {
          if (Ticket.Count > 0) {
            field.Name = "Ticket";
            field.Type = Thrift.Protocol.TType.List;
            field.ID = 11;
            oprot.WriteFieldBegin(field);
            {
              oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Ticket.Count));
              foreach (RewardItem _iter195 in Ticket)
              {
                _iter195.Write(oprot);
              }
              oprot.WriteListEnd();
            }
            oprot.WriteFieldEnd();
          }
        }
        // string.IsNullOrEmpty drops both null and "", so an assigned "" is never written and
        // reads back as null.
        if (!string.IsNullOrEmpty(ImageUrl) && __isset.ImageUrl) {
          field.Name = "ImageUrl";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 12;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(ImageUrl);
          oprot.WriteFieldEnd();
        }
        // EventCategory and EventSort go out as I16, and Read accepts IDs 13 and 14 only with that
        // type.
        if (__isset.EventCategory) {
          field.Name = "EventCategory";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 13;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(EventCategory);
          oprot.WriteFieldEnd();
        }
        if (__isset.EventSort) {
          field.Name = "EventSort";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 14;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(EventSort);
          oprot.WriteFieldEnd();
        }
        // The Stop marker ends the field loop in Read, and without it the reader would keep
        // consuming data as fields.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Holds one bool per serializable field, in the same order as the field IDs. It is a struct
    /// embedded in each instance, so each object keeps its own flags.
    /// </summary>
    private struct Isset
    {
      public bool PaymentFirstEventRef;
      public bool StartAt;
      public bool EndAt;
      public bool Coin;
      public bool Crystal;
      public bool Heart;
      public bool Equipment;
      public bool Stuff;
      public bool Furniture;
      public bool Artifact;
      public bool Ticket;
      public bool ImageUrl;
      public bool EventCategory;
      public bool EventSort;
    }
  }
}
