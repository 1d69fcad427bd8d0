/*
 * Holds an int Num and a short PriceCrystal and encodes them as a Thrift struct, with Num as field
 * ID 1 (I32) and PriceCrystal as field ID 2 (I16). Setters flag each field, Read fills them
 * through the setters, and Write emits only flagged fields followed by a stop marker.
 */
using System;
using Thrift.Protocol;
namespace QuavaRix.Blueprint {
  public class BoardOrderCost : TBase {
    private int _Num;
    public int Num {
      get {
        return _Num;
      }
      set {
        __isset.Num = true;
        this._Num = value;
      }
    }

    /// <summary>
    /// PriceCrystal is a 16-bit short, so it is limited to -32768 through 32767.
    /// </summary>
    private short _PriceCrystal;
    public short PriceCrystal {
      get {
        return _PriceCrystal;
      }
      set {
        __isset.PriceCrystal = true;
        this._PriceCrystal = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool Num;
      public bool PriceCrystal;
    }

    public BoardOrderCost() {
    }

    public void Read(TProtocol ip) {
      ip.IncrementRecursionDepth();
      try {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          // The loop ends only at the stop marker. Any field ID other than 1 or 2 is skipped.
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                Num = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I16) {
                PriceCrystal = ip.ReadI16();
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
      } finally {
        ip.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// With Num = 4 and PriceCrystal unset, the output is field 1 as I32 4, then stop, with no
    /// PriceCrystal field.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try {
        TStruct struc = new TStruct("BoardOrderCost");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Num) {
          field.Name = "Num";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(Num);
          op.WriteFieldEnd();
        }
        if (__isset.PriceCrystal) {
          field.Name = "PriceCrystal";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(PriceCrystal);
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      } finally {
        op.DecrementRecursionDepth();
      }
    }

  }

}
