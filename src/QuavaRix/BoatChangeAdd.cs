/*
 * Wraps a single Boat struct as field 1 and moves it to and from a Thrift protocol, leaving the
 * Boat's own contents to Boat.Read and Boat.Write. A flag set in the setter tracks presence. Write
 * emits the field only when it is both flagged and non-null.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class BoatChangeAdd : TBase
  {
    private Boat _NewBoat;
    private Isset __isset;

    public Boat NewBoat
    {
      get
      {
        return this._NewBoat;
      }
      set
      {
        this.__isset.NewBoat = true;
        this._NewBoat = value;
      }
    }

    public void Read(TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        iprot.ReadStructBegin();
        while (true)
        {
          TField field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
            break;
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.Struct)
              {
                // A fresh Boat is created for each incoming field 1, so a repeated field replaces
                // the earlier object rather than merging into it.
                this.NewBoat = new Boat();
                this.NewBoat.Read(iprot);
                break;
              }
              TProtocolUtil.Skip(iprot, field.Type);
              break;
            default:
              TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol oprot)
    {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct tstruct = new TStruct(nameof (BoatChangeAdd));
        oprot.WriteStructBegin(tstruct);
        // Both checks matter: assigning null still sets the flag, and only the null test keeps
        // Write from calling Write on a missing Boat.
        if (this.NewBoat != null && this.__isset.NewBoat)
        {
          TField field = new TField();
          field.Name = "NewBoat";
          field.Type = TType.Struct;
          field.ID = (short) 1;
          oprot.WriteFieldBegin(field);
          this.NewBoat.Write(oprot);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    private struct Isset
    {
      public bool NewBoat;
    }
  }
}
