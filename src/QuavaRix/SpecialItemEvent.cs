/*
 * Serializes the description of a special item event: a reference number, start and end times, an
 * image URL, an event type, a list of slots, a title, and two short values for category and sort.
 * Properties flag themselves in the Isset struct when assigned. Write emits flagged scalars
 * unconditionally but skips null or empty strings and null or empty lists. Times cross the wire as
 * the 64-bit tick count of DateTime, and Read rebuilds them with the DateTime constructor. Read
 * decodes fields 1 to 9 through the setters, checks each wire type and skips any field it cannot
 * match.
 */
namespace QuavaRix {
  [global::System.Serializable]
  public class SpecialItemEvent : Thrift.Protocol.TBase {
    private int _SpecialItemEventRef;
    /// <summary>
    /// Only the tick count is stored on the wire, so the DateTime's Kind is not carried across a
    /// round trip.
    /// </summary>
    private global::System.DateTime _StartAt;
    private global::System.DateTime _EndAt;
    private string _ImageUrl;
    /// <summary>
    /// Stored as a 32-bit integer on the wire through an enum cast in both directions.
    /// </summary>
    private global::QuavaRix.Blueprint.SpecialItemEventType _EventType;
    private global::System.Collections.Generic.List<global::QuavaRix.SpecialItemEventSlot> _SlotList;
    private string _Title;
    /// <summary>
    /// EventCategory and EventSort use the 16-bit wire type, so values are limited to the short
    /// range of -32768 to 32767.
    /// </summary>
    private short _EventCategory;
    private short _EventSort;
    /// <summary>
    /// Tracks assignment per field. Write relies on these flags to tell an unset field from one
    /// deliberately set to zero or an early date.
    /// </summary>
    private Isset __isset;

    public int SpecialItemEventRef {
      get {
        return _SpecialItemEventRef;
      }
      set {
        __isset.SpecialItemEventRef = true;
        this._SpecialItemEventRef = value;
      }
    }

    public global::System.DateTime StartAt {
      get {
        return _StartAt;
      }
      set {
        // Assigning default(DateTime) also flags the field, and that value is then sent as 0
        // ticks.
        __isset.StartAt = true;
        this._StartAt = value;
      }
    }

    public global::System.DateTime EndAt {
      get {
        return _EndAt;
      }
      set {
        __isset.EndAt = true;
        this._EndAt = value;
      }
    }

    public string ImageUrl {
      get {
        return _ImageUrl;
      }
      set {
        __isset.ImageUrl = true;
        this._ImageUrl = value;
      }
    }

    public global::QuavaRix.Blueprint.SpecialItemEventType EventType {
      get {
        return _EventType;
      }
      set {
        __isset.EventType = true;
        this._EventType = value;
      }
    }

    public global::System.Collections.Generic.List<global::QuavaRix.SpecialItemEventSlot> SlotList {
      get {
        return _SlotList;
      }
      set {
        __isset.SlotList = true;
        this._SlotList = value;
      }
    }

    public string Title {
      get {
        return _Title;
      }
      set {
        __isset.Title = true;
        this._Title = value;
      }
    }

    public short EventCategory {
      get {
        return _EventCategory;
      }
      set {
        __isset.EventCategory = true;
        this._EventCategory = value;
      }
    }

    public short EventSort {
      get {
        return _EventSort;
      }
      set {
        __isset.EventSort = true;
        this._EventSort = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        iprot.ReadStructBegin();
        while (true)
        {
          global::Thrift.Protocol.TField field = iprot.ReadFieldBegin();
          if (field.Type == global::Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == global::Thrift.Protocol.TType.I32) {
                SpecialItemEventRef = iprot.ReadI32();
              } else { 
                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == global::Thrift.Protocol.TType.I64) {
                // new DateTime(ticks) yields Kind Unspecified. It throws
                // ArgumentOutOfRangeException if the peer sends ticks outside DateTime's range,
                // such as a negative value.
                StartAt = new global::System.DateTime(iprot.ReadI64());
              } else { 
                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == global::Thrift.Protocol.TType.I64) {
                EndAt = new global::System.DateTime(iprot.ReadI64());
              } else { 
                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == global::Thrift.Protocol.TType.String) {
                // The string is assigned as read. An empty string received here is stored,
                // although Write would later omit it.
                ImageUrl = iprot.ReadString();
              } else { 
                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == global::Thrift.Protocol.TType.I32) {
                // Any 32-bit value is accepted into the enum, whether or not a member is defined
                // for it.
                EventType = (global::QuavaRix.Blueprint.SpecialItemEventType)iprot.ReadI32();
              } else { 
                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == global::Thrift.Protocol.TType.List) {
                {
                  // The list is always replaced. Each slot is read in wire order into a new
                  // instance, so a duplicate field 6 keeps only its last list.
                  SlotList = new global::System.Collections.Generic.List<global::QuavaRix.SpecialItemEventSlot>();
                  global::Thrift.Protocol.TList _list31 = iprot.ReadListBegin();
                  for( int _i32 = 0; _i32 < _list31.Count; ++_i32)
                  {
                    global::QuavaRix.SpecialItemEventSlot _elem33;
                    _elem33 = new global::QuavaRix.SpecialItemEventSlot();
                    _elem33.Read(iprot);
                    SlotList.Add(_elem33);
                  }
                  iprot.ReadListEnd();
                }
              } else { 
                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == global::Thrift.Protocol.TType.String) {
                Title = iprot.ReadString();
              } else { 
                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              if (field.Type == global::Thrift.Protocol.TType.I16) {
                // Requires the I16 wire type exactly. A value sent as I32 is skipped, and
                // EventCategory keeps its prior value.
                EventCategory = iprot.ReadI16();
              } else { 
                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 9:
              if (field.Type == global::Thrift.Protocol.TType.I16) {
                EventSort = iprot.ReadI16();
              } else { 
                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          iprot.ReadFieldEnd();
        }
        // Fields not present in the stream keep their previous values and flags.
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        global::Thrift.Protocol.TStruct struc = new global::Thrift.Protocol.TStruct("SpecialItemEvent");
        oprot.WriteStructBegin(struc);
        if (__isset.SpecialItemEventRef) {
          global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
          field.Name = "SpecialItemEventRef";
          field.Type = global::Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(SpecialItemEventRef);
          oprot.WriteFieldEnd();
        }
        if (__isset.StartAt) {
          global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
          field.Name = "StartAt";
          field.Type = global::Thrift.Protocol.TType.I64;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          // Writes Ticks only. For example, a UTC time and a local time with equal ticks produce
          // identical output, and both read back as Unspecified.
          oprot.WriteI64(StartAt.Ticks);
          oprot.WriteFieldEnd();
        }
        if (__isset.EndAt) {
          global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
          field.Name = "EndAt";
          field.Type = global::Thrift.Protocol.TType.I64;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(EndAt.Ticks);
          oprot.WriteFieldEnd();
        }
        // Null and empty strings are both omitted. A title or URL that was only ever empty reads
        // back as null with its flag unset.
        if (!string.IsNullOrEmpty(ImageUrl) && __isset.ImageUrl) {
          global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
          field.Name = "ImageUrl";
          field.Type = global::Thrift.Protocol.TType.String;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(ImageUrl);
          oprot.WriteFieldEnd();
        }
        if (__isset.EventType) {
          global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
          field.Name = "EventType";
          field.Type = global::Thrift.Protocol.TType.I32;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)EventType);
          oprot.WriteFieldEnd();
        }
        // Empty and null lists are both left out, so a reader ends up with SlotList null rather
        // than empty.
        if (SlotList != null && __isset.SlotList && SlotList.Count != 0) {
          global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
          field.Name = "SlotList";
          field.Type = global::Thrift.Protocol.TType.List;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          {
            // The element type is fixed as Struct and the count is taken up front. Each slot then
            // writes itself in list order.
            oprot.WriteListBegin(new global::Thrift.Protocol.TList(global::Thrift.Protocol.TType.Struct, SlotList.Count));
            foreach (global::QuavaRix.SpecialItemEventSlot _iter34 in SlotList)
            {
              _iter34.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (!string.IsNullOrEmpty(Title) && __isset.Title) {
          global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
          field.Name = "Title";
          field.Type = global::Thrift.Protocol.TType.String;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Title);
          oprot.WriteFieldEnd();
        }
        // Written whenever assigned, including 0, because unlike the strings and the list there is
        // no emptiness test.
        if (__isset.EventCategory) {
          global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
          field.Name = "EventCategory";
          field.Type = global::Thrift.Protocol.TType.I16;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(EventCategory);
          oprot.WriteFieldEnd();
        }
        if (__isset.EventSort) {
          global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
          field.Name = "EventSort";
          field.Type = global::Thrift.Protocol.TType.I16;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(EventSort);
          oprot.WriteFieldEnd();
        }
        // The stop marker is what ends the reader's loop. It is written even when no field
        // qualified.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        // Restores the depth counter on both success and exception paths.
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Has one flag per field, matching field IDs 1 to 9.
    /// </summary>
    private struct Isset {
      public bool SpecialItemEventRef;
      public bool StartAt;
      public bool EndAt;
      public bool ImageUrl;
      public bool EventType;
      public bool SlotList;
      public bool Title;
      public bool EventCategory;
      public bool EventSort;
    }
  }
}
