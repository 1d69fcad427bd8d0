/*
 * Sends or receives one 32-bit PosyNo under Thrift field 1, which is written only after the setter
 * has flagged it.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class PosyItemCollectReq : ReqBase, TBase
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
        // Assigning PosyNo, even to 0, flags it so that Write includes field 1; an instance that
        // is never assigned writes no fields.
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
              // Field 1 is accepted only as I32; any other wire type is skipped, and PosyNo keeps
              // its previous value and flag.
              if (field.Type == TType.I32) {
                PosyNo = ip.ReadI32();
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
        // Sits in finally so that a failed read still lowers the depth count raised at the start.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("PosyItemCollectReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // With the flag clear, the struct is encoded as just its begin marker, the stop marker and
        // its end marker.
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
