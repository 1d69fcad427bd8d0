/*
 * Describes one factory product record, made up of a long ProductNo, an int ItemRef, a FinishAt
 * time and a FactoryProductState, and reads or writes it as a Thrift struct with field IDs 1 to 4.
 * Setters flag each field in Isset, and Write emits only flagged fields. Read assigns through the
 * setters, so decoding and then encoding reproduces the fields that were present. FinishAt crosses
 * the wire as a 64-bit tick count, not as a dedicated date type.
 */
namespace QuavaRix {

  public class FactoryProduct : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
    private long _ProductNo;
    public long ProductNo {
      get {
        return _ProductNo;
      }
      set {
        __isset.ProductNo = true;
        this._ProductNo = value;
      }
    }

    private int _ItemRef;
    public int ItemRef {
      get {
        return _ItemRef;
      }
      set {
        __isset.ItemRef = true;
        this._ItemRef = value;
      }
    }

    private System.DateTime _FinishAt;
    public System.DateTime FinishAt {
      get {
        return _FinishAt;
      }
      set {
        __isset.FinishAt = true;
        this._FinishAt = value;
      }
    }

    private FactoryProductState _State;
    public FactoryProductState State {
      get {
        return _State;
      }
      set {
        __isset.State = true;
        this._State = value;
      }
    }

    /// <summary>
    /// Read does not clear earlier values: on a reused instance, fields absent from the stream keep
    /// their old values and set flags.
    /// </summary>
    public void Read( Thrift.Protocol.TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I64) {
                ProductNo = ip.ReadI64();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                ItemRef = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I64) {
                // The tick count rebuilds the time with DateTimeKind.Unspecified, so whether the
                // sender's value was UTC or local is lost; a count below zero or above
                // DateTime.MaxValue.Ticks throws ArgumentOutOfRangeException.
                FinishAt = new System.DateTime(ip.ReadI64());
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // Enum cast without range check: an unlisted number survives as-is in State.
                State = (FactoryProductState)ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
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

    public void Write(Thrift.Protocol.TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("FactoryProduct");
        op.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // An unassigned ProductNo is omitted entirely, not sent as 0.
        if (__isset.ProductNo) {
          field.Name = "ProductNo";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI64(ProductNo);
          op.WriteFieldEnd();
        }
        if (__isset.ItemRef) {
          field.Name = "ItemRef";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(ItemRef);
          op.WriteFieldEnd();
        }
        if (__isset.FinishAt) {
          field.Name = "FinishAt";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 3;
          op.WriteFieldBegin(field);
          // Ticks counts 100-nanosecond units, so DateTime.MinValue goes out as 0 and one second
          // later as 10000000.
          op.WriteI64(FinishAt.Ticks);
          op.WriteFieldEnd();
        }
        if (__isset.State) {
          field.Name = "State";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32((int)State);
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// One flag per property; all start false because the struct field is default-initialized with
    /// the object.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool ProductNo;
      public bool ItemRef;
      public bool FinishAt;
      public bool State;
    }
  }

}
