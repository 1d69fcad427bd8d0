/*
 * Answers an avatar preview request with a result code in field 1 and, in field 2, a nested
 * AvatarPreview that serializes itself on the same protocol. Both values are sent only after being
 * assigned through their setters, and Read assigns through those setters, so a decoded reply
 * re-encodes with the same fields present.
 */
namespace QuavaRix
{

  /// <summary>
  /// 아바타 정보 조회 응답
  /// </summary>
  public class AvatarPreviewAck : AckBase, Thrift.Protocol.TBase
  {
    private PreviewResult _Result;
    private AvatarPreview _Preview;

    public PreviewResult Result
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

    public AvatarPreview Preview
    {
      get
      {
        return _Preview;
      }
      set
      {
        __isset.Preview = true;
        this._Preview = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool Result;
      public bool Preview;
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
              if (field.Type == Thrift.Protocol.TType.I32) {
                // The result is read as a raw 32-bit integer and cast to PreviewResult without any
                // range check.
                Result = (PreviewResult)iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // The nested Read raises the same protocol's recursion depth again, so a preview
                // inside this reply counts as two levels deep.
                Preview = new AvatarPreview();
                Preview.Read(iprot);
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AvatarPreviewAck");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Result is written whenever it was assigned, including its zero value, while Preview also
        // needs a non-null object; a reply with no preview therefore carries field 1 alone.
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)Result);
          oprot.WriteFieldEnd();
        }
        if (Preview != null && __isset.Preview)
        {
          field.Name = "Preview";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          Preview.Write(oprot);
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
