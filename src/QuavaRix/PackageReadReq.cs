/*
 * Holds a single 32-bit package number as a Thrift request struct and converts it to and from a
 * Thrift protocol stream. The PackageNo setter records in a private flag that the value was
 * assigned. Read also assigns through that setter. Write checks the flag, so field 1 is sent only
 * once something has set it.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class PackageReadReq : ReqBase, TBase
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
        // Any assignment, zero included, marks the field as present, and nothing clears the flag
        // again.
        __isset.PackageNo = true;
        this._PackageNo = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool PackageNo;
    }

    public PackageReadReq() {
    }

    public void Read (TProtocol ip)
    {
      // The try/finally keeps the protocol's nesting counter balanced even when reading throws.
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
                // A field 1 with an unexpected wire type is consumed and skipped, leaving
                // PackageNo unset.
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
        TStruct struc = new TStruct("PackageReadReq");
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
        // The stop marker is written even when no field was flagged, so an unassigned request
        // still encodes as an empty struct.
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
