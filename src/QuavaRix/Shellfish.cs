/*
 * Holds a numbered record with a creation time and moves it over a Thrift protocol, storing the
 * time as a 64-bit tick count. Setters flag each field in Isset, and Read assigns through those
 * setters. Write emits only flagged fields and ends with the stop marker that Read's loop waits
 * for.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class Shellfish : TBase
  {
    private int _ShellfishNo;
    private DateTime _CreatedAt;

    public int ShellfishNo
    {
      get
      {
        return _ShellfishNo;
      }
      set
      {
        __isset.ShellfishNo = true;
        this._ShellfishNo = value;
      }
    }

    public DateTime CreatedAt
    {
      get
      {
        return _CreatedAt;
      }
      set
      {
        __isset.CreatedAt = true;
        this._CreatedAt = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool ShellfishNo;
      public bool CreatedAt;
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
                ShellfishNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64)
              {
                // Rebuilds the time from its tick count; for example, 10,000,000 ticks gives one
                // second after DateTime.MinValue. The Kind is not carried, so the result is
                // Unspecified, and a count outside DateTime's range makes the constructor throw.
                CreatedAt = new DateTime(ip.ReadI64());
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
        TStruct struc = new TStruct("Shellfish");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.ShellfishNo)
        {
          field.Name = "ShellfishNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ShellfishNo);
          op.WriteFieldEnd();
        }
        if (__isset.CreatedAt)
        {
          field.Name = "CreatedAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Sends Ticks, so the reader's DateTime constructor gets back the same tick count.
          // Neither side converts time zones.
          op.WriteI64(CreatedAt.Ticks);
          op.WriteFieldEnd();
        }
        // The stop marker is what ends the field loop in Read. Without it, a reader would treat
        // whatever bytes follow as more fields.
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
