/*
 * Holds up to two kinds of artifact change, a count change (ID 1) and a record addition (ID 2),
 * each a nested struct that serializes itself. Nothing limits it to one kind: both can be set, and
 * Write then emits both in ID order. Read fills whichever ones appear in the stream.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
public class ArtifactChangeBase : TBase
{
  private ArtifactItemChangeCount _ArtifactItemChangeCount;
  private ArtifactChangeRecordAdd _ArtifactChangeRecordAdd;

  public ArtifactItemChangeCount ArtifactItemChangeCount
  {
    get
    {
      return _ArtifactItemChangeCount;
    }
    set
    {
      __isset.ArtifactItemChangeCount = true;
      this._ArtifactItemChangeCount = value;
    }
  }

  public ArtifactChangeRecordAdd ArtifactChangeRecordAdd
  {
    get
    {
      return _ArtifactChangeRecordAdd;
    }
    set
    {
      __isset.ArtifactChangeRecordAdd = true;
      this._ArtifactChangeRecordAdd = value;
    }
  }


  private Isset __isset;
  private struct Isset {
    public bool ArtifactItemChangeCount;
    public bool ArtifactChangeRecordAdd;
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
        // Unknown field IDs are skipped, so a stream carrying other change kinds still decodes,
        // and only these two are kept.
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.Struct) {
              // A new nested object is created before reading, so a value already held is replaced
              // rather than merged with the incoming fields.
              ArtifactItemChangeCount = new ArtifactItemChangeCount();
              ArtifactItemChangeCount.Read(ip);
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.Struct) {
              ArtifactChangeRecordAdd = new ArtifactChangeRecordAdd();
              ArtifactChangeRecordAdd.Read(ip);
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
      // The decrement in finally runs even when a nested Read throws, so the depth counter is not
      // left raised.
      ip.DecrementRecursionDepth();
    }
  }

  public void Write(TProtocol op) {
    op.IncrementRecursionDepth();
    try
    {
      TStruct struc = new TStruct("ArtifactChangeBase");
      op.WriteStructBegin(struc);
      TField field = new TField();
      // The null check guards the nested Write call; a field assigned null keeps its flag but is
      // left out of the output.
      if (__isset.ArtifactItemChangeCount && ArtifactItemChangeCount != null) {
        field.Name = "ArtifactItemChangeCount";
        field.Type = TType.Struct;
        field.ID = 1;
        op.WriteFieldBegin(field);
        ArtifactItemChangeCount.Write(op);
        op.WriteFieldEnd();
      }
      if (__isset.ArtifactChangeRecordAdd && ArtifactChangeRecordAdd != null) {
        field.Name = "ArtifactChangeRecordAdd";
        field.Type = TType.Struct;
        field.ID = 2;
        op.WriteFieldBegin(field);
        ArtifactChangeRecordAdd.Write(op);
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
