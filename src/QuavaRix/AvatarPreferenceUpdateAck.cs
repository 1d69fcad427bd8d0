/*
 * Carries a single result code, an enum sent as Thrift I32 field 1. The setter marks the result
 * present, Read fills it from field 1 and skips every other field, and Write sends the field only
 * when it is marked. An instance whose Result was never set goes out as an empty struct.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AvatarPreferenceUpdateAck : AckBase, TBase
  {
    private AvatarPreferenceUpdateResult _Result;

    public AvatarPreferenceUpdateResult Result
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

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
    }

    public void Read(TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
          {
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                // Any integer is cast unchecked, so a code with no matching enum member still
                // lands in Result.
                Result = (AvatarPreferenceUpdateResult)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // Every other ID is consumed by Skip, so the stream stays aligned for the next field
              // header.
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

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("AvatarPreferenceUpdateAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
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
  }
}
