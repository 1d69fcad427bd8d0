/*
 * Describes a hand count together with the moment it was last updated, serialised over Thrift as
 * an I32 field and an I64 field. The timestamp travels as raw DateTime ticks, so both sides must
 * agree on that encoding rather than on Unix time. Setters flag each value and Write emits only
 * flagged values, so an unset LastUpdateAt is omitted instead of being sent as DateTime.MinValue.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AvatarSpecialtyMakerHandInfo : TBase
  {
    private int _HandCount;
    private DateTime _LastUpdateAt;

    public int HandCount
    {
      get
      {
        return _HandCount;
      }
      set
      {
        __isset.HandCount = true;
        this._HandCount = value;
      }
    }

    public DateTime LastUpdateAt
    {
      get
      {
        return _LastUpdateAt;
      }
      set
      {
        __isset.LastUpdateAt = true;
        this._LastUpdateAt = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool HandCount;
      public bool LastUpdateAt;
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
                HandCount = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64)
              {
                // The ticks rebuild the DateTime with Kind Unspecified, so any UTC or local
                // marking from the sender is not carried over. For example, 10,000,000 ticks reads
                // back as one second after DateTime.MinValue.
                LastUpdateAt = new DateTime(ip.ReadI64());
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
        TStruct struc = new TStruct("AvatarSpecialtyMakerHandInfo");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.HandCount)
        {
          field.Name = "HandCount";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(HandCount);
          op.WriteFieldEnd();
        }
        if (__isset.LastUpdateAt)
        {
          field.Name = "LastUpdateAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Ticks range from 0 to 3,155,378,975,999,999,999 for DateTime.MaxValue, which fits in
          // the signed 64-bit field, so no valid value is truncated.
          op.WriteI64(LastUpdateAt.Ticks);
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
