using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FishTank : TBase
  {
    private long _HelperId;
    private int _Habitat;
    private int _FishTankHabitat;

    public long HelperId
    {
      get
      {
        return _HelperId;
      }
      set
      {
        __isset.HelperId = true;
        this._HelperId = value;
      }
    }

    public int Habitat
    {
      get
      {
        return _Habitat;
      }
      set
      {
        __isset.Habitat = true;
        this._Habitat = value;
      }
    }

    public int FishTankHabitat
    {
      get
      {
        return _FishTankHabitat;
      }
      set
      {
        __isset.FishTankHabitat = true;
        this._FishTankHabitat = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool HelperId;
      public bool Habitat;
      public bool FishTankHabitat;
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
              if (field.Type == TType.I64)
              {
                HelperId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                Habitat = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                FishTankHabitat = ip.ReadI32();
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
        TStruct struc = new TStruct("FishTank");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.HelperId)
        {
          field.Name = "HelperId";
          field.Type = TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI64(HelperId);
          op.WriteFieldEnd();
        }
        if (__isset.Habitat)
        {
          field.Name = "Habitat";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(Habitat);
          op.WriteFieldEnd();
        }
        if (__isset.FishTankHabitat)
        {
          field.Name = "FishTankHabitat";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(FishTankHabitat);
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
