/*
 * Describes one added special-item-event entry: an event reference, a sale item reference, a slot
 * and a purchase count. It serialises them as four Thrift fields with IDs 1 to 4. Setters raise
 * per-field flags, and Write emits only the fields whose flags are raised. Read fills fields
 * through the same setters, so the flags afterwards mirror exactly which fields arrived.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class SpecialItemEventChangeAdd : TBase
  {

    public SpecialItemEventChangeAdd() {
    }

    private int _SpecialItemEventRef;
    public int SpecialItemEventRef {
      get {
        return _SpecialItemEventRef;
      }
      set {
        __isset.SpecialItemEventRef = true;
        this._SpecialItemEventRef = value;
      }
    }

    private int _SaleItemRef;
    public int SaleItemRef {
      get {
        return _SaleItemRef;
      }
      set {
        __isset.SaleItemRef = true;
        this._SaleItemRef = value;
      }
    }

    /// <summary>
    /// Slot and BuyCount are 16-bit, so they hold -32768 to 32767 and travel as I16. Assigning a
    /// larger int would need an explicit cast that wraps, for example 40000 becomes -25536.
    /// </summary>
    private short _Slot;
    public short Slot {
      get {
        return _Slot;
      }
      set {
        __isset.Slot = true;
        this._Slot = value;
      }
    }

    private short _BuyCount;
    public short BuyCount {
      get {
        return _BuyCount;
      }
      set {
        __isset.BuyCount = true;
        this._BuyCount = value;
      }
    }


    /// <summary>
    /// All flags start false and are raised only by the setters. Nothing shown here clears them.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool SpecialItemEventRef;
      public bool SaleItemRef;
      public bool Slot;
      public bool BuyCount;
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
          // Fields may arrive in any order. Duplicates overwrite earlier values, and absent fields
          // keep whatever value the instance already had.
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                SpecialItemEventRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                SaleItemRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              // A mismatched type, for example an I32 sent for Slot, is skipped rather than
              // converted.
              if (field.Type == TType.I16) {
                Slot = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I16) {
                BuyCount = ip.ReadI16();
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
        TStruct struc = new TStruct("SpecialItemEventChangeAdd");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Each field is guarded only by its flag, so set zeros are written while unset fields are
        // left out.
        if (__isset.SpecialItemEventRef) {
          field.Name = "SpecialItemEventRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(SpecialItemEventRef);
          op.WriteFieldEnd();
        }
        if (__isset.SaleItemRef) {
          field.Name = "SaleItemRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(SaleItemRef);
          op.WriteFieldEnd();
        }
        if (__isset.Slot) {
          field.Name = "Slot";
          field.Type = TType.I16;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI16(Slot);
          op.WriteFieldEnd();
        }
        if (__isset.BuyCount) {
          field.Name = "BuyCount";
          field.Type = TType.I16;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI16(BuyCount);
          op.WriteFieldEnd();
        }
        // Marks the end of the field list so the reader's loop stops here.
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
