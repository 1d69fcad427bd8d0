/*
 * Requests a boat add with a single I32 BoatRef in field 1, serialised through Thrift only if its
 * setter was called.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class BoatAddReq : ReqBase, TBase
  {
    private int _BoatRef;

    public int BoatRef
    {
      get
      {
        return _BoatRef;
      }
      set
      {
        // Any assignment, including 0, marks the field as set, so Write will send it.
        __isset.BoatRef = true;
        this._BoatRef = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool BoatRef;
    }

    public void Read(TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
          {
            break;
          }
          switch (field.ID)
          {
            case 1:
              // A field 1 of any other type is skipped and leaves BoatRef and its flag unchanged.
              if (field.Type == TType.I32)
              {
                BoatRef = ip.ReadI32();
              }
              else
              {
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
        // Runs even if reading throws, keeping the protocol's depth count balanced.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("BoatAddReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Without an assignment the struct is written with no fields, only the stop marker.
        if (__isset.BoatRef)
        {
          field.Name = "BoatRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(BoatRef);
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
