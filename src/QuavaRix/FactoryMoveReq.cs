/*
 * Carries a request with three optional values, an int FactoryNo, a GrPos Pos and a Blueprint
 * Direction, and converts it to and from a Thrift protocol stream under field IDs 1 to 3. Each
 * property setter raises a flag in the private Isset struct. Write sends only flagged fields, and
 * Read assigns through the same setters, so any field it decodes becomes flagged too.
 */
namespace QuavaRix {

  public class FactoryMoveReq : ReqBase, Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
    private int _FactoryNo;
    public int FactoryNo {
      get {
        return _FactoryNo;
      }
      set {
        // Flagging happens on every assignment, so even setting 0 counts as present and Write will
        // emit a FactoryNo of 0 rather than omit it.
        __isset.FactoryNo = true;
        this._FactoryNo = value;
      }
    }

    private GrPos _Pos;
    public GrPos Pos {
      get {
        return _Pos;
      }
      set {
        __isset.Pos = true;
        this._Pos = value;
      }
    }

    private QuavaRix.Blueprint.Direction _Direction;
    public QuavaRix.Blueprint.Direction Direction {
      get {
        return _Direction;
      }
      set {
        __isset.Direction = true;
        this._Direction = value;
      }
    }

    public void Read( Thrift.Protocol.TProtocol ip)
    {
      // Depth is raised before any read and lowered in the finally block, so a throw from the
      // nested GrPos read still leaves the counter balanced.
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
          // Dispatch is by field ID, so fields may arrive in any order; an unknown ID, or a known
          // ID with an unexpected wire type, is skipped and leaves the property and its flag as
          // they were.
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
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // A fresh GrPos replaces any earlier one, then decodes its own nested struct from
                // the same stream.
                Pos = new GrPos();
                Pos.Read(ip);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // The cast keeps any int, including one with no named Direction member.
                Direction = (QuavaRix.Blueprint.Direction)ip.ReadI32();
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
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(Thrift.Protocol.TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("FactoryMoveReq");
        op.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.FactoryNo) {
          field.Name = "FactoryNo";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(FactoryNo);
          op.WriteFieldEnd();
        }
        // Pos is sent only when it is both assigned and non-null; assigning null marks it set but
        // still leaves field 2 out.
        if (Pos != null && __isset.Pos) {
          field.Name = "Pos";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          Pos.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.Direction) {
          field.Name = "Direction";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Direction);
          op.WriteFieldEnd();
        }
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
      public bool Pos;
      public bool Direction;
    }
  }

}
