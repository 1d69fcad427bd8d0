using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FactoryChangeRemove : TBase
  {
    private int _FactoryNo;

    public int FactoryNo
    {
      get
      {
        return _FactoryNo;
      }
      set
      {
        __isset.FactoryNo = true;
        this._FactoryNo = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool FactoryNo;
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
              if (field.Type == TType.I32)
              {
                FactoryNo = ip.ReadI32();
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
        TStruct struc = new TStruct("FactoryChangeRemove");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.FactoryNo)
        {
          field.Name = "FactoryNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(FactoryNo);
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
