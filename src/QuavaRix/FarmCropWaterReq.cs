/*
 * Carries the farm number of a crop-watering request and reads or writes it as a Thrift struct
 * with one I32 field. The field is sent only after FarmNo has been assigned, which the setter
 * records in the Isset flag.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FarmCropWaterReq : ReqBase, TBase
  {
    private int _FarmNo;

    public int FarmNo
    {
      get
      {
        return _FarmNo;
      }
      set
      {
        // Assigning 0 still sets the flag, so a request built with FarmNo = 0 sends 0 explicitly
        // rather than omitting the field.
        __isset.FarmNo = true;
        this._FarmNo = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool FarmNo;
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
              if (field.Type == TType.I32)
              {
                // Reading through the property sets the flag, so a read request can be written
                // again unchanged.
                FarmNo = ip.ReadI32();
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
        TStruct struc = new TStruct("FarmCropWaterReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Without the flag only the stop marker is written, and a reader's FarmNo stays 0.
        if (__isset.FarmNo)
        {
          field.Name = "FarmNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(FarmNo);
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
