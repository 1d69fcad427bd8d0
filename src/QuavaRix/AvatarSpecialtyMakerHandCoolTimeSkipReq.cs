/*
 * Holds the crystal cost sent with a cool-time skip request and moves it to and from a Thrift
 * protocol as a single optional I32 field with ID 1. Write emits the field only after CostCrystal
 * has been assigned, so an untouched request is written as an empty struct. Read fills it only
 * when field 1 arrives with the I32 type.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AvatarSpecialtyMakerHandCoolTimeSkipReq : ReqBase, TBase
  {
    private int _CostCrystal;

    public int CostCrystal
    {
      get
      {
        return _CostCrystal;
      }
      set
      {
        __isset.CostCrystal = true;
        this._CostCrystal = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool CostCrystal;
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
              // A field 1 of any other type is skipped, leaving CostCrystal at 0 and its flag
              // unset, so a later Write omits it.
              if (field.Type == TType.I32)
              {
                CostCrystal = ip.ReadI32();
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
        TStruct struc = new TStruct("AvatarSpecialtyMakerHandCoolTimeSkipReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.CostCrystal)
        {
          field.Name = "CostCrystal";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(CostCrystal);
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
