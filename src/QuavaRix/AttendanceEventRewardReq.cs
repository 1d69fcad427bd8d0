/*
 * Serialises a single integer, AttendanceEventRef, as Thrift field 1. Its setter raises a presence
 * flag that Write checks, and Read assigns through the same setter.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AttendanceEventRewardReq : ReqBase, TBase
  {
    private int _AttendanceEventRef;

    public int AttendanceEventRef
    {
      get
      {
        return _AttendanceEventRef;
      }
      set
      {
        // Write checks only this flag. An instance whose property was never assigned sends an
        // empty struct, not a 0.
        __isset.AttendanceEventRef = true;
        this._AttendanceEventRef = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool AttendanceEventRef;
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
              // A field 1 of any type other than I32 is skipped. That leaves the property and its
              // flag as they were.
              if (field.Type == TType.I32)
              {
                AttendanceEventRef = ip.ReadI32();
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
        TStruct struc = new TStruct("AttendanceEventRewardReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // The value itself is not checked, so 0 or negative numbers go out as given once the flag
        // is set.
        if (__isset.AttendanceEventRef)
        {
          field.Name = "AttendanceEventRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(AttendanceEventRef);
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
