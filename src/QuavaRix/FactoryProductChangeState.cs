/*
 * Reports a product's change of state through a long ProductNo, a FinishAt time sent as ticks, a
 * State and an int FactoryNo, encoded as a Thrift struct under IDs 1 to 4. The IDs differ from
 * FactoryProduct, where ID 2 is ItemRef and FinishAt is 3. Decoding goes by ID and wire type, not
 * by name, so a stream of one type does not decode as the other. Setters flag presence in Isset
 * for Write, and Read fills fields through the same setters.
 */
namespace QuavaRix {

  public class FactoryProductChangeState : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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

    private int _FactoryNo;
    public int FactoryNo {
      get {
        return _FactoryNo;
      }
      set {
        __isset.FactoryNo = true;
        this._FactoryNo = value;
      }
    }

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
              if (field.Type == Thrift.Protocol.TType.I64) {
                // Ticks become a DateTime whose Kind is Unspecified; a negative or over-range
                // count throws ArgumentOutOfRangeException, and the finally block still lowers the
                // depth.
                FinishAt = new System.DateTime(ip.ReadI64());
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // There is no check that the number names a FactoryProductState member; any int is
                // kept.
                State = (FactoryProductState)ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                FactoryNo = ip.ReadI32();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("FactoryProductChangeState");
        op.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Fields go out in ascending ID order, each only if its setter ran; Read does not rely on
        // that order.
        if (__isset.ProductNo) {
          field.Name = "ProductNo";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI64(ProductNo);
          op.WriteFieldEnd();
        }
        if (__isset.FinishAt) {
          field.Name = "FinishAt";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Only Ticks is sent, so Kind is dropped: a UTC value and a local value with the same
          // clock reading encode identically.
          op.WriteI64(FinishAt.Ticks);
          op.WriteFieldEnd();
        }
        if (__isset.State) {
          field.Name = "State";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32((int)State);
          op.WriteFieldEnd();
        }
        if (__isset.FactoryNo) {
          field.Name = "FactoryNo";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(FactoryNo);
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
    /// Flags default to false, so a freshly constructed instance writes an empty struct until its
    /// properties are assigned.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool ProductNo;
      public bool FinishAt;
      public bool State;
      public bool FactoryNo;
    }
  }

}
