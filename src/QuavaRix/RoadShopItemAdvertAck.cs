/*
 * Carries the outcome of an advert request as Thrift fields 1 to 3: a RoadShopResult, a DateTime
 * and an advert state. Enums travel as 32-bit integers and the DateTime as its tick count, and
 * Read reverses both conversions. A private flag struct records which properties were assigned,
 * and Write emits only those.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class RoadShopItemAdvertAck : AckBase, TBase
  {
    private RoadShopResult _Result;
    private DateTime _CanAdvertAt;
    private RoadShopItemAdvertState _AdvertState;

    public RoadShopResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        this._Result = value;
      }
    }

    public DateTime CanAdvertAt
    {
      get
      {
        return _CanAdvertAt;
      }
      set
      {
        __isset.CanAdvertAt = true;
        this._CanAdvertAt = value;
      }
    }

    public RoadShopItemAdvertState AdvertState
    {
      get
      {
        return _AdvertState;
      }
      set
      {
        __isset.AdvertState = true;
        this._AdvertState = value;
      }
    }

    /// <summary>
    /// One flag per property is set by the setters and read only by Write. The flags are never
    /// cleared.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool CanAdvertAt;
      public bool AdvertState;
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
                Result = (RoadShopResult)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64)
              {
                // The 64-bit value is taken as ticks, the same count Write sends. DateTime.Kind
                // comes back Unspecified whatever the sender had. A tick count outside DateTime's
                // range makes the constructor throw, and the finally block still restores the
                // depth.
                CanAdvertAt = new DateTime(ip.ReadI64());
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                AdvertState = (RoadShopItemAdvertState)ip.ReadI32();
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
        TStruct struc = new TStruct("RoadShopItemAdvertAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Result is a value type, so only its flag decides whether field 1 is written. If the ack
        // never had Result assigned, the reader keeps the enum's zero value.
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        if (__isset.CanAdvertAt)
        {
          field.Name = "CanAdvertAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Only Ticks is sent, not Kind, so a UTC value and a local value with the same clock
          // reading serialize identically.
          op.WriteI64(CanAdvertAt.Ticks);
          op.WriteFieldEnd();
        }
        if (__isset.AdvertState)
        {
          field.Name = "AdvertState";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32((int)AdvertState);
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
