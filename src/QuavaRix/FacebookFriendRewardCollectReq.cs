/*
 * Holds the reward reference for a friend-reward collect request and serializes it as a Thrift
 * struct with one 32-bit field. The setter flags the value so that Write emits it. Read fills it
 * only from field 1 typed as I32 and skips everything else.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FacebookFriendRewardCollectReq : ReqBase, TBase
  {
    /// <summary>
    /// A value that was never assigned is not sent: the default 0 here is written only if the
    /// setter ran.
    /// </summary>
    private int _RewardRef;

    public int RewardRef
    {
      get
      {
        return _RewardRef;
      }
      set
      {
        __isset.RewardRef = true;
        this._RewardRef = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool RewardRef;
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
                RewardRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // Unknown field IDs are skipped whole, so input carrying extra fields still reads to
              // the end.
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
      // Balanced by the finally block even when writing throws.
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("FacebookFriendRewardCollectReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.RewardRef)
        {
          field.Name = "RewardRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(RewardRef);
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
