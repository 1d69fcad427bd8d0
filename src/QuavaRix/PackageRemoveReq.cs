/*
 * Wraps one 32-bit package number as a Thrift request struct, decoding it with Read and encoding
 * it with Write. Assigning PackageNo, directly or while reading, sets a private presence flag.
 * Write sends field 1 only when that flag is on, so a request that was never assigned writes just
 * the stop marker.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class PackageRemoveReq : ReqBase, TBase
  {
    private int _PackageNo;

    public int PackageNo
    {
      get
      {
        return _PackageNo;
      }
      set
      {
        __isset.PackageNo = true;
        this._PackageNo = value;
      }
    }


    /// <summary>
    /// These are presence flags, one per field. They start false, and only the setters turn them
    /// on.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool PackageNo;
    }

    public PackageRemoveReq() {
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
                PackageNo = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown field IDs are skipped, so a struct carrying extra fields still decodes.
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
        TStruct struc = new TStruct("PackageRemoveReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.PackageNo) {
          field.Name = "PackageNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(PackageNo);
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
