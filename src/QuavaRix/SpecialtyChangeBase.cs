/*
 * Wraps a single optional nested SpecialtyItemChangeCount as a Thrift struct, reading it under
 * field ID 1 and writing it only when it has been assigned and is not null; the nested object does
 * its own field encoding through its Read and Write on the same protocol.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class SpecialtyChangeBase : TBase
  {
    private SpecialtyItemChangeCount _SpecialtyItemChangeCount;
    private Isset __isset;

    public SpecialtyItemChangeCount SpecialtyItemChangeCount
    {
      get
      {
        return _SpecialtyItemChangeCount;
      }
      set
      {
        __isset.SpecialtyItemChangeCount = true;
        this._SpecialtyItemChangeCount = value;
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
              if (field.Type == TType.Struct) {
                // Field 1 always gets a new nested object, replacing any previous one, before the
                // nested reader consumes its fields up to its own stop marker.
                SpecialtyItemChangeCount = new SpecialtyItemChangeCount();
                SpecialtyItemChangeCount.Read(ip);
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
        // The depth raised on entry is lowered here whether or not the nested read succeeded.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("SpecialtyChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Both checks are needed: assigning null still raises the flag, and writing would then
        // call Write on a null reference.
        if (SpecialtyItemChangeCount != null && __isset.SpecialtyItemChangeCount) {
          field.Name = "SpecialtyItemChangeCount";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          SpecialtyItemChangeCount.Write(op);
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

    /// <summary>
    /// Only one flag, for field ID 1.
    /// </summary>
    private struct Isset {
      public bool SpecialtyItemChangeCount;
    }
  }

}
