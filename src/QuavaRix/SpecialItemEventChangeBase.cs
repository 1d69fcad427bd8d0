/*
 * Wraps an optional SpecialItemEventChangeAdd as field 1 of its own Thrift struct. It serves as
 * the element type of the special-item-event change list in the purchase reply. Read decodes the
 * nested record, and Write emits it only when it has been assigned and is not null.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class SpecialItemEventChangeBase : TBase
  {

    public SpecialItemEventChangeBase() {
    }

    private SpecialItemEventChangeAdd _SpecialItemEventChangeAdd;
    public SpecialItemEventChangeAdd SpecialItemEventChangeAdd {
      get {
        return _SpecialItemEventChangeAdd;
      }
      set {
        __isset.SpecialItemEventChangeAdd = true;
        this._SpecialItemEventChangeAdd = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool SpecialItemEventChangeAdd;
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
              if (field.Type == TType.Struct) {
                // A fresh nested object is created before reading, so a previous one is replaced
                // rather than merged with the new data.
                SpecialItemEventChangeAdd = new SpecialItemEventChangeAdd();
                SpecialItemEventChangeAdd.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              // Unknown IDs are consumed and dropped, so a wrapper carrying other kinds of change
              // still decodes, leaving this property as it was.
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
        TStruct struc = new TStruct("SpecialItemEventChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // The null check covers the case where null was assigned, which raises the flag but leaves
        // nothing to write.
        if (SpecialItemEventChangeAdd != null && __isset.SpecialItemEventChangeAdd) {
          field.Name = "SpecialItemEventChangeAdd";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          SpecialItemEventChangeAdd.Write(op);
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
