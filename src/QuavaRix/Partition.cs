/*
 * Pairs a 16-bit slot number with a 32-bit furniture reference and moves them through a Thrift
 * protocol. Each setter flags its field as present. Read assigns through the setters, and Write
 * emits only flagged fields, in ID order 1 then 2, followed by the stop marker. Either field may
 * be absent, in which case its getter returns 0.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class Partition : TBase
  {
    private short _SlotNo;
    private int _FurnitureRef;

    public short SlotNo
    {
      get
      {
        return _SlotNo;
      }
      set
      {
        __isset.SlotNo = true;
        this._SlotNo = value;
      }
    }

    public int FurnitureRef
    {
      get
      {
        return _FurnitureRef;
      }
      set
      {
        __isset.FurnitureRef = true;
        this._FurnitureRef = value;
      }
    }


    private Isset __isset;
    private struct Isset {
      public bool SlotNo;
      public bool FurnitureRef;
    }

    public Partition() {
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
              // Field 1 must arrive as I16. A slot number sent as I32, for example, is skipped,
              // and SlotNo stays unset.
              if (field.Type == TType.I16) {
                SlotNo = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                FurnitureRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // This is called after every field, whether it was read, skipped or unknown, so each
          // ReadFieldBegin is matched by a ReadFieldEnd.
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
      // The depth is incremented before writing and decremented in finally, so the count returns
      // to its starting value even if a write throws.
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("Partition");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.SlotNo) {
          field.Name = "SlotNo";
          field.Type = TType.I16;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI16(SlotNo);
          op.WriteFieldEnd();
        }
        if (__isset.FurnitureRef) {
          field.Name = "FurnitureRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(FurnitureRef);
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
