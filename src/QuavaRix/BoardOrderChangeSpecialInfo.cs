/*
 * Serializes two 32-bit counts and a reset time as Thrift fields 1 to 3. Each setter marks its
 * field in the private Isset flags, and Write emits only the marked fields. Read fills properties
 * through those setters, so an instance read from the wire writes back the same fields. The time
 * travels as a 64-bit count of DateTime ticks, so its Kind is not kept and comes back Unspecified.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class BoardOrderChangeSpecialInfo : TBase
  {
    private int _ExtraOrderCount;
    private int _RemainOrderLimit;
    private DateTime _WillResetAt;

    public int ExtraOrderCount
    {
      get
      {
        return _ExtraOrderCount;
      }
      set
      {
        __isset.ExtraOrderCount = true;
        this._ExtraOrderCount = value;
      }
    }

    public int RemainOrderLimit
    {
      get
      {
        return _RemainOrderLimit;
      }
      set
      {
        __isset.RemainOrderLimit = true;
        this._RemainOrderLimit = value;
      }
    }

    public DateTime WillResetAt
    {
      get
      {
        return _WillResetAt;
      }
      set
      {
        __isset.WillResetAt = true;
        this._WillResetAt = value;
      }
    }

    /// <summary>
    /// The fields are value types and cannot be null, so these flags alone tell an unsent 0 apart
    /// from a sent 0.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool ExtraOrderCount;
      public bool RemainOrderLimit;
      public bool WillResetAt;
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
          // IDs other than 1 to 3, and known IDs with an unexpected wire type, are skipped so the
          // reader stays aligned with the stream.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                ExtraOrderCount = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                RemainOrderLimit = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I64)
              {
                // The 64-bit value is read as ticks of 100 nanoseconds, so 600000000 means one
                // minute past DateTime.MinValue; a negative value or one above
                // DateTime.MaxValue.Ticks makes the constructor throw.
                WillResetAt = new DateTime(ip.ReadI64());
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
        TStruct struc = new TStruct("BoardOrderChangeSpecialInfo");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Only the flag is tested, so a count that was never assigned is left out rather than sent
        // as 0.
        if (__isset.ExtraOrderCount)
        {
          field.Name = "ExtraOrderCount";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ExtraOrderCount);
          op.WriteFieldEnd();
        }
        if (__isset.RemainOrderLimit)
        {
          field.Name = "RemainOrderLimit";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(RemainOrderLimit);
          op.WriteFieldEnd();
        }
        if (__isset.WillResetAt)
        {
          field.Name = "WillResetAt";
          field.Type = TType.I64;
          field.ID = 3;
          op.WriteFieldBegin(field);
          // Ticks mirrors the conversion in Read, so the value round-trips exactly.
          op.WriteI64(WillResetAt.Ticks);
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
