/*
 * Wraps the text of a megaphone message as Thrift field 1, of type string. The setter flags the
 * field as given. Write sends it only when it is flagged and non-empty. Read restores it from the
 * stream through the same setter and skips any other field.
 */
namespace QuavaRix {
  public class ChatMegaphoneSendReq : ReqBase, Thrift.Protocol.TBase {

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
                // Decoding goes through the property, so the flag is set even when the received
                // string is empty.
                Message = ip.ReadString();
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
        var struc = new Thrift.Protocol.TStruct("ChatMegaphoneSendReq");
        op.WriteStructBegin(struc);
        var field = new Thrift.Protocol.TField();
        // Both checks must pass. A null or empty Message is left out even after it has been
        // assigned, and the receiver then sees no field 1 at all.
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

    public ChatMegaphoneSendReq() {
    }

    #endregion

    /// <summary>
    /// All flags start false, and Read never clears one. Reading into a reused object therefore
    /// keeps the earlier Message when the stream has no field 1.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool Message;
    }

  }
}
