/*
 * Carries one nested Dweller struct as Thrift field 1, describing a dweller that was added. Read
 * constructs a new Dweller and hands it the protocol to decode its own fields. Write delegates in
 * the same way, so this class supplies only the field framing around it.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class DwellerChangeAdd : TBase
  {
    private Dweller _NewDweller;

    public Dweller NewDweller
    {
      get
      {
        return _NewDweller;
      }
      set
      {
        __isset.NewDweller = true;
        this._NewDweller = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool NewDweller;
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
                // A new Dweller is created and assigned before its Read runs, so a failure inside
                // Dweller.Read leaves NewDweller partly filled and marked present.
                NewDweller = new Dweller();
                NewDweller.Read(ip);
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
        TStruct struc = new TStruct("DwellerChangeAdd");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Assigning null marks the field, but the null test keeps Write from emitting it.
        if (NewDweller != null && __isset.NewDweller)
        {
          field.Name = "NewDweller";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          NewDweller.Write(op);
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
