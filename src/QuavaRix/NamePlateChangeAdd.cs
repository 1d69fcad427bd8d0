/*
 * Wraps one optional NamePlate as the added-plate change and reads or writes it as field 1 of a
 * Thrift struct.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class NamePlateChangeAdd : TBase
  {
    private NamePlate _NewNamePlate;

    public NamePlate NewNamePlate
    {
      get
      {
        return _NewNamePlate;
      }
      set
      {
        __isset.NewNamePlate = true;
        this._NewNamePlate = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool NewNamePlate;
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
                // A fresh NamePlate replaces any earlier one before it reads its own fields from
                // the same protocol, so a repeated field 1 keeps only its last copy.
                NewNamePlate = new NamePlate();
                NewNamePlate.Read(ip);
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
        // Runs on every exit, so a failed nested NamePlate read still leaves the depth count
        // balanced.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("NamePlateChangeAdd");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Written only when assigned and not null; an unset or null plate yields a struct holding
        // nothing but the stop marker.
        if (NewNamePlate != null && __isset.NewNamePlate)
        {
          field.Name = "NewNamePlate";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          NewNamePlate.Write(op);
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
