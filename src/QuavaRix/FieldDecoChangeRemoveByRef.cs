/*
 * Holds one optional 32-bit integer, ArtifactRef, serialized as Thrift field ID 1 of type I32.
 * Setting the property records presence in __isset, and Write emits the field only when it is
 * present. Read assigns through the setter, so presence is kept across a read-then-write round
 * trip.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FieldDecoChangeRemoveByRef : TBase
  {
    private int _ArtifactRef;

    public int ArtifactRef
    {
      get
      {
        return _ArtifactRef;
      }
      set
      {
        __isset.ArtifactRef = true;
        this._ArtifactRef = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool ArtifactRef;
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
              // A field with ID 1 but another wire type is skipped rather than read, leaving
              // ArtifactRef and its flag as they were before the call.
              if (field.Type == TType.I32)
              {
                ArtifactRef = ip.ReadI32();
              }
              else
              {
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
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("FieldDecoChangeRemoveByRef");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Example: after ArtifactRef = 42, Write produces field 1 = 42 followed by the stop
        // marker; with no assignment, only the stop marker is written.
        if (__isset.ArtifactRef)
        {
          field.Name = "ArtifactRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ArtifactRef);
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
