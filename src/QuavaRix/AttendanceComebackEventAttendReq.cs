/*
 * Serializes and deserializes a struct holding an int reference under field ID 1 and a 16-bit day
 * number under field ID 2. Setters raise flags in Isset, and Write emits only the flagged fields.
 * Read fills the properties through those same setters and skips unknown IDs or mismatched types.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AttendanceComebackEventAttendReq : ReqBase, TBase
  {
    private int _AttendanceComebackEventRef;
    private short _DayNo;

    public int AttendanceComebackEventRef
    {
      get
      {
        return _AttendanceComebackEventRef;
      }
      set
      {
        __isset.AttendanceComebackEventRef = true;
        this._AttendanceComebackEventRef = value;
      }
    }

    public short DayNo
    {
      get
      {
        return _DayNo;
      }
      set
      {
        // Any assigned value, zero included, marks DayNo for writing; a DayNo never assigned reads
        // back as 0 but is left out of the wire form.
        __isset.DayNo = true;
        this._DayNo = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool AttendanceComebackEventRef;
      public bool DayNo;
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
              if (field.Type == TType.I32)
              {
                AttendanceComebackEventRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              // Field 2 must arrive as I16; a wider integer under ID 2 is skipped, not narrowed,
              // and DayNo stays unset.
              if (field.Type == TType.I16)
              {
                DayNo = ip.ReadI16();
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
        TStruct struc = new TStruct("AttendanceComebackEventAttendReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Only the flags guard these fields, since both are value types and can never be null.
        if (__isset.AttendanceComebackEventRef)
        {
          field.Name = "AttendanceComebackEventRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(AttendanceComebackEventRef);
          op.WriteFieldEnd();
        }
        if (__isset.DayNo)
        {
          field.Name = "DayNo";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(DayNo);
          op.WriteFieldEnd();
        }
        // The Stop marker ends the struct whether zero, one or both fields were written, so a
        // request with no fields assigned still decodes on the other side.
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
