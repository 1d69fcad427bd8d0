/*
 * Records a level change together with an experience change in one Thrift struct. NewLevel and
 * DeltaLevel are 16-bit fields 1 and 2, and NewExp and DeltaExp are 32-bit fields 3 and 4. Each
 * setter marks its field as present in a private flag struct. Read assigns a field through its
 * setter only when both the ID and the wire type match, and Write emits only the marked fields, in
 * ID order. Both sides of the stream must agree on these IDs and types, because a type mismatch
 * makes Read skip the value.
 */
using Thrift.Protocol;

namespace QuavaRix
{

  public class AvatarLevelChangeLevel : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    private short _NewLevel;
    private short _DeltaLevel;
    private int _NewExp;
    private int _DeltaExp;
    /// <summary>
    /// There are four independent flags, so any subset of the four values can be sent.
    /// </summary>
    private Isset __isset;

    public AvatarLevelChangeLevel()
    {
    }

    public short NewLevel
    {
      get
      {
        return _NewLevel;
      }
      set
      {
        __isset.NewLevel = true;
        this._NewLevel = value;
      }
    }

    public short DeltaLevel
    {
      get
      {
        return _DeltaLevel;
      }
      set
      {
        __isset.DeltaLevel = true;
        this._DeltaLevel = value;
      }
    }

    public int NewExp
    {
      get
      {
        return _NewExp;
      }
      set
      {
        __isset.NewExp = true;
        this._NewExp = value;
      }
    }

    public int DeltaExp
    {
      get
      {
        return _DeltaExp;
      }
      set
      {
        __isset.DeltaExp = true;
        this._DeltaExp = value;
      }
    }


    public void Read (Thrift.Protocol.TProtocol ip)
    {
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
              // Field 1 must arrive as I16. A value sent as I32 is skipped, not narrowed, which
              // leaves NewLevel at 0 and unflagged.
              if (field.Type == Thrift.Protocol.TType.I16) {
                NewLevel = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I16) {
                // Because DeltaLevel is a short, it holds values from -32768 to 32767.
                DeltaLevel = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                NewExp = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                DeltaExp = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are consumed by Skip, so the stream stays aligned for the next field.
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
        TStruct struc = new TStruct("AvatarLevelChangeLevel");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Fields go out in ID order, 1 to 4. Read does not depend on that order, because it
        // switches on each field's ID.
        if (__isset.NewLevel) {
          field.Name = "NewLevel";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI16(NewLevel);
          op.WriteFieldEnd();
        }
        if (__isset.DeltaLevel) {
          field.Name = "DeltaLevel";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(DeltaLevel);
          op.WriteFieldEnd();
        }
        if (__isset.NewExp) {
          field.Name = "NewExp";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(NewExp);
          op.WriteFieldEnd();
        }
        if (__isset.DeltaExp) {
          field.Name = "DeltaExp";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(DeltaExp);
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        // WriteStructEnd follows the stop marker and closes the struct that WriteStructBegin
        // opened above.
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset
    {
      public bool NewLevel;
      public bool DeltaLevel;
      public bool NewExp;
      public bool DeltaExp;
    }

  }

} // QuavaRix
