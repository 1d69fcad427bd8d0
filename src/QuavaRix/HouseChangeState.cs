/*
 * Wraps a single optional integer, HouseRef, as a Thrift struct with field id 1. The setter marks
 * it present and Write sends it only when marked. Read sets it when an I32 field 1 arrives and
 * skips any other field by its declared type.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class HouseChangeState : TBase
  {
    private int _HouseRef;

    public int HouseRef
    {
      get
      {
        return _HouseRef;
      }
      set
      {
        // Presence is tracked separately from the value, so an explicitly assigned 0 is still
        // written while an untouched field is omitted.
        __isset.HouseRef = true;
        this._HouseRef = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool HouseRef;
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
              // A field 1 of another type is skipped, leaving HouseRef at its default and
              // unflagged.
              if (field.Type == TType.I32)
              {
                HouseRef = ip.ReadI32();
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
        TStruct struc = new TStruct("HouseChangeState");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.HouseRef)
        {
          field.Name = "HouseRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(HouseRef);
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
