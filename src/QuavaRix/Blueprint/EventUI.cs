/*
 * Holds an event display record with an ID, an event type, a string value and an image path, and
 * moves it to and from a Thrift protocol stream under field IDs 1 to 4. Setters flag each value as
 * present; Write emits only flagged fields and skips empty strings; Read assigns through the
 * setters, so accepted fields are flagged again.
 */
namespace QuavaRix.Blueprint
{

  /// <summary>
  /// Read and Write use the same ID and wire type per field: IDs 1 and 2 as I32, IDs 3 and 4 as
  /// String.
  /// </summary>
  public class EventUI : Thrift.Protocol.TBase
  {
    private int _ID;
    private EventType _EventType;
    private string _EventValue;
    private string _ImageUrl;
    /// <summary>
    /// All flags start false; only setters, including those called by Read, set them.
    /// </summary>
    private Isset __isset;

    public EventUI()
    {
    }

    public int ID
    {
      get
      {
        return _ID;
      }
      set
      {
        // Any assignment flags the field, so an ID of 0 set explicitly is still written.
        __isset.ID = true;
        this._ID = value;
      }
    }

    /// <summary>
    /// 
    /// <seealso cref="EventType"/>
    /// </summary>
    public EventType EventType
    {
      get
      {
        return _EventType;
      }
      set
      {
        // Any int cast to EventType is accepted here and kept as is.
        __isset.EventType = true;
        this._EventType = value;
      }
    }

    public string EventValue
    {
      get
      {
        return _EventValue;
      }
      set
      {
        // An empty value is flagged but later skipped by Write, so it reads back as null.
        __isset.EventValue = true;
        this._EventValue = value;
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


    /// <summary>
    /// Reads fields until the Stop marker; it does not clear earlier values, so absent fields keep
    /// their previous contents.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                ID = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // The int is cast without checking that it matches a defined EventType member.
                EventType = (EventType)iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.String) {
                EventValue = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.String) {
                ImageUrl = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Unknown IDs and type mismatches are skipped, so those values are dropped.
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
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
    /// Writes flagged fields in ID order and then the Stop marker that ends a reader's loop.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("EventUI");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.ID) {
          field.Name = "ID";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(ID);
          oprot.WriteFieldEnd();
        }
        if (__isset.EventType) {
          field.Name = "EventType";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)EventType);
          oprot.WriteFieldEnd();
        }
        // A set but empty EventValue or ImageUrl is left out, so readers see it as absent.
        if (__isset.EventValue && !string.IsNullOrEmpty(EventValue)) {
          field.Name = "EventValue";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(EventValue);
          oprot.WriteFieldEnd();
        }
        if (__isset.ImageUrl && !string.IsNullOrEmpty(ImageUrl)) {
          field.Name = "ImageUrl";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(ImageUrl);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// One flag per property, four in all.
    /// </summary>
    private struct Isset {
      public bool ID;
      public bool EventType;
      public bool EventValue;
      public bool ImageUrl;
    }
  }
}
