/*
 * Serializes a slot-building upgrade request that carries a single 32-bit slot-building number as
 * Thrift field 1, and sends it only after the property has been assigned.
 */
namespace QuavaRix {
  [global::System.Serializable]
  public class SlotBuildingUpgradeReq : ReqBase, Thrift.Protocol.TBase {
    private int _SlotBuildingNo;
    private Isset __isset;

    public int SlotBuildingNo {
      get {
        return _SlotBuildingNo;
      }
      set {
        // The flag is raised even when the value assigned is 0. Nothing resets it.
        __isset.SlotBuildingNo = true;
        this._SlotBuildingNo = value;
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
                // There is no range check. Any 32-bit value is accepted, and a wrong wire type
                // leaves the number unchanged.
                SlotBuildingNo = iprot.ReadI32();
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
        global::Thrift.Protocol.TStruct struc = new global::Thrift.Protocol.TStruct("SlotBuildingUpgradeReq");
        oprot.WriteStructBegin(struc);
        // If the number was never assigned, field 1 is omitted and a reader keeps the default 0
        // with its flag unset. An explicit 0 is sent.
        if (__isset.SlotBuildingNo) {
          global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
          field.Name = "SlotBuildingNo";
          field.Type = global::Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(SlotBuildingNo);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        // Runs even when a write throws, which keeps the protocol's depth counter balanced.
        oprot.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool SlotBuildingNo;
    }
  }
}
