/*
 * Carries a request naming a factory by an int FactoryNo and an item by an int ItemRef, and
 * encodes or decodes it as a Thrift struct with fields 1 and 2. Each setter records the assignment
 * in Isset. Write sends only recorded fields, and Read assigns through the setters.
 */
namespace QuavaRix {

  public class FactoryProductAddReq : ReqBase, Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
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
          // An ID other than 1 or 2, or either ID with a non-I32 wire type, is skipped without
          // touching this object.
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                FactoryNo = ip.ReadI32();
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
        // Runs whether or not decoding throws, so the protocol's depth count returns to its level
        // before this struct.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(Thrift.Protocol.TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("FactoryProductAddReq");
        op.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // A request built without assigning FactoryNo carries no field 1 at all, not a 0.
        if (__isset.FactoryNo) {
          field.Name = "FactoryNo";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(FactoryNo);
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
        // With neither property assigned, only the stop marker is written, giving an empty struct.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private Isset __isset;
    private struct Isset {
      public bool FactoryNo;
      public bool ItemRef;
    }
  }

}
