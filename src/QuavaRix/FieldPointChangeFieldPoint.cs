/*
 * Carries one 32-bit NewFieldPoint as Thrift field 1 and is read and written as the nested struct
 * in FieldPointChangeBase's field 1. Read sets it through the property so the flag marks it
 * present, and Write sends it only when that flag is true.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FieldPointChangeFieldPoint : TBase
  {
    private int _NewFieldPoint;

    public int NewFieldPoint
    {
      get
      {
        return _NewFieldPoint;
      }
      set
      {
        // Negative and zero values are stored and sent like any other; only whether the setter ran
        // decides inclusion.
        __isset.NewFieldPoint = true;
        this._NewFieldPoint = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool NewFieldPoint;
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
              // A field 1 with a mismatched wire type is skipped, so the value stays unset rather
              // than being misread.
              if (field.Type == TType.I32)
              {
                NewFieldPoint = ip.ReadI32();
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
        // Restores the depth counter even when reading fails, which keeps the protocol's nesting
        // count balanced for the caller.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("FieldPointChangeFieldPoint");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.NewFieldPoint)
        {
          field.Name = "NewFieldPoint";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(NewFieldPoint);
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
