/*
 * Wraps the text of a special megaphone message as Thrift field 1, of type string. Its setter
 * marks the field as given. Write sends the text only when it is marked and non-empty. Read fills
 * it back through the setter and skips fields with other IDs or types.
 */
namespace QuavaRix {
  public class ChatSpecialMegaphoneSendReq : ReqBase, Thrift.Protocol.TBase {

    #region Public Properties

    /// <summary>
    /// 喇叭内容
    /// </summary>
    public string Message {
      get {
        return _Message;
      }
      set {
        __isset.Message = true;
        this._Message = value;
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
              if (field.Type == Thrift.Protocol.TType.String) {
                // Assigning through the property sets the flag, so a decoded copy will write the
                // message again if it is non-empty.
                Message = ip.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown field IDs are skipped by type, so a sender may add fields that this reader
            // ignores.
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
        var struc = new Thrift.Protocol.TStruct("ChatSpecialMegaphoneSendReq");
        op.WriteStructBegin(struc);
        var field = new Thrift.Protocol.TField();
        // A null or empty Message produces a struct with only the stop marker, even when the flag
        // is set.
        if (!string.IsNullOrEmpty(Message) && __isset.Message) {
          field.Name = "Message";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteString(Message);
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      } finally {
        op.DecrementRecursionDepth();
      }
    }

    #region Fields

    private string _Message;

    #endregion

    #region Ctor

    public ChatSpecialMegaphoneSendReq() {
    }

    #endregion

    /// <summary>
    /// Flags are false by default and only setters raise them, so a Read that finds no field 1
    /// leaves the previous state unchanged.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool Message;
    }

  }
}
