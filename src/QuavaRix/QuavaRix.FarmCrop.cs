/*
 * Holds two 32-bit integers, FarmNo and CropRef, and moves them to and from a Thrift protocol as a
 * struct with field IDs 1 and 2. Each setter records in the private Isset flags that its value was
 * assigned. Write sends only the flagged fields, so an unassigned field is left out of the output
 * instead of being sent as 0.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FarmCrop : TBase
  {
    private int _FarmNo;
    private int _CropRef;

    public int FarmNo
    {
      get
      {
        return _FarmNo;
      }
      set
      {
        // The flag is set whenever the setter runs, so an explicit 0 still counts as assigned and
        // will be written.
        __isset.FarmNo = true;
        this._FarmNo = value;
      }
    }

    public int CropRef
    {
      get
      {
        return _CropRef;
      }
      set
      {
        __isset.CropRef = true;
        this._CropRef = value;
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
          // Fields are read until the Stop marker. A known ID with the wrong type, or an unknown
          // ID, is skipped, and that property and its flag stay as they were.
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                FarmNo = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                CropRef = ip.ReadI32();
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

    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("FarmCrop");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.FarmNo) {
          field.Name = "FarmNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(FarmNo);
          op.WriteFieldEnd();
        }
        if (__isset.CropRef) {
          field.Name = "CropRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(CropRef);
          op.WriteFieldEnd();
        }
        // The Stop marker is what ends the loop in Read, so it must follow the last field.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private Isset __isset;
    private struct Isset {
      public bool FarmNo;
      public bool CropRef;
    }

  }

}
