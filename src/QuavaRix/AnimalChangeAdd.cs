/*
 * Wraps one Animal as the payload of an add change and serializes it as Thrift struct field 1. The
 * nested Animal reads and writes its own fields, and this class only frames it. Write needs
 * NewAnimal to be both flagged and non-null, so assigning null sets the flag but still writes
 * nothing.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class AnimalChangeAdd : TBase
  {
    private Animal _NewAnimal;
    public Animal NewAnimal
    {
      get
      {
        return _NewAnimal;
      }
      set
      {
        // Assigning null still sets this flag, which is why Write also tests NewAnimal for null.
        __isset.NewAnimal = true;
        this._NewAnimal = value;
      }
    }

    private struct Isset
    {
      public bool NewAnimal;
    }

    private Isset __isset;

    public AnimalChangeAdd()
    {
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
              if (field.Type == TType.Struct) {
                // A new Animal is created before reading, so an earlier NewAnimal object is
                // replaced and not filled in place.
                NewAnimal = new Animal();
                NewAnimal.Read(ip);
              } else { 
                // A field 1 that is not a struct is skipped, and NewAnimal keeps its previous
                // value.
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
        TStruct struc = new TStruct("AnimalChangeAdd");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Both tests must pass: a null NewAnimal is never written even when flagged.
        if (NewAnimal != null && __isset.NewAnimal) {
          field.Name = "NewAnimal";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          NewAnimal.Write(op);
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
