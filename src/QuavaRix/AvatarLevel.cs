/*
 * Holds three numeric values, Exp, Level and RewardLevel, and converts them to and from a Thrift
 * protocol stream. Each property setter records in a private flag struct that its value was
 * assigned. Read fills the properties through those setters as matching fields arrive, and Write
 * emits only flagged fields, so which values were present survives a read followed by a write.
 * Field IDs 1, 2 and 3 tie each property to its position on the wire, and both sides of the stream
 * must use the same IDs.
 */
using Thrift.Protocol;

namespace QuavaRix
{

  public class AvatarLevel : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    private int _Exp;
    private short _Level;
    private short _RewardLevel;
    /// <summary>
    /// All flags start false, so a new instance writes an empty struct. Assigning a value, even 0,
    /// sets its flag for good, because nothing here clears a flag.
    /// </summary>
    private Isset __isset;

    public AvatarLevel()
    {
    }

    public int Exp
    {
      get
      {
        return _Exp;
      }
      set
      {
        __isset.Exp = true;
        this._Exp = value;
      }
    }

    public short Level
    {
      get
      {
        return _Level;
      }
      set
      {
        __isset.Level = true;
        this._Level = value;
      }
    }

    public short RewardLevel
    {
      get
      {
        return _RewardLevel;
      }
      set
      {
        __isset.RewardLevel = true;
        this._RewardLevel = value;
      }
    }


    public void Read (Thrift.Protocol.TProtocol ip)
    {
      // The depth counter is raised before reading and lowered in finally, so it is restored even
      // when a read throws partway through.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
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
              // The ID and the wire type must both match. For example, field 1 arriving as I16 is
              // skipped, which leaves Exp at 0 and unflagged.
              if (field.Type == Thrift.Protocol.TType.I32) {
                Exp = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I16) {
                Level = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I16) {
                RewardLevel = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are skipped rather than rejected, so a stream with extra fields can
            // still be read.
            default: 
              TProtocolUtil.Skip(ip, field.Type);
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

    public void Write(Thrift.Protocol.TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("AvatarLevel");
        op.WriteStructBegin(struc);
        // One TField is reused for every field, and each block resets Name, Type and ID before
        // calling WriteFieldBegin.
        TField field = new TField();
        if (__isset.Exp) {
          field.Name = "Exp";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(Exp);
          op.WriteFieldEnd();
        }
        if (__isset.Level) {
          field.Name = "Level";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(Level);
          op.WriteFieldEnd();
        }
        if (__isset.RewardLevel) {
          field.Name = "RewardLevel";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI16(RewardLevel);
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

    private struct Isset
    {
      public bool Exp;
      public bool Level;
      public bool RewardLevel;
    }

  }

} // QuavaRix
