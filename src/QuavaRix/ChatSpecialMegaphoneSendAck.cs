/*
 * Holds the reply to a special megaphone send, with the same layout as the plain megaphone reply:
 * a ChatResult as field 1 and a list of TicketChangeBase entries as field 2. Setters record which
 * values were given. Write sends only those values, and the list only when it has entries. Read
 * rebuilds both values from the stream and hands each list element to that element's own Read.
 */
using System.Collections.Generic;

namespace QuavaRix {
  public class ChatSpecialMegaphoneSendAck : AckBase, Thrift.Protocol.TBase {

    #region Public Properties

    public ChatResult Result {
      get {
        return _Result;
      }
      set {
        __isset.Result = true;
        this._Result = value;
      }
    }

    /// <summary>
    /// 小喇叭花销
    /// </summary>
    public List<TicketChangeBase> TicketChangeList {
      get {
        return _TicketChangeList;
      }
      set {
        __isset.TicketChangeList = true;
        this._TicketChangeList = value;
      }
    }

    #endregion

    public void Read (Thrift.Protocol.TProtocol ip) {
      // Incremented before reading and decremented in finally, so the depth count stays correct
      // when a nested read fails.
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
                // Any integer is accepted by this cast, including values outside the declared
                // ChatResult members.
                Result = (ChatResult)ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // The list is replaced, not appended to, so only the last field 2 in a stream
                  // survives.
                  TicketChangeList = new List<TicketChangeBase>();
                  Thrift.Protocol.TList _list10 = ip.ReadListBegin();
                  // The element count comes from the list header, and each iteration reads one
                  // complete nested struct before the next begins.
                  for( int _i11 = 0; _i11 < _list10.Count; ++_i11)
                  {
                    TicketChangeBase _elem12;
                    _elem12 = new TicketChangeBase();
                    _elem12.Read(ip);
                    TicketChangeList.Add(_elem12);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // ReadFieldEnd has to follow every field, whether it was decoded or skipped, before the
          // next field header is read.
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
        var struc = new Thrift.Protocol.TStruct("ChatSpecialMegaphoneSendAck");
        op.WriteStructBegin(struc);
        var field = new Thrift.Protocol.TField();
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // Example: Result set and TicketChangeList assigned an empty list gives field 1 followed
        // by the stop marker. The decoded copy then has Result set and TicketChangeList null.
        if (TicketChangeList != null && __isset.TicketChangeList && TicketChangeList.Count != 0) {
          field.Name = "TicketChangeList";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // Elements are written in list order, and Read appends them in that same order.
            op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, TicketChangeList.Count));
            foreach (TicketChangeBase _iter13 in TicketChangeList)
            {
              _iter13.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      } finally {
        op.DecrementRecursionDepth();
      }
    }

    #region Fields

    private ChatResult _Result;
    private List<TicketChangeBase> _TicketChangeList;

    #endregion

    #region Ctor

    public ChatSpecialMegaphoneSendAck() {
    }

    #endregion

    private Isset __isset;
    private struct Isset {
      public bool Result;
      public bool TicketChangeList;
    }

  }
}
