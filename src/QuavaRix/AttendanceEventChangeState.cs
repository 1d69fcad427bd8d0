/*
 * Wraps one AvatarAttendanceEvent as Thrift field 1 so it can travel over any TProtocol. Assigning
 * the property raises a private presence flag. Write sends the field only when that flag is set
 * and the value is non-null. Read builds a new nested object from the stream and skips any field
 * it does not recognise.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AttendanceEventChangeState : TBase
  {
    private AvatarAttendanceEvent _AvatarAttendanceEvent;

    public AvatarAttendanceEvent AvatarAttendanceEvent
    {
      get
      {
        return _AvatarAttendanceEvent;
      }
      set
      {
        __isset.AvatarAttendanceEvent = true;
        this._AvatarAttendanceEvent = value;
      }
    }

    /// <summary>
    /// Presence flags. The setter raises the flag even when null is assigned, and no shown code
    /// lowers it again.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool AvatarAttendanceEvent;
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
                // A new instance is made for every field 1 met. A repeated field 1 therefore
                // replaces the earlier object instead of merging into it.
                AvatarAttendanceEvent = new AvatarAttendanceEvent();
                AvatarAttendanceEvent.Read(ip);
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
        TStruct struc = new TStruct("AttendanceEventChangeState");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Both checks are needed. Assigning null still sets the flag, and calling Write on a null
        // reference would throw NullReferenceException.
        if (AvatarAttendanceEvent != null && __isset.AvatarAttendanceEvent)
        {
          field.Name = "AvatarAttendanceEvent";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          AvatarAttendanceEvent.Write(op);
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
