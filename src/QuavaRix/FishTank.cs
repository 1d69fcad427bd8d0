/*
 * Describes a tank by its habitat enum and a 64-bit helper ID, serialized as Thrift fields 1 (I32)
 * and 2 (I64). Each setter records presence. Read routes wire values through the setters. Write
 * emits only the present fields, in ascending ID order, then the stop marker. The nested enum
 * gives the habitat its integer wire form.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FishTank : TBase
  {
    private FishTank.FishTankHabitat _Habitat;
    private long _HelperId;

    public FishTank.FishTankHabitat Habitat
    {
      get
      {
        return _Habitat;
      }
      set
      {
        __isset.Habitat = true;
        this._Habitat = value;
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
    /// One flag per property, set only by the setters, so Read marks a field present only when it
    /// arrived with the expected type.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Habitat;
      public bool HelperId;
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
                // The cast does no range check. A wire value of 7 becomes a FishTankHabitat of 7
                // that matches neither named member, and Write sends it back unchanged.
                Habitat = (FishTank.FishTankHabitat)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64)
              {
                // A second field 2 in the same struct overwrites the first; the last value read
                // wins.
                HelperId = ip.ReadI64();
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
        TStruct struc = new TStruct("FishTank");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Habitat)
        {
          field.Name = "Habitat";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // Sea goes on the wire as 1 and River as 0.
          op.WriteI32((int)Habitat);
          op.WriteFieldEnd();
        }
        // A fresh instance reads as HelperId 0 and habitat River, but neither is written until
        // assigned.
        if (__isset.HelperId)
        {
          field.Name = "HelperId";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI64(HelperId);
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

    /// <summary>
    /// These integers are the wire values, so renumbering a member changes what peers decode from
    /// existing data.
    /// </summary>
    public enum FishTankHabitat
    {
      River = 0,
      Sea = 1,
    }
  }
}
