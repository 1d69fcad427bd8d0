/*
 * Describes the client device as a Thrift struct with two enum fields: the device type under field
 * ID 3 and network reachability under ID 33. Setters flag each value as given. Write emits only
 * the flagged fields, in ID order. Read matches incoming IDs back to the properties and skips
 * anything else.
 */
namespace QuavaRix {
  public class ClientInfo : Thrift.Protocol.TBase {

    #region Public Properties

    public DeviceType DeviceType {
      get {
        return _DeviceType;
      }
      set {
        __isset.DeviceType = true;
        this._DeviceType = value;
      }
    }

    public NetworkReachability InternetReachability {
      get {
        return _InternetReachability;
      }
      set {
        __isset.InternetReachability = true;
        this._InternetReachability = value;
      }
    }

    #endregion

    public void Read (Thrift.Protocol.TProtocol ip) {
      ip.IncrementRecursionDepth();
      try {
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
            // IDs 3 and 33 must stay identical to the ones used in Write. Changing either side
            // alone makes the other side skip the value as unknown.
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                DeviceType = (DeviceType)ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 33:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // The integer is cast without checking, so a reachability code outside the enum is
                // kept as is.
                InternetReachability = (NetworkReachability)ip.ReadI32();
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
      } finally {
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(Thrift.Protocol.TProtocol op) {
      op.IncrementRecursionDepth();
      try {
        var struc = new Thrift.Protocol.TStruct("ClientInfo");
        op.WriteStructBegin(struc);
        var field = new Thrift.Protocol.TField();
        if (__isset.DeviceType) {
          field.Name = "DeviceType";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32((int)DeviceType);
          op.WriteFieldEnd();
        }
        // Example: if only DeviceType is set, Write sends field 3 and then the stop marker. The
        // reader leaves InternetReachability at its default, with its flag false.
        if (__isset.InternetReachability) {
          field.Name = "InternetReachability";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 33;
          op.WriteFieldBegin(field);
          op.WriteI32((int)InternetReachability);
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      } finally {
        op.DecrementRecursionDepth();
      }
    }

    #region Fields

    /// <summary>
    /// 设备类型
    /// </summary>
    private DeviceType _DeviceType;

    private NetworkReachability _InternetReachability;

    #endregion

    #region Ctor

    public ClientInfo() {
    }

    #endregion

    /// <summary>
    /// Both flags start false, so a new ClientInfo with nothing assigned serializes to an empty
    /// struct.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool DeviceType;
      public bool InternetReachability;
    }

  }
}
