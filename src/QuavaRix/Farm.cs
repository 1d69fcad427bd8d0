/*
 * Holds one farm plot record and converts it to and from Thrift's field-tagged wire form: a farm
 * number, a reference, a GrPos position, a crop reference, a grow time and a helper id. Each
 * property setter records in the private Isset flags that its field was given. Read fills fields
 * through those setters, and Write emits only flagged fields. As a result, a record read from the
 * wire writes back exactly the fields it arrived with. GrowAt travels as a 64-bit tick count
 * rather than as a date.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class Farm : TBase
  {
    private int _FarmNo;
    private int _FarmRef;
    private GrPos _Pos;
    private int _CropRef;
    private DateTime _GrowAt;
    private long _HelperId;

    public int FarmNo
    {
      get
      {
        return _FarmNo;
      }
      set
      {
        // Setting the flag even when the value is 0 is what makes Write send the field; an int
        // that is never assigned is not sent at all, and a reader then sees 0.
        __isset.FarmNo = true;
        this._FarmNo = value;
      }
    }

    public int FarmRef
    {
      get
      {
        return _FarmRef;
      }
      set
      {
        __isset.FarmRef = true;
        this._FarmRef = value;
      }
    }

    public GrPos Pos
    {
      get
      {
        return _Pos;
      }
      set
      {
        __isset.Pos = true;
        this._Pos = value;
      }
    }

    public int CropRef
    {
      get
      {
        return _CropRef;
      }
      set
      {
        __isset.CropRef = true;
        this._CropRef = value;
      }
    }

    public DateTime GrowAt
    {
      get
      {
        return _GrowAt;
      }
      set
      {
        __isset.GrowAt = true;
        this._GrowAt = value;
      }
    }

    public long HelperId
    {
      get
      {
        return _HelperId;
      }
      set
      {
        __isset.HelperId = true;
        this._HelperId = value;
      }
    }

    /// <summary>
    /// All flags start false, so a new Farm writes an empty struct holding only the stop marker
    /// until its properties are assigned.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool FarmNo;
      public bool FarmRef;
      public bool Pos;
      public bool CropRef;
      public bool GrowAt;
      public bool HelperId;
    }

    public void Read(TProtocol ip)
    {
      // This is paired with the decrement in finally so the protocol's nesting counter is restored
      // even when a read throws part-way; the nested GrPos read adds its own level on top.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          // A Stop marker ends the struct. Fields may arrive in any order, and a repeated ID
          // simply overwrites the earlier value.
          if (field.Type == TType.Stop)
          {
            break;
          }
          switch (field.ID)
          {
            case 1:
              // A known ID with an unexpected wire type is skipped rather than misread, which
              // leaves FarmNo and its flag untouched.
              if (field.Type == TType.I32)
              {
                FarmNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                FarmRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                // A fresh GrPos replaces any earlier one, and assigning it through the property
                // sets the Pos flag before the nested read fills it.
                Pos = new GrPos();
                Pos.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32)
              {
                CropRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I64)
              {
                // The I64 is taken as DateTime ticks, 100-nanosecond steps from 0001-01-01. A
                // value of 0 yields DateTime.MinValue, the resulting Kind is Unspecified, and a
                // value outside the DateTime range throws ArgumentOutOfRangeException.
                GrowAt = new DateTime(ip.ReadI64());
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I64)
              {
                HelperId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // Unknown IDs are skipped whole, so input carrying extra fields still parses.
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
        TStruct struc = new TStruct("Farm");
        op.WriteStructBegin(struc);
        // One TField is reused for every field; each block overwrites Name, Type and ID before
        // calling WriteFieldBegin.
        TField field = new TField();
        if (__isset.FarmNo)
        {
          field.Name = "FarmNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(FarmNo);
          op.WriteFieldEnd();
        }
        if (__isset.FarmRef)
        {
          field.Name = "FarmRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(FarmRef);
          op.WriteFieldEnd();
        }
        // Pos needs both the flag and a non-null value, so assigning null marks it as set but
        // still leaves it out of the output.
        if (Pos != null && __isset.Pos)
        {
          field.Name = "Pos";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          Pos.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.CropRef)
        {
          field.Name = "CropRef";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(CropRef);
          op.WriteFieldEnd();
        }
        if (__isset.GrowAt)
        {
          field.Name = "GrowAt";
          field.Type = TType.I64;
          field.ID = 5;
          op.WriteFieldBegin(field);
          // Ticks round-trips exactly with the read side. Kind is not sent, so a Utc or Local
          // value comes back as Unspecified.
          op.WriteI64(GrowAt.Ticks);
          op.WriteFieldEnd();
        }
        if (__isset.HelperId)
        {
          field.Name = "HelperId";
          field.Type = TType.I64;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI64(HelperId);
          op.WriteFieldEnd();
        }
        // The stop marker is what ends the reader's field loop.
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
