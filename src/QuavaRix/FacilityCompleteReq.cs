/*
 * Reads and writes a single 32-bit integer as field ID 1 of a Thrift struct, with a private flag
 * recording whether the property was ever assigned.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FacilityCompleteReq : ReqBase, TBase
  {
    private int _FacilityNo;

    public int FacilityNo
    {
      get
      {
        return _FacilityNo;
      }
      set
      {
        // The flag is what lets Write emit the value; if FacilityNo was never set, Write sends no
        // field at all, even though the getter returns 0.
        __isset.FacilityNo = true;
        this._FacilityNo = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool FacilityNo;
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
              // A field 1 of any type other than I32 is skipped, leaving FacilityNo and its flag
              // untouched.
              if (field.Type == TType.I32)
              {
                FacilityNo = ip.ReadI32();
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
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("FacilityCompleteReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Only the flag is checked, so an assigned 0 is written while an unassigned property is
        // not.
        if (__isset.FacilityNo)
        {
          field.Name = "FacilityNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(FacilityNo);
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
