/*
 * Encodes a change record as a Thrift struct: a 32-bit reference plus two 16-bit counts, with IDs
 * 1 to 3. Each property setter raises its Isset flag, Read assigns through those setters, and
 * Write emits only the flagged fields in ID order followed by the stop marker. The struct is read
 * and written nested inside SpecialtyChangeBase, which shares the same protocol and recursion
 * depth counter.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class SpecialtyItemChangeCount : TBase
  {
    private int _SpecialtyRef;
    /// <summary>
    /// Both counts are stored as short, the same width as the I16 fields on the wire.
    /// </summary>
    private short _NewItemCount;
    private short _DeltaItemCount;
    private Isset __isset;

    public int SpecialtyRef
    {
      get
      {
        return _SpecialtyRef;
      }
      set
      {
        __isset.SpecialtyRef = true;
        this._SpecialtyRef = value;
      }
    }

    public short NewItemCount
    {
      get
      {
        return _NewItemCount;
      }
      set
      {
        __isset.NewItemCount = true;
        this._NewItemCount = value;
      }
    }

    public short DeltaItemCount
    {
      get
      {
        return _DeltaItemCount;
      }
      set
      {
        __isset.DeltaItemCount = true;
        this._DeltaItemCount = value;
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
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                SpecialtyRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I16) {
                // Example: if field 2 arrives as I32 instead of I16 it is skipped, so NewItemCount
                // stays 0 with its flag false, and a later Write leaves field 2 out.
                NewItemCount = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I16) {
                // The value is taken as read; it is not checked against NewItemCount.
                DeltaItemCount = ip.ReadI16();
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

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("SpecialtyItemChangeCount");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.SpecialtyRef) {
          field.Name = "SpecialtyRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(SpecialtyRef);
          op.WriteFieldEnd();
        }
        if (__isset.NewItemCount) {
          field.Name = "NewItemCount";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(NewItemCount);
          op.WriteFieldEnd();
        }
        // Written only when flagged, so a DeltaItemCount of 0 set by Read or a setter is sent,
        // while an untouched one is not.
        if (__isset.DeltaItemCount) {
          field.Name = "DeltaItemCount";
          field.Type = TType.I16;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI16(DeltaItemCount);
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

    /// <summary>
    /// Flags for IDs 1, 2 and 3, in that order.
    /// </summary>
    private struct Isset {
      public bool SpecialtyRef;
      public bool NewItemCount;
      public bool DeltaItemCount;
    }
  }

}
