/*
 * Carries a complete replacement Gacha as its single field 1, and hands the reading and writing of
 * it to that Gacha's own Read and Write. The setter flags the field, and Write emits it only when
 * it is flagged and non-null.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class GachaChangeRenew : TBase
  {
    private Gacha _NewGacha;

    public Gacha NewGacha
    {
      get
      {
        return _NewGacha;
      }
      set
      {
        __isset.NewGacha = true;
        this._NewGacha = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool NewGacha;
    }

    public void Read(TProtocol ip)
    {
      // This counts the current level before the nested Gacha and its boxes add their own levels.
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
                // A new Gacha is built for each field 1 seen, so nothing from an earlier NewGacha
                // is merged into it.
                NewGacha = new Gacha();
                NewGacha.Read(ip);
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
        TStruct struc = new TStruct("GachaChangeRenew");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // An instance whose NewGacha was never set, or was set to null, writes an empty struct
        // containing only Stop.
        if (NewGacha != null && __isset.NewGacha)
        {
          field.Name = "NewGacha";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          NewGacha.Write(op);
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
