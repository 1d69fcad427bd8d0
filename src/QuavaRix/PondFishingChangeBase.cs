/*
 * Wraps one PondFishingChangeToken under field ID 1 of a Thrift struct and passes the inner
 * content to that type's own Read and Write. The field is written only when it was assigned and is
 * non-null. Read replaces it with a newly decoded object each time ID 1 arrives as a struct and
 * skips anything else.
 */
namespace QuavaRix
{
  /// <summary>
  ///  釣るトークン発動状態通知情報 
  /// </summary>
  public class PondFishingChangeBase : Thrift.Protocol.TBase
  {
    private PondFishingChangeToken _PondFishingChangeToken;
    private Isset __isset;

    public PondFishingChangeBase() {
    }

    public PondFishingChangeToken PondFishingChangeToken
    {
      get
      {
        return _PondFishingChangeToken;
      }
      set
      {
        // The flag rises even for null, and the null test in Write keeps a null token out of the
        // stream.
        __isset.PondFishingChangeToken = true;
        this._PondFishingChangeToken = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // The depth counter rises here and again inside PondFishingChangeToken.Read, and the finally
      // block restores it even when decoding throws.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // A wrong wire type for ID 1 is skipped, so any token read earlier into this
              // instance is kept.
              if (field.Type == Thrift.Protocol.TType.Struct) {
                PondFishingChangeToken = new PondFishingChangeToken();
                PondFishingChangeToken.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("PondFishingChangeBase");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (PondFishingChangeToken != null && __isset.PondFishingChangeToken) {
          field.Name = "PondFishingChangeToken";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          PondFishingChangeToken.Write(oprot);
          oprot.WriteFieldEnd();
        }
        // The Stop marker closes the struct, so the reader's loop ends after field 1.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    private struct Isset
    {
      public bool PondFishingChangeToken;
    }
  }
}
