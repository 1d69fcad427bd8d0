/*
 * Wraps a single optional 32-bit reference, field ID 1, as a Thrift struct; the setter raises its
 * Isset flag, Write emits the field only when that flag is raised, and Read sets it through the
 * property, so a value read in is written out again.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class SpecialtyItemBuyHackReq : ReqBase, TBase
  {
    private int _SpecialtyRef;
    private Isset __isset;

    public int SpecialtyRef
    {
      get
      {
        return _SpecialtyRef;
      }
      set
      {
        // Any assignment, 0 included, marks the field for writing.
        __isset.SpecialtyRef = true;
        this._SpecialtyRef = value;
      }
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
              // A field 1 with a type other than I32 is skipped, leaving SpecialtyRef at its
              // previous value, 0 on a new object.
              if (field.Type == TType.I32) {
                SpecialtyRef = ip.ReadI32();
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
        TStruct struc = new TStruct("SpecialtyItemBuyHackReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // When the reference was never assigned, the struct is written with no fields.
        if (__isset.SpecialtyRef) {
          field.Name = "SpecialtyRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(SpecialtyRef);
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

    private struct Isset {
      public bool SpecialtyRef;
    }
  }

}
