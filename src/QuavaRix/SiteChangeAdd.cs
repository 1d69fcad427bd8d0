/*
 * Holds a single integer, FieldSlotRef, and serializes it as Thrift field 1 when it has been
 * assigned. Read restores it through the setter, so the assigned flag follows the decoded data.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class SiteChangeAdd : TBase
  {
    private int _FieldSlotRef;

    public int FieldSlotRef
    {
      get
      {
        return _FieldSlotRef;
      }
      set
      {
        // Assigning 0 still marks the field, so it is written. An untouched instance writes only
        // the stop marker and reads back with FieldSlotRef at 0.
        __isset.FieldSlotRef = true;
        this._FieldSlotRef = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool FieldSlotRef;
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
          // Any other field ID, or field 1 with a non-I32 type, is skipped so the rest of the
          // struct can still be decoded.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                FieldSlotRef = ip.ReadI32();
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
        TStruct struc = new TStruct("SiteChangeAdd");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.FieldSlotRef)
        {
          field.Name = "FieldSlotRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(FieldSlotRef);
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
