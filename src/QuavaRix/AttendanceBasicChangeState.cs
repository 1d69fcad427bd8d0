/*
 * Holds one AvatarAttendanceBasic and converts it to and from Thrift as field 1 of type Struct,
 * leaving the inner encoding to that object's own Read and Write. Setting the property marks
 * __isset even when the value is null. Write also requires a non-null value, so a null is simply
 * left out of the stream.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AttendanceBasicChangeState : TBase
  {
    private AvatarAttendanceBasic _AvatarAttendanceBasic;

    public AvatarAttendanceBasic AvatarAttendanceBasic
    {
      get
      {
        return _AvatarAttendanceBasic;
      }
      set
      {
        __isset.AvatarAttendanceBasic = true;
        this._AvatarAttendanceBasic = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool AvatarAttendanceBasic;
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
          // Any field whose ID is not 1, or whose type is not Struct, is consumed with Skip, which
          // keeps the stream aligned for the next field.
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
                AvatarAttendanceBasic = new AvatarAttendanceBasic();
                AvatarAttendanceBasic.Read(ip);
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
      // Increments before writing so the nested struct's own Write adds to the same depth count;
      // the finally block undoes it.
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("AttendanceBasicChangeState");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (AvatarAttendanceBasic != null && __isset.AvatarAttendanceBasic)
        {
          field.Name = "AvatarAttendanceBasic";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          AvatarAttendanceBasic.Write(op);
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
