/*
 * Carries two ints, NewFamePoint and DeltaFamePoint, over a Thrift protocol as field IDs 1 and 2.
 * Setters flag presence in __isset, Write emits only flagged fields, and Read loops until the Stop
 * marker, assigning matching I32 fields through the setters and skipping the rest.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FameChangePoint : TBase
  {
    private int _NewFamePoint;
    private int _DeltaFamePoint;

    public int NewFamePoint
    {
      get
      {
        return _NewFamePoint;
      }
      set
      {
        __isset.NewFamePoint = true;
        this._NewFamePoint = value;
      }
    }

    public int DeltaFamePoint
    {
      get
      {
        return _DeltaFamePoint;
      }
      set
      {
        __isset.DeltaFamePoint = true;
        this._DeltaFamePoint = value;
      }
    }

    /// <summary>
    /// Because the flags are never cleared here, assigning 0 still sends 0, while a value never
    /// assigned is absent on the wire.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool NewFamePoint;
      public bool DeltaFamePoint;
    }

    public void Read(TProtocol ip)
    {
      // The finally block reverses this increment on every path out of Read.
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
          // Unknown IDs, and IDs 1 or 2 arriving with a type other than I32, are skipped so the
          // stream stays aligned.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                NewFamePoint = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                DeltaFamePoint = ip.ReadI32();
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
        TStruct struc = new TStruct("FameChangePoint");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.NewFamePoint)
        {
          field.Name = "NewFamePoint";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(NewFamePoint);
          op.WriteFieldEnd();
        }
        if (__isset.DeltaFamePoint)
        {
          field.Name = "DeltaFamePoint";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(DeltaFamePoint);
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
