/*
 * Wraps an optional FieldPointChangeFieldPoint as nested Thrift struct field 1 and delegates its
 * contents to that type's own Read and Write. The setter's flag tracks presence, and Write also
 * requires a non-null value.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FieldPointChangeBase : TBase
  {
    private FieldPointChangeFieldPoint _FieldPointChangeFieldPoint;

    public FieldPointChangeFieldPoint FieldPointChangeFieldPoint
    {
      get
      {
        return _FieldPointChangeFieldPoint;
      }
      set
      {
        __isset.FieldPointChangeFieldPoint = true;
        this._FieldPointChangeFieldPoint = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool FieldPointChangeFieldPoint;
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
              // Only a struct-typed field 1 is decoded; any other type is skipped and the property
              // stays as it was.
              if (field.Type == TType.Struct)
              {
                // A new instance is created before reading, so a repeated field 1 replaces the
                // previous object rather than merging into it.
                FieldPointChangeFieldPoint = new FieldPointChangeFieldPoint();
                FieldPointChangeFieldPoint.Read(ip);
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
        TStruct struc = new TStruct("FieldPointChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Both checks matter: a null assigned through the setter has its flag set but is omitted,
        // so readers see the field as absent.
        if (FieldPointChangeFieldPoint != null && __isset.FieldPointChangeFieldPoint)
        {
          field.Name = "FieldPointChangeFieldPoint";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          FieldPointChangeFieldPoint.Write(op);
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
