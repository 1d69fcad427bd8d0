/*
 * Carries one optional 32-bit integer, NewInteriorPoint, as a Thrift struct. Setting the property
 * marks it present in a private flag set. Write emits field 1 only when that flag is on. Read
 * fills the property, and so the flag, when field 1 arrives typed as I32, and skips everything
 * else.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class HouseChangeInteriorPoint : TBase
  {
    private int _NewInteriorPoint;

    public int NewInteriorPoint
    {
      get
      {
        return _NewInteriorPoint;
      }
      set
      {
        // Assigning any value, even 0, marks the field present, so an explicitly set default is
        // still written while an untouched one is omitted.
        __isset.NewInteriorPoint = true;
        this._NewInteriorPoint = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool NewInteriorPoint;
    }

    public void Read(TProtocol ip)
    {
      // Paired with the decrement in finally so the protocol's nesting count stays balanced even
      // when reading throws.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          // A Stop marker ends the struct; fields may arrive in any order, and this loop keeps
          // reading until it sees one.
          if (field.Type == TType.Stop)
          {
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                NewInteriorPoint = ip.ReadI32();
              }
              else
              {
                // A field 1 with an unexpected wire type is skipped rather than misread, leaving
                // NewInteriorPoint unset.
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
        TStruct struc = new TStruct("HouseChangeInteriorPoint");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // When unset, field 1 is left out entirely, so a reader sees no value rather than zero.
        if (__isset.NewInteriorPoint)
        {
          field.Name = "NewInteriorPoint";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(NewInteriorPoint);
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
