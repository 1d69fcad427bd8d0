/*
 * Sends an artifact reference (I32, ID 1) and a count (I16, ID 2) as a Thrift struct, using the
 * same optional-field scheme as the other messages. Setters raise __isset flags, Write emits only
 * flagged fields, and Read assigns through the setters.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
public class ArtifactItemAddHackReq : ReqBase, TBase
{
  private int _ArtifactRef;
  /// <summary>
  /// Stored as a short, so a count above 32767 cannot be represented; casting 40000 to short yields
  /// -25536.
  /// </summary>
  private short _Count;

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

  public short Count
  {
    get
    {
      return _Count;
    }
    set
    {
      __isset.Count = true;
      this._Count = value;
    }
  }


  private Isset __isset;
  private struct Isset {
    public bool ArtifactRef;
    public bool Count;
  }

  public void Read (TProtocol ip)
  {
    ip.IncrementRecursionDepth();
    try
    {
      TField field;
      ip.ReadStructBegin();
      while (true)
      {
        field = ip.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        // Field order on the wire does not matter; a Count that arrives before ArtifactRef is
        // handled the same way.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              ArtifactRef = ip.ReadI32();
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          case 2:
            // Only an I16 wire type is accepted for Count; any other type is skipped.
            if (field.Type == TType.I16) {
              Count = ip.ReadI16();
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
      // Runs whether decoding ends normally or by exception, which keeps the depth counter
      // balanced.
      ip.DecrementRecursionDepth();
    }
  }

  public void Write(TProtocol op) {
    op.IncrementRecursionDepth();
    try
    {
      TStruct struc = new TStruct("ArtifactItemAddHackReq");
      op.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.ArtifactRef) {
        field.Name = "ArtifactRef";
        field.Type = TType.I32;
        field.ID = 1;
        op.WriteFieldBegin(field);
        op.WriteI32(ArtifactRef);
        op.WriteFieldEnd();
      }
      if (__isset.Count) {
        field.Name = "Count";
        field.Type = TType.I16;
        field.ID = 2;
        op.WriteFieldBegin(field);
        op.WriteI16(Count);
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
