/*
 * Holds one ticket record of nine optional values and converts it to and from a Thrift stream.
 * Every property setter also sets a flag in the private Isset struct. That flag, not the value
 * itself, decides whether Write emits the field. Read matches incoming fields by numeric ID and
 * assigns them through the setters, so every decoded value is flagged and will be written back
 * out. Fields missing from the input keep their defaults and stay unflagged, so Write leaves them
 * out.
 */
namespace QuavaRix.Blueprint
{
  public class Ticket : Thrift.Protocol.TBase
  {
    private  int _ID;
    private  TicketType _Type;
    private  short _LevLimit;
    private  int _Crystal;
    private  TicketGrade _Grade;
    private  string _Name;
    private  bool _Rare;
    private  bool _Exchange;
    private  RoseType _RoseType;

    /// <summary>
    /// There is one flag per field, and all are false on a new instance. A flag turns true on any
    /// assignment, even of a default such as 0 or false, and nothing in this class clears it again.
    /// That is how a sent 0 is told apart from an absent field.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool ID;
      public bool Type;
      public bool LevLimit;
      public bool Crystal;
      public bool Grade;
      public bool Name;
      public bool Rare;
      public bool Exchange;
      public bool RoseType;
    }

    public int ID
    {
      get
      {
        return _ID;
      }
      set
      {
        __isset.ID = true;
        this._ID = value;
      }
    }

    public TicketType Type
    {
      get
      {
        return _Type;
      }
      set
      {
        __isset.Type = true;
        this._Type = value;
      }
    }

    /// <summary>
    /// Stored and sent as a 16-bit value, so it holds only -32768 to 32767.
    /// </summary>
    public short LevLimit
    {
      get
      {
        return _LevLimit;
      }
      set
      {
        __isset.LevLimit = true;
        this._LevLimit = value;
      }
    }

    public int Crystal
    {
      get
      {
        return _Crystal;
      }
      set
      {
        __isset.Crystal = true;
        this._Crystal = value;
      }
    }

    public TicketGrade Grade
    {
      get
      {
        return _Grade;
      }
      set
      {
        __isset.Grade = true;
        this._Grade = value;
      }
    }

    public string Name
    {
      get
      {
        return _Name;
      }
      set
      {
        __isset.Name = true;
        this._Name = value;
      }
    }

    /// <summary>
    /// 是否稀有，決定動畫
    /// </summary>
    public bool Rare
    {
      get
      {
        return _Rare;
      }
      set
      {
        __isset.Rare = true;
        this._Rare = value;
      }
    }

    /// <summary>
    /// 是否可兌換，false可兌換，true不可兌換
    /// </summary>
    public bool Exchange
    {
      get
      {
        return _Exchange;
      }
      set
      {
        __isset.Exchange = true;
        this._Exchange = value;
      }
    }

    /// <summary>
    /// 綠冰種類
    /// </summary>
    public RoseType RoseType
    {
      get
      {
        return _RoseType;
      }
      set
      {
        __isset.RoseType = true;
        this._RoseType = value;
      }
    }






    /// <summary>
    /// Fills this instance from the stream. Fields may arrive in any order because each one is
    /// matched by ID. No flag or value is reset first, so reading into a reused instance keeps the
    /// earlier values of any field the input lacks.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Counts nesting depth on the protocol so its recursion limit applies. The finally block
      // undoes the count even when reading throws.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          // A Stop marker ends the struct, and this break is the only way out of the loop.
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          // If the same ID appears twice, the later value overwrites the earlier one.
          switch (field.ID)
          {
            case 1:
              // Each case checks the wire type before reading. On a mismatch the value is skipped,
              // which keeps the stream aligned and leaves the property unset.
              if (field.Type == Thrift.Protocol.TType.I32) {
                ID = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // The cast does not check that the number is a defined TicketType member, so an
                // unknown number is kept as it is.
                Type = (TicketType)iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              // For example, a LevLimit sent as I32 fails this check and is skipped. It stays 0
              // with its flag false, so a later Write omits it.
              if (field.Type == Thrift.Protocol.TType.I16) {
                LevLimit = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Crystal = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Grade = (TicketGrade)iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.String) {
                Name = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              if (field.Type == Thrift.Protocol.TType.Bool) {
                Rare = iprot.ReadBool();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              if (field.Type == Thrift.Protocol.TType.Bool) {
                Exchange = iprot.ReadBool();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 9:
              if (field.Type == Thrift.Protocol.TType.I32) {
                RoseType = (RoseType)iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Any ID outside 1 to 9 is skipped, so input that carries extra fields still reads
            // without error.
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Runs for every field, including skipped ones, to close the field framing that
          // ReadFieldBegin opened.
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Emits only flagged fields, in ascending ID order, then a Stop marker. The IDs and wire types
    /// here must match the ones Read checks, or a round trip drops the field.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Ticket");
        oprot.WriteStructBegin(struc);
        // A single TField is reused for every field. Each block sets its name, type and ID before
        // WriteFieldBegin, so a new block must set all three.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.ID) {
          field.Name = "ID";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(ID);
          oprot.WriteFieldEnd();
        }
        if (__isset.Type) {
          field.Name = "Type";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          // Enums go out as their int value, which matches the int cast Read applies.
          oprot.WriteI32((int)Type);
          oprot.WriteFieldEnd();
        }
        if (__isset.LevLimit) {
          field.Name = "LevLimit";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(LevLimit);
          oprot.WriteFieldEnd();
        }
        if (__isset.Crystal) {
          field.Name = "Crystal";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Crystal);
          oprot.WriteFieldEnd();
        }
        if (__isset.Grade) {
          field.Name = "Grade";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)Grade);
          oprot.WriteFieldEnd();
        }
        // Name is left out when it is null or empty, even if flagged. Reading the output back then
        // gives a null Name with its flag false.
        if (__isset.Name && !string.IsNullOrEmpty(Name)) {
          field.Name = "Name";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Name);
          oprot.WriteFieldEnd();
        }
        if (__isset.Rare) {
          field.Name = "Rare";
          field.Type = Thrift.Protocol.TType.Bool;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteBool(Rare);
          oprot.WriteFieldEnd();
        }
        if (__isset.Exchange) {
          field.Name = "Exchange";
          field.Type = Thrift.Protocol.TType.Bool;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          oprot.WriteBool(Exchange);
          oprot.WriteFieldEnd();
        }
        if (__isset.RoseType) {
          field.Name = "RoseType";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)RoseType);
          oprot.WriteFieldEnd();
        }
        // This Stop marker is what ends the field loop in Read on the receiving side.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }
  }

}
