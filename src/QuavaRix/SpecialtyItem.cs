/*
 * Carries a reference and a short item count as a Thrift struct with two optional fields, IDs 1
 * and 2. Setters raise Isset flags; Write emits only flagged fields, and Read flags whatever it
 * finds, so a field missing from the stream is also missing when the object is written again.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class SpecialtyItem : TBase
  {
    private int _SpecialtyRef;
    private short _ItemCount;
    private Isset __isset;

    public int SpecialtyRef
    {
      get
      {
        return _SpecialtyRef;
      }
      set
      {
        // Raised even for 0, so an assigned zero is still written.
        __isset.SpecialtyRef = true;
        this._SpecialtyRef = value;
      }
    }

    public short ItemCount
    {
      get
      {
        return _ItemCount;
      }
      set
      {
        __isset.ItemCount = true;
        this._ItemCount = value;
      }
    }

    /// <summary>
    /// Reads tagged fields until the stop marker; unknown IDs, and known IDs with the wrong wire
    /// type, are skipped without changing any property.
    /// </summary>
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
              // The count is a 16-bit field on the wire and in the property, so the value range is
              // −32768 to 32767.
              if (field.Type == TType.I32) {
                SpecialtyRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I16) {
                ItemCount = ip.ReadI16();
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
        TStruct struc = new TStruct("SpecialtyItem");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // With neither property set, Write emits only the empty struct with its stop marker.
        if (__isset.SpecialtyRef) {
          field.Name = "SpecialtyRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(SpecialtyRef);
          op.WriteFieldEnd();
        }
        if (__isset.ItemCount) {
          field.Name = "ItemCount";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(ItemCount);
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
    /// Field order here matches field IDs 1 and 2.
    /// </summary>
    private struct Isset {
      public bool SpecialtyRef;
      public bool ItemCount;
    }
  }

}
