/*
 * Wraps one new Aquarium as field 1 of a Thrift struct, the add entry held in slot 1 of
 * AquariumChangeBase. The setter marks the field present. Read builds the Aquarium and lets it
 * read itself, and Write emits it only when it is both flagged and non-null.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AquariumChangeAdd : TBase
  {
    private Aquarium _NewAquarium;

    public Aquarium NewAquarium
    {
      get
      {
        return _NewAquarium;
      }
      set
      {
        __isset.NewAquarium = true;
        this._NewAquarium = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool NewAquarium;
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
              if (field.Type == TType.Struct)
              {
                // A fresh Aquarium is built for each occurrence, so a repeated field 1 replaces
                // the earlier one.
                NewAquarium = new Aquarium();
                NewAquarium.Read(ip);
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
        TStruct struc = new TStruct("AquariumChangeAdd");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // When the field is absent, the struct is written as just a Stop marker, and Read on the
        // receiving side leaves NewAquarium null.
        if (NewAquarium != null && __isset.NewAquarium)
        {
          field.Name = "NewAquarium";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          NewAquarium.Write(op);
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
