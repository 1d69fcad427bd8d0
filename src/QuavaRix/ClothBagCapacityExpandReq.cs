/*
 * Asks for a cloth bag's capacity to be expanded and names the bag by its type enum (field 1) and
 * instance number (field 2). Setters mark which of the two were given. Write sends only the marked
 * values. Read decodes them back through the setters and skips unknown IDs or wrong wire types.
 */
namespace QuavaRix {
  public class ClothBagCapacityExpandReq : ReqBase, Thrift.Protocol.TBase {

    #region Public Properties

    public Blueprint.ClothBagType ClothBagType {
      get {
        return _ClothBagType;
      }
      set {
        // Setting the type, even to its default member, marks field 1 for sending.
        __isset.ClothBagType = true;
        this._ClothBagType = value;
      }
    }

    /// <summary>
    /// 背包实例 ID
    /// </summary>
    public int ClothBagRef {
      get {
        return _ClothBagRef;
      }
      set {
        __isset.ClothBagRef = true;
        this._ClothBagRef = value;
      }
    }

    #endregion

    public void Read (Thrift.Protocol.TProtocol ip) {
      // The depth counter goes up on entry and is restored in finally whatever happens during
      // decoding.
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
                // Unchecked cast: an integer outside the declared bag types is kept as is.
                ClothBagType = (Blueprint.ClothBagType)ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // Assigning through ClothBagRef raises its flag, so a decoded request writes back
                // the same reference.
                ClothBagRef = ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Anything other than fields 1 and 2 is skipped by type and leaves the properties
            // untouched.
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
        var struc = new Thrift.Protocol.TStruct("ClothBagCapacityExpandReq");
        op.WriteStructBegin(struc);
        var field = new Thrift.Protocol.TField();
        if (__isset.ClothBagType) {
          field.Name = "ClothBagType";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)ClothBagType);
          op.WriteFieldEnd();
        }
        // Example: a request with ClothBagType set and ClothBagRef never assigned sends only field
        // 1. A ClothBagRef of 0 that was explicitly assigned would still be sent as field 2.
        if (__isset.ClothBagRef) {
          field.Name = "ClothBagRef";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(ClothBagRef);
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
    /// 背包类型
    /// </summary>
    private Blueprint.ClothBagType _ClothBagType;

    /// <summary>
    /// 背包实例 ID
    /// </summary>
    private int _ClothBagRef;

    #endregion

    #region Ctor

    public ClothBagCapacityExpandReq() {
    }

    #endregion

    /// <summary>
    /// Both flags start false, so an unfilled request writes only the stop marker.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool ClothBagType;
      public bool ClothBagRef;
    }

  }
}
