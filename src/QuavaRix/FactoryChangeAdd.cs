/*
 * Wraps a single nested Factory value as struct field 1 and moves it across a Thrift protocol. The
 * inner encoding is handed to Factory's own Read and Write, and the setter's __isset flag decides
 * whether Write emits the field at all.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FactoryChangeAdd : TBase
  {
    private Factory _NewFactory;

    public Factory NewFactory
    {
      get
      {
        return _NewFactory;
      }
      set
      {
        __isset.NewFactory = true;
        this._NewFactory = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool NewFactory;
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
                // A fresh Factory is created for each occurrence, so a repeated field 1 replaces
                // the earlier object rather than merging into it.
                NewFactory = new Factory();
                NewFactory.Read(ip);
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
        TStruct struc = new TStruct("FactoryChangeAdd");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Both tests are needed: assigning null through the setter still raises the flag, and the
        // null check keeps Write from calling into a missing object, so a null NewFactory is
        // simply left out.
        if (NewFactory != null && __isset.NewFactory)
        {
          field.Name = "NewFactory";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          NewFactory.Write(op);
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
