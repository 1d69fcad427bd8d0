/*
 * Serializes a single 32-bit PosyNo as Thrift field 1, sending it only after the setter has
 * flagged it as assigned.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class PosyChangeRemove : TBase
  {
    private int _PosyNo;

    public int PosyNo
    {
      get
      {
        return _PosyNo;
      }
      set
      {
        // Without this flag Write omits field 1, so an unassigned PosyNo and one deliberately set
        // to 0 differ on the wire.
        __isset.PosyNo = true;
        this._PosyNo = value;
      }
    }


    private Isset __isset;
    [Serializable]
    private struct Isset {
      public bool PosyNo;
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
                PosyNo = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              // Unknown field IDs are skipped according to their wire type, so a stream carrying
              // extra fields still decodes PosyNo.
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      }
      finally
      {
        // Runs even when a read fails, keeping the protocol's recursion depth count matched to the
        // increment above.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("PosyChangeRemove");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.PosyNo) {
          field.Name = "PosyNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(PosyNo);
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
