/*
 * Carries one optional AvatarAttendanceComebackEvent as Thrift struct field 1 and moves it to and
 * from a TProtocol. Setting the property raises a private presence flag. Read raises that flag
 * whenever it parses the field. Write emits the field only when the flag is up and the value is
 * non-null.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AttendanceComebackEventChangeState : TBase
  {
    private AvatarAttendanceComebackEvent _AvatarAttendanceComebackEvent;

    public AvatarAttendanceComebackEvent AvatarAttendanceComebackEvent
    {
      get
      {
        return _AvatarAttendanceComebackEvent;
      }
      set
      {
        // Assigning null still raises the flag, but Write leaves the field out because it also
        // checks the reference.
        __isset.AvatarAttendanceComebackEvent = true;
        this._AvatarAttendanceComebackEvent = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool AvatarAttendanceComebackEvent;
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
          // Field IDs decide what is parsed, not stream order; any ID other than 1 is skipped
          // whole.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.Struct)
              {
                // A new instance is made each time, so a repeated field 1 in the stream replaces
                // the earlier value.
                AvatarAttendanceComebackEvent = new AvatarAttendanceComebackEvent();
                AvatarAttendanceComebackEvent.Read(ip);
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
        TStruct struc = new TStruct("AttendanceComebackEventChangeState");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (AvatarAttendanceComebackEvent != null && __isset.AvatarAttendanceComebackEvent)
        {
          field.Name = "AvatarAttendanceComebackEvent";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          AvatarAttendanceComebackEvent.Write(op);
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
