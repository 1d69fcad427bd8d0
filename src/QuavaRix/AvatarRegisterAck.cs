/*
 * Reports the outcome of creating an avatar as a result code in Thrift field 1 and a 64-bit avatar
 * id in field 2. Each value has an Isset flag that its setter raises, and Write sends a value only
 * when its flag is set. Read fills both through the same setters, so a decoded reply re-encodes
 * with the same fields.
 */
namespace QuavaRix
{
  /// <summary>
  /// 아바타 생성 응답
  /// </summary>
  public class AvatarRegisterAck : AckBase, Thrift.Protocol.TBase
  {
    private AvatarRegisterResult _Result;

    /// <summary>
    /// 아바타 생성 결과
    /// 
    /// </summary>
    /// <see cref="AvatarRegisterResult"/>
    public AvatarRegisterResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        this._Result = value;
      }
    }

    /// <summary>
    /// <see cref="Result"/> = Ok 일때 생성된 아바타 id
    /// </summary>
    private long _AvatarId;
    /// <summary>
    /// 생성된 아바타 id
    /// </summary>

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
      public bool Result;
      public bool AvatarId;
    }

    /// <summary>
    /// Read does not clear earlier values, so calling it on an object reused from a previous reply
    /// keeps any field the new message omits.
    /// </summary>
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
              if (field.Type == Thrift.Protocol.TType.I32) {
                // The cast accepts any 32-bit value, so a result number the enum does not name is
                // stored without complaint.
                Result = (AvatarRegisterResult)iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I64) {
                // Field 2 is read independently of the result code, so a reply that carries an id
                // is decoded the same way whatever Result holds.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AvatarRegisterAck");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)Result);
          oprot.WriteFieldEnd();
        }
        // Write also ignores Result here: the id is sent whenever it was assigned, and a reply
        // that never assigns it has no field 2, which Read then leaves at 0.
        if (__isset.AvatarId)
        {
          field.Name = "AvatarId";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 2;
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
