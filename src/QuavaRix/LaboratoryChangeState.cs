/*
 * Holds a laboratory reference number, a LaboratoryState and a build time as fields 1 to 3, read
 * from and written to a Thrift protocol. Setters raise __isset flags, and Write emits only flagged
 * fields. BuildAt travels as a 64-bit integer of DateTime ticks and is rebuilt from those ticks on
 * Read.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;


namespace QuavaRix
{
  public class LaboratoryChangeState : TBase
  {
    private int _LaboratoryRef;
    private LaboratoryState _State;
    /// <summary>
    /// The DateTime is stored as given, but only its Ticks cross the wire, so its Kind does not
    /// survive a round trip.
    /// </summary>
    private DateTime _BuildAt;
    private LaboratoryChangeState.Isset __isset;

    public int LaboratoryRef
    {
      get
      {
        return this._LaboratoryRef;
      }
      set
      {
        this.__isset.LaboratoryRef = true;
        this._LaboratoryRef = value;
      }
    }

    public LaboratoryState State
    {
      get
      {
        return this._State;
      }
      set
      {
        this.__isset.State = true;
        this._State = value;
      }
    }

    public DateTime BuildAt
    {
      get
      {
        return this._BuildAt;
      }
      set
      {
        this.__isset.BuildAt = true;
        this._BuildAt = value;
      }
    }

    public void Read(TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          TField tfield = ip.ReadFieldBegin();
          if (tfield.Type == TType.Stop)
            break;
          switch (tfield.ID)
          {
            case 1:
              // LaboratoryRef is read as a plain int with no range check.
              if (tfield.Type == TType.I32)
                this.LaboratoryRef = ip.ReadI32();
              else
                TProtocolUtil.Skip(ip, tfield.Type);
              break;
            case 2:
              // The int is cast to LaboratoryState unchecked, so values with no named member pass
              // through.
              if (tfield.Type == TType.I32)
                this.State = (LaboratoryState) ip.ReadI32();
              else
                TProtocolUtil.Skip(ip, tfield.Type);
              break;
            case 3:
              // new DateTime(long) treats the value as 100-nanosecond ticks, so 10,000,000 gives
              // one second after DateTime.MinValue. The resulting Kind is Unspecified, and a
              // negative or too-large tick count makes the constructor throw
              // ArgumentOutOfRangeException.
              if (tfield.Type == TType.I64)
                this.BuildAt = new DateTime(ip.ReadI64());
              else
                TProtocolUtil.Skip(ip, tfield.Type);
              break;
            default:
              TProtocolUtil.Skip(ip, tfield.Type);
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
        TStruct tstruct = new TStruct(nameof (LaboratoryChangeState));
        op.WriteStructBegin(tstruct);
        if (this.__isset.LaboratoryRef)
        {
          TField tfield = new TField();
          tfield.Name = nameof (LaboratoryRef);
          tfield.Type = TType.I32;
          tfield.ID = (short) 1;
          op.WriteFieldBegin(tfield);
          op.WriteI32(this.LaboratoryRef);
          op.WriteFieldEnd();
        }
        if (this.__isset.State)
        {
          TField tfield = new TField();
          tfield.Name = nameof (State);
          tfield.Type = TType.I32;
          tfield.ID = (short) 2;
          op.WriteFieldBegin(tfield);
          op.WriteI32((int) this.State);
          op.WriteFieldEnd();
        }
        // BuildAt is a value type, so when flagged it is written even if it still holds
        // DateTime.MinValue, which is 0 ticks.
        if (this.__isset.BuildAt)
        {
          TField tfield = new TField();
          tfield.Name = "BuildAt";
          tfield.Type = TType.I64;
          tfield.ID = (short) 3;
          op.WriteFieldBegin(tfield);
          // Writing Ticks is the counterpart of the new DateTime(long) call in Read.
          op.WriteI64(this.BuildAt.Ticks);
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

    private struct Isset
    {
      public bool LaboratoryRef;
      public bool State;
      public bool BuildAt;
    }
  }
}
