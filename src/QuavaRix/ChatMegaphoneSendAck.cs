/*
 * Holds the reply to a megaphone send: a ChatResult code as Thrift field 1 and a list of
 * TicketChangeBase entries as field 2. Each setter raises a matching flag in the private Isset
 * struct. Write checks those flags and also drops the list when it is null or empty. Read loops
 * over incoming fields until the stop marker. It builds a fresh list and decodes each element, in
 * stream order, through that element's own Read.
 */
using System.Collections.Generic;

namespace QuavaRix {
  public class ChatMegaphoneSendAck : AckBase, Thrift.Protocol.TBase {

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
      // The recursion depth goes up on entry and comes down in the finally block, so an exception
      // inside a nested element's Read still leaves the counter balanced.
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
                // The integer is cast straight to ChatResult, so a code the enum does not name is
                // kept as a raw number.
                Result = (ChatResult)ip.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.List) {
                {
                  // A new list replaces any earlier one, so a repeated field 2, or reading into a
                  // reused object, keeps only the last list decoded.
                  TicketChangeList = new List<TicketChangeBase>();
                  Thrift.Protocol.TList _list6 = ip.ReadListBegin();
                  // The loop runs exactly the count given in the list header, and each pass
                  // consumes one nested struct from the stream.
                  for( int _i7 = 0; _i7 < _list6.Count; ++_i7)
                  {
                    TicketChangeBase _elem8;
                    _elem8 = new TicketChangeBase();
                    _elem8.Read(ip);
                    TicketChangeList.Add(_elem8);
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
        var struc = new Thrift.Protocol.TStruct("ChatMegaphoneSendAck");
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
        // An empty list is never sent. A sender with zero ticket changes omits field 2, and a
        // reader that starts from a new object leaves TicketChangeList null rather than empty.
        if (TicketChangeList != null && __isset.TicketChangeList && TicketChangeList.Count != 0) {
          field.Name = "TicketChangeList";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header declares the element type as Struct and gives the current count; the
            // reader uses that count to know how many elements follow.
            op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, TicketChangeList.Count));
            foreach (TicketChangeBase _iter9 in TicketChangeList)
            {
              _iter9.Write(op);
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

    public ChatMegaphoneSendAck() {
    }

    #endregion

    private Isset __isset;
    private struct Isset {
      public bool Result;
      public bool TicketChangeList;
    }

  }
}
