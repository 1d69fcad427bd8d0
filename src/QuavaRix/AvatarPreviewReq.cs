/*
 * Asks for an avatar's preview by its 64-bit id, encoded as Thrift field 1. The id goes on the
 * wire only once AvatarId has been assigned, either directly or by Read; an unassigned request
 * serializes as an empty struct.
 */
namespace QuavaRix
{

  /// <summary>
  /// 아바타 정보 조회
  /// </summary>
  public class AvatarPreviewReq : ReqBase, Thrift.Protocol.TBase
  {
    private long _AvatarId;

    public long AvatarId
    {
      get
      {
        return _AvatarId;
      }
      set
      {
        __isset.AvatarId = true;
        this._AvatarId = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool AvatarId;
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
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
              if (field.Type == Thrift.Protocol.TType.I64) {
                // A field 1 of any type other than I64 is skipped, leaving AvatarId at 0 and
                // unset, so the request would then write no id.
                AvatarId = iprot.ReadI64();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AvatarPreviewReq");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // An explicitly assigned id of 0 is still written, since the check uses the flag and not
        // the value.
        if (__isset.AvatarId)
        {
          field.Name = "AvatarId";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(AvatarId);
          oprot.WriteFieldEnd();
        }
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
