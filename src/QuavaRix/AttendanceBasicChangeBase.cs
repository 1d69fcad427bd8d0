/*
 * Wraps a single nested AttendanceBasicChangeState and reads and writes it as Thrift field 1 of
 * type Struct, handing the inner encoding to that object's own Read and Write. The setter marks
 * __isset. Write emits the field only when it is both marked and non-null, so an instance with
 * nothing assigned encodes as an empty struct holding just the Stop marker.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AttendanceBasicChangeBase : TBase
  {
    private AttendanceBasicChangeState _AttendanceBasicChangeState;

    public AttendanceBasicChangeState AttendanceBasicChangeState
    {
      get
      {
        return _AttendanceBasicChangeState;
      }
      set
      {
        __isset.AttendanceBasicChangeState = true;
        this._AttendanceBasicChangeState = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool AttendanceBasicChangeState;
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
              if (field.Type == TType.Struct)
              {
                // A fresh instance is built each time field 1 appears, so a repeated field
                // replaces the earlier value instead of merging into it.
                AttendanceBasicChangeState = new AttendanceBasicChangeState();
                AttendanceBasicChangeState.Read(ip);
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
        // Runs in finally so the depth count the protocol keeps stays balanced even when the
        // nested Read throws.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("AttendanceBasicChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (AttendanceBasicChangeState != null && __isset.AttendanceBasicChangeState)
        {
          field.Name = "AttendanceBasicChangeState";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          AttendanceBasicChangeState.Write(op);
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
