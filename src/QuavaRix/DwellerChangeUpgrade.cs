/*
 * Records an upgrade as two 32-bit integer references, a group under field ID 1 and a dweller
 * under field ID 2, and reads and writes them through a Thrift protocol. Setter flags, not the
 * values themselves, decide what Write emits.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class DwellerChangeUpgrade : TBase
  {
    private int _DwellerGroupRef;
    private int _DwellerRef;

    public int DwellerGroupRef
    {
      get
      {
        return _DwellerGroupRef;
      }
      set
      {
        __isset.DwellerGroupRef = true;
        this._DwellerGroupRef = value;
      }
    }

    public int DwellerRef
    {
      get
      {
        return _DwellerRef;
      }
      set
      {
        __isset.DwellerRef = true;
        this._DwellerRef = value;
      }
    }


    /// <summary>
    /// Because both fields are value types, these flags are the only way to tell an assigned 0 from
    /// the default 0.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool DwellerGroupRef;
      public bool DwellerRef;
    }

    public void Read (TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try {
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
              // A field with ID 1 but a type other than I32 is skipped, so the property keeps
              // whatever value and flag it already had.
              if (field.Type == TType.I32) {
                DwellerGroupRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                DwellerRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are consumed and discarded, so fields this reader does not know about do
            // not break the read.
            default: 
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      } finally {
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try {
        TStruct struc = new TStruct("DwellerChangeUpgrade");
        op.WriteStructBegin(struc);
        // An int cannot be null, so the flag alone decides: DwellerGroupRef = 0 is written, while
        // an untouched default 0 is omitted.
        if (__isset.DwellerGroupRef) {
          TField field = new TField();
          field.Name = "DwellerGroupRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(DwellerGroupRef);
          op.WriteFieldEnd();
        }
        if (__isset.DwellerRef) {
          TField field = new TField();
          field.Name = "DwellerRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(DwellerRef);
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      } finally {
        op.DecrementRecursionDepth();
      }
    }

  }

}
