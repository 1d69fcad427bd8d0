/*
 * Reports a fish size for one player, as a 64-bit player id in field 1 and a 32-bit size in field
 * 2. The setters mark each field present. Write emits only marked fields and Read marks whatever
 * it decodes, so an absent field stays 0 and is not written back.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class PondFishingContestChangePlayerRecord : TBase
  {
    private long _PlayerId;
    private int _FishSize;

    public long PlayerId
    {
      get
      {
        return _PlayerId;
      }
      set
      {
        __isset.PlayerId = true;
        this._PlayerId = value;
      }
    }

    public int FishSize
    {
      get
      {
        return _FishSize;
      }
      set
      {
        __isset.FishSize = true;
        this._FishSize = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool PlayerId;
      public bool FishSize;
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
                // ReadI64 fills the whole long, so ids beyond the int range come through intact. A
                // field 1 sent as I32 is skipped, not widened.
                PlayerId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                // FishSize is a plain int with no range check here, so negative or zero sizes are
                // kept as sent.
                FishSize = ip.ReadI32();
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
        TStruct struc = new TStruct("PondFishingContestChangePlayerRecord");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.PlayerId)
        {
          field.Name = "PlayerId";
          field.Type = TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI64(PlayerId);
          op.WriteFieldEnd();
        }
        // With only FishSize set, Write emits field 2 alone and leaves PlayerId out rather than
        // sending 0.
        if (__isset.FishSize)
        {
          field.Name = "FishSize";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(FishSize);
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        // The depth is lowered in finally, which balances the increment even when a protocol write
        // throws.
        op.DecrementRecursionDepth();
      }
    }
  }
}
