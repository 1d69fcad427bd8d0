/*
 * Encodes a token count and the time it was last updated as Thrift fields 1 and 2. The time
 * travels as a 64-bit tick count: Write sends DateTime.Ticks and Read rebuilds the DateTime from
 * those ticks. Presence flags raised by the property setters decide which fields Write emits.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class PondFishingChangeToken : TBase
  {
    private int _TokenCount;
    private DateTime _TokenLastUpdateAt;

    public int TokenCount
    {
      get
      {
        return _TokenCount;
      }
      set
      {
        // The flag is raised even for 0, so a count of zero is sent rather than dropped.
        __isset.TokenCount = true;
        this._TokenCount = value;
      }
    }

    public DateTime TokenLastUpdateAt
    {
      get
      {
        return _TokenLastUpdateAt;
      }
      set
      {
        __isset.TokenLastUpdateAt = true;
        this._TokenLastUpdateAt = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool TokenCount;
      public bool TokenLastUpdateAt;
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
                TokenCount = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64)
              {
                // new DateTime(ticks) always gives Kind Unspecified, whatever Kind the sender
                // used. It throws ArgumentOutOfRangeException for a tick value outside DateTime's
                // range, which aborts the whole Read.
                TokenLastUpdateAt = new DateTime(ip.ReadI64());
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
        TStruct struc = new TStruct("PondFishingChangeToken");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.TokenCount)
        {
          field.Name = "TokenCount";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(TokenCount);
          op.WriteFieldEnd();
        }
        if (__isset.TokenLastUpdateAt)
        {
          field.Name = "TokenLastUpdateAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Only Ticks are written, so the DateTime's Kind does not travel. One tick is 100 ns, so
          // a time one second after DateTime.MinValue is sent as 10000000.
          op.WriteI64(TokenLastUpdateAt.Ticks);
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
