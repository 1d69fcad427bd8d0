/*
 * Holds a new experience total and the change that produced it, both 32-bit, and converts them to
 * and from a Thrift stream as fields 1 and 2. Setters flag each value as assigned. Read fills the
 * values through the setters, and Write emits only the flagged ones.
 */
using Thrift.Protocol;

namespace QuavaRix
{

  public class AvatarLevelChangeExp : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    private int _NewExp;
    private int _DeltaExp;
    /// <summary>
    /// Each value has its own flag, so either one can be sent without the other.
    /// </summary>
    private Isset __isset;

    public AvatarLevelChangeExp()
    {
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
              if (field.Type == Thrift.Protocol.TType.I32) {
                NewExp = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // Any int, negative included, is stored exactly as read, anywhere from -2147483648
                // to 2147483647.
                DeltaExp = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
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
        // Lowering the depth in finally keeps the protocol's counter balanced even if a read
        // throws.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(Thrift.Protocol.TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("AvatarLevelChangeExp");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.NewExp) {
          field.Name = "NewExp";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(NewExp);
          op.WriteFieldEnd();
        }
        if (__isset.DeltaExp) {
          field.Name = "DeltaExp";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(DeltaExp);
          op.WriteFieldEnd();
        }
        // With no flags set, only the struct begin, this stop marker and the struct end are
        // written.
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
      public bool NewExp;
      public bool DeltaExp;
    }

  }

} // QuavaRix
