/*
 * Holds up to two partition change descriptions, a replacement and a removal by reference, as
 * optional nested structs inside one Thrift struct. Read builds a new nested object for each field
 * it meets and lets that object decode itself from the same protocol. Write hands each present
 * object the protocol so it can encode itself inside its field. Nothing requires that exactly one
 * of the two is set, so both, either or neither may be sent.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class PartitionChangeBase : TBase
  {
    private PartitionChangeReplace _PartitionChangeReplace;
    private PartitionChangeRemoveByRef _PartitionChangeRemoveByRef;

    public PartitionChangeReplace PartitionChangeReplace
    {
      get
      {
        return _PartitionChangeReplace;
      }
      set
      {
        // The flag is set for any assigned value, null included.
        __isset.PartitionChangeReplace = true;
        this._PartitionChangeReplace = value;
      }
    }

    public PartitionChangeRemoveByRef PartitionChangeRemoveByRef
    {
      get
      {
        return _PartitionChangeRemoveByRef;
      }
      set
      {
        __isset.PartitionChangeRemoveByRef = true;
        this._PartitionChangeRemoveByRef = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool PartitionChangeReplace;
      public bool PartitionChangeRemoveByRef;
    }

    public PartitionChangeBase() {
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
              // A new instance is created for each occurrence, so a repeated field 1 replaces the
              // earlier object rather than merging into it.
              if (field.Type == TType.Struct) {
                PartitionChangeReplace = new PartitionChangeReplace();
                PartitionChangeReplace.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct) {
                PartitionChangeRemoveByRef = new PartitionChangeRemoveByRef();
                PartitionChangeRemoveByRef.Read(ip);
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

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("PartitionChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A field is written only when it is both flagged and non-null, so an assigned null is
        // left out rather than written as an empty struct.
        if (PartitionChangeReplace != null && __isset.PartitionChangeReplace) {
          field.Name = "PartitionChangeReplace";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          PartitionChangeReplace.Write(op);
          op.WriteFieldEnd();
        }
        if (PartitionChangeRemoveByRef != null && __isset.PartitionChangeRemoveByRef) {
          field.Name = "PartitionChangeRemoveByRef";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          PartitionChangeRemoveByRef.Write(op);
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
