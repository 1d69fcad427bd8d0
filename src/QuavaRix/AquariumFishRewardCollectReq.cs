/*
 * Carries one integer Reward as field 1 (i32) of a Thrift struct, deriving from ReqBase. The
 * setter flags the field in __isset, Write emits it only when flagged, and Read assigns through
 * the setter, so a value that arrived is always sent on again. No range or sign is checked
 * anywhere here.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AquariumFishRewardCollectReq : ReqBase, TBase
  {
    private int _Reward;

    public int Reward
    {
      get
      {
        return _Reward;
      }
      set
      {
        __isset.Reward = true;
        this._Reward = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Reward;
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
                // A field 1 of any other wire type is skipped below, leaving Reward at 0 and
                // unflagged.
                Reward = ip.ReadI32();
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
        TStruct struc = new TStruct("AquariumFishRewardCollectReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // An unflagged field is left out entirely, which a reader sees the same as an absent
        // field.
        if (__isset.Reward)
        {
          field.Name = "Reward";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(Reward);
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
