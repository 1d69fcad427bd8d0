/*
 * Wraps one Livestock struct as Thrift field 1, with a presence flag that its setter raises. Read
 * and Write hand the struct's body to Livestock's own methods.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class LivestockChangeAdd : TBase
  {
    private Livestock _Livestock;

    public Livestock Livestock
    {
      get
      {
        return _Livestock;
      }
      set
      {
        __isset.Livestock = true;
        this._Livestock = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Livestock;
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
              // A new Livestock is created before reading, so any earlier instance is replaced
              // rather than updated. A field 1 of another type is skipped and leaves the old
              // instance in place.
              if (field.Type == TType.Struct)
              {
                Livestock = new Livestock();
                Livestock.Read(ip);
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
        TStruct struc = new TStruct("LivestockChangeAdd");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Writing needs both a raised flag and a non-null Livestock. The nested write runs between
        // WriteFieldBegin and WriteFieldEnd, so its fields and Stop marker sit inside field 1.
        if (Livestock != null && __isset.Livestock)
        {
          field.Name = "Livestock";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          Livestock.Write(op);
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
