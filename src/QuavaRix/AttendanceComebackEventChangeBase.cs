/*
 * Moves one optional nested AttendanceComebackEventChangeState struct, stored under field ID 1,
 * through a Thrift protocol. Write emits the field only when it was assigned and is non-null, and
 * hands the body to the nested type's Write. Read creates a fresh nested instance and lets it
 * decode its own fields.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AttendanceComebackEventChangeBase : TBase
  {
    private AttendanceComebackEventChangeState _AttendanceComebackEventChangeState;

    public AttendanceComebackEventChangeState AttendanceComebackEventChangeState
    {
      get
      {
        return _AttendanceComebackEventChangeState;
      }
      set
      {
        __isset.AttendanceComebackEventChangeState = true;
        this._AttendanceComebackEventChangeState = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool AttendanceComebackEventChangeState;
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
              // Field 1 must arrive as a Struct; any other type is skipped and the property keeps
              // its previous value and flag.
              if (field.Type == TType.Struct)
              {
                // The new instance is assigned before its Read runs, so if the nested Read throws
                // midway the property already holds a partly filled object and is flagged as set.
                AttendanceComebackEventChangeState = new AttendanceComebackEventChangeState();
                AttendanceComebackEventChangeState.Read(ip);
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
        TStruct struc = new TStruct("AttendanceComebackEventChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // The null test is needed because assigning null through the setter still raises the flag.
        if (AttendanceComebackEventChangeState != null && __isset.AttendanceComebackEventChangeState)
        {
          field.Name = "AttendanceComebackEventChangeState";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          AttendanceComebackEventChangeState.Write(op);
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
