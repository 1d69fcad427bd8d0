/*
 * Pairs an artifact reference (I32, ID 1) with an item count (I16, ID 2) as a Thrift struct, and
 * ArtifactInfo uses it as a list element. Both fields are optional: setters raise the __isset
 * flags, Write emits only flagged fields, and Read fills them through the setters.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
public class ArtifactItem : TBase
{
  private int _ArtifactRef;
  /// <summary>
  /// Held as a 16-bit value, so counts range from -32768 to 32767. Nothing here rejects negative
  /// values.
  /// </summary>
  private short _ItemCount;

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

  public short ItemCount
  {
    get
    {
      return _ItemCount;
    }
    set
    {
      __isset.ItemCount = true;
      this._ItemCount = value;
    }
  }


  private Isset __isset;
  private struct Isset {
    public bool ArtifactRef;
    public bool ItemCount;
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
            // The wire type must be I16. A count sent as I32 under ID 2 is skipped, and ItemCount
            // stays 0 and unflagged.
            if (field.Type == TType.I16) {
              ItemCount = ip.ReadI16();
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
      ip.DecrementRecursionDepth();
    }
  }

  public void Write(TProtocol op) {
    op.IncrementRecursionDepth();
    try
    {
      TStruct struc = new TStruct("ArtifactItem");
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
      // Presence decides, not value: an explicit ItemCount of 0 is still written.
      if (__isset.ItemCount) {
        field.Name = "ItemCount";
        field.Type = TType.I16;
        field.ID = 2;
        op.WriteFieldBegin(field);
        op.WriteI16(ItemCount);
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
