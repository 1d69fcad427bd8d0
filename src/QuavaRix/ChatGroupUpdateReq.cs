/*
 * Carries a single chat-group state as one Thrift struct field with ID 1. The property setter
 * records in a private flag that a value was given. Write sends field 1 only when that flag is
 * set. Read walks the incoming fields until the stop marker and fills the property through its
 * setter, so the decoded copy has its flag set too. Fields with other IDs, or with the wrong wire
 * type, are skipped.
 */
namespace QuavaRix {
  public class ChatGroupUpdateReq : ReqBase, Thrift.Protocol.TBase {

    #region Public Properties

    public ChatGroupState ChatGroupState {
      get {
        return _ChatGroupState;
      }
      // Assigning any value, even the enum's default, marks the field as given, so Write will send
      // it.
      set {
        __isset.ChatGroupState = true;
        this._ChatGroupState = value;
      }
    }

    #endregion

    public void Read (Thrift.Protocol.TProtocol ip) {
      // Depth is raised before any read and lowered in the finally block, so the counter is
      // restored even if decoding throws part way through.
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
                // The cast keeps whatever integer arrives, even one that no ChatGroupState member
                // names.
                ChatGroupState = (ChatGroupState)ip.ReadI32();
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
        var struc = new Thrift.Protocol.TStruct("ChatGroupUpdateReq");
        op.WriteStructBegin(struc);
        var field = new Thrift.Protocol.TField();
        if (__isset.ChatGroupState) {
          field.Name = "ChatGroupState";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)ChatGroupState);
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      } finally {
        op.DecrementRecursionDepth();
      }
    }

    #region Fields

    private ChatGroupState _ChatGroupState;

    #endregion

    #region Ctor

    public ChatGroupUpdateReq() {
    }

    #endregion

    /// <summary>
    /// Every flag starts false, so a newly built request writes an empty struct until
    /// ChatGroupState is assigned.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool ChatGroupState;
    }

  }
}
