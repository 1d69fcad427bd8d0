/*
 * Wraps a single optional nested struct, AttendanceEventChangeState, at field ID 1. It is the
 * element type of the attendance-event change list in the attend reply. Read creates a new state
 * object and lets it parse its own fields. Write delegates to the state object's Write, but only
 * when the object is non-null and its flag is set.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AttendanceEventChangeBase : TBase
  {
    private AttendanceEventChangeState _AttendanceEventChangeState;

    public AttendanceEventChangeState AttendanceEventChangeState
    {
      get
      {
        return _AttendanceEventChangeState;
      }
      set
      {
        __isset.AttendanceEventChangeState = true;
        this._AttendanceEventChangeState = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool AttendanceEventChangeState;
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
                // A fresh object is assigned before it reads itself. If that nested read throws,
                // the property still holds the partly read instance.
                AttendanceEventChangeState = new AttendanceEventChangeState();
                AttendanceEventChangeState.Read(ip);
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
        TStruct struc = new TStruct("AttendanceEventChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Assigning null still sets the flag, so the null test is what keeps the nested Write call
        // from running on a null reference.
        if (AttendanceEventChangeState != null && __isset.AttendanceEventChangeState)
        {
          field.Name = "AttendanceEventChangeState";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          AttendanceEventChangeState.Write(op);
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
