/*
 * Carries a 32-bit Hit value and a 16-bit SizeUpRatio and serializes them as a Thrift struct with
 * field IDs 1 and 2. Setters flag each field as assigned, Read fills fields through those setters,
 * and Write emits only flagged fields before the Stop marker.
 */
using System;
using Thrift.Protocol;
namespace QuavaRix.Blueprint
{
  public class PondFishingSizeUp : Thrift.Protocol.TBase
  {
    private int _Hit;
    private short _SizeUpRatio;
    private Isset __isset;
    private struct Isset {
      public bool Hit;
      public bool SizeUpRatio;
    }

    public int Hit {
      get {
        return _Hit;
      }
      set {
        __isset.Hit = true;
        this._Hit = value;
      }
    }

    public short SizeUpRatio {
      get {
        return _SizeUpRatio;
      }
      set {
        __isset.SizeUpRatio = true;
        this._SizeUpRatio = value;
      }
    }


    /// <summary>
    /// Read does not reset fields first, so calling it on a used object keeps any value the stream
    /// omits.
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
                Hit = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // SizeUpRatio travels as I16; if a writer sends it as I32 the type check fails and the
            // value is skipped, leaving the property at its earlier value and its flag unchanged.
            case 2:
              if (field.Type == Thrift.Protocol.TType.I16) {
                SizeUpRatio = iprot.ReadI16();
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
        TStruct struc = new TStruct("PondFishingSizeUp");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Hit) {
          field.Name = "Hit";
          field.Type = TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Hit);
          oprot.WriteFieldEnd();
        }
        // The I16 type here and the ReadI16 in Read must agree, or a round trip drops this field
        // through the skip branch.
        if (__isset.SizeUpRatio) {
          field.Name = "SizeUpRatio";
          field.Type = TType.I16;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(SizeUpRatio);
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
