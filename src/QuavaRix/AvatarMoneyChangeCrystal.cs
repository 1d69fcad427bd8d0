/*
 * Holds a crystal balance update as two 32-bit integers, the new total and the change, and moves
 * it to and from a Thrift protocol. Setting either property through its setter records it in a
 * private presence flag. Write emits only flagged fields, tagged with IDs 1 and 2. Read fills them
 * back through the same setters, so decoded fields are flagged too. A field never set is left off
 * the wire rather than sent as zero.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;
using Talkative;

namespace QuavaRix
{
  public class AvatarMoneyChangeCrystal : TBase , TAbstractBase {
    public AvatarMoneyChangeCrystal() {
    }
    private int _NewCrystal;
    public int NewCrystal {
      get {
        return _NewCrystal;
      }
      set {
        __isset.NewCrystal = true;
        this._NewCrystal = value;
      }
    }

    private int _DeltaCrystal;
    public int DeltaCrystal {
      get {
        return _DeltaCrystal;
      }
      set {
        __isset.DeltaCrystal = true;
        this._DeltaCrystal = value;
      }
    }


    /// <summary>
    /// Presence flags start false for a new instance. Only the property setters turn them on, and
    /// nothing in this class turns them off.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool NewCrystal;
      public bool DeltaCrystal;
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
          // Stop marks the end of the struct's fields, and the switch accepts the fields in any
          // order before it.
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                NewCrystal = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                DeltaCrystal = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // IDs other than 1 and 2 are skipped whole, so data carrying extra fields still
            // decodes and the stream stays aligned for the next field.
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
        TStruct struc = new TStruct("AvatarMoneyChangeCrystal");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.NewCrystal) {
          field.Name = "NewCrystal";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(NewCrystal);
          op.WriteFieldEnd();
        }
        if (__isset.DeltaCrystal) {
          field.Name = "DeltaCrystal";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(DeltaCrystal);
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
