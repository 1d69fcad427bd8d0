/*
 * Carries a single 16-bit reward level as field 1 of a Thrift struct, with a flag recording
 * whether the value was assigned, so that Write emits it only then.
 */
using Thrift.Protocol;

namespace QuavaRix
{

  public class AvatarLevelChangeReward : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    private short _RewardLevel;
    private Isset __isset;

    public AvatarLevelChangeReward()
    {
    }

    public short RewardLevel
    {
      get
      {
        return _RewardLevel;
      }
      set
      {
        // Read also goes through this setter, so a value received from a stream is flagged and
        // will be written back out.
        __isset.RewardLevel = true;
        this._RewardLevel = value;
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
              if (field.Type == Thrift.Protocol.TType.I16) {
                RewardLevel = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Every ID other than 1 is skipped, whatever its type.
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
        TStruct struc = new TStruct("AvatarLevelChangeReward");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // When RewardLevel is unset, the struct is written as just a begin, a stop marker and an
        // end. A reader of that output leaves RewardLevel at 0 with its flag false.
        if (__isset.RewardLevel) {
          field.Name = "RewardLevel";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 1;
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
      public bool RewardLevel;
    }

  }

} // QuavaRix
