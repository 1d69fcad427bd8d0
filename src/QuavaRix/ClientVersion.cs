/*
 * Carries three integer version numbers as Thrift fields 1 to 3: protocol, asset bundle and
 * revision. Each setter marks its number as given. Write sends only the marked numbers. Read fills
 * them back through the setters and skips unknown IDs or wrong types.
 */
namespace QuavaRix {
  public class ClientVersion : Thrift.Protocol.TBase {

    #region Public Properties

    public int Protocol {
      get {
        return _Protocol;
      }
      // Setting 0 still counts. The flag, not the value, decides whether field 1 is sent.
      set {
        __isset.Protocol = true;
        this._Protocol = value;
      }
    }

    public int AssetBundle {
      get {
        return _AssetBundle;
      }
      set {
        __isset.AssetBundle = true;
        this._AssetBundle = value;
      }
    }

    public int Revision {
      get {
        return _Revision;
      }
      set {
        __isset.Revision = true;
        this._Revision = value;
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
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // Reading through the property raises the flag, so a decoded ClientVersion writes
                // back exactly the fields it received.
                Protocol = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                AssetBundle = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Revision = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              // Skipping unknown IDs by their declared type lets this reader pass over fields
              // added by a newer sender.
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
        var struc = new Thrift.Protocol.TStruct("ClientVersion");
        op.WriteStructBegin(struc);
        // A single TField instance serves every field; its name, type and ID are all overwritten
        // before each WriteFieldBegin.
        var field = new Thrift.Protocol.TField();
        if (__isset.Protocol) {
          field.Name = "Protocol";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(Protocol);
          op.WriteFieldEnd();
        }
        if (__isset.AssetBundle) {
          field.Name = "AssetBundle";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(AssetBundle);
          op.WriteFieldEnd();
        }
        // Example: after Protocol = 5 and Revision = 0, Write sends field 1 with 5 and field 3
        // with 0. It leaves out field 2 because AssetBundle was never set.
        if (__isset.Revision) {
          field.Name = "Revision";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(Revision);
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
    /// 客户端协议版本号
    /// </summary>
    private int _Protocol;

    /// <summary>
    /// 客户端资源的版本号
    /// </summary>
    private int _AssetBundle;

    /// <summary>
    /// 客户端热更新包的版本号
    /// </summary>
    private int _Revision;

    #endregion

    #region Ctor

    public ClientVersion() {
    }

    #endregion

    /// <summary>
    /// Each flag matches one property and starts false; only the setters raise it, and nothing here
    /// lowers it.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool Protocol;
      public bool AssetBundle;
      public bool Revision;
    }

  }
}
