/*
 * Holds one optional 32-bit AttendanceComebackEventRef and reads or writes it as Thrift field 1
 * through a TProtocol. A private flag tells an assigned value apart from the default of 0.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AttendanceComebackEventRewardReq : ReqBase, TBase
  {
    private int _AttendanceComebackEventRef;

    public int AttendanceComebackEventRef
    {
      get
      {
        return _AttendanceComebackEventRef;
      }
      set
      {
        // The flag lets an explicit 0 be sent; without an assignment, Write emits nothing for
        // field 1.
        __isset.AttendanceComebackEventRef = true;
        this._AttendanceComebackEventRef = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool AttendanceComebackEventRef;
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
              // Field 1 must be I32; a field 1 of any other wire type is skipped and leaves the
              // property untouched.
              if (field.Type == TType.I32)
              {
                AttendanceComebackEventRef = ip.ReadI32();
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
        // Runs even when reading throws, keeping the protocol's recursion depth count balanced for
        // later calls.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("AttendanceComebackEventRewardReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Only the flag is tested, because an int cannot be null.
        if (__isset.AttendanceComebackEventRef)
        {
          field.Name = "AttendanceComebackEventRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(AttendanceComebackEventRef);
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
