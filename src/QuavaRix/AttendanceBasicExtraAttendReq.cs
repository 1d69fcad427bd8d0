/*
 * A Thrift request carrying a day number and a month as 16-bit fields. Setting either property
 * marks it in __isset; Write sends only marked fields, tagged 1 for DayNo and 2 for Month, then a
 * stop marker. Read loops until the stop marker, stores matching I16 fields through the setters,
 * which marks them too, and skips anything else.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AttendanceBasicExtraAttendReq : ReqBase, TBase
  {
    private short _DayNo;
    private short _Month;

    public short DayNo
    {
      get
      {
        return _DayNo;
      }
      set
      {
        __isset.DayNo = true;
        this._DayNo = value;
      }
    }

    public short Month
    {
      get
      {
        return _Month;
      }
      set
      {
        __isset.Month = true;
        this._Month = value;
      }
    }

    /// <summary>
    /// Stays false for a field never assigned, so a default 0 is not sent.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool DayNo;
      public bool Month;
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
          // Matching by ID and type lets a field of unknown ID or wrong type be skipped whole,
          // keeping the reader aligned with the next field.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I16)
              {
                DayNo = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I16)
              {
                Month = ip.ReadI16();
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
        // Runs even if reading throws, so the protocol's depth count stays balanced.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("AttendanceBasicExtraAttendReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.DayNo)
        {
          field.Name = "DayNo";
          field.Type = TType.I16;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI16(DayNo);
          op.WriteFieldEnd();
        }
        if (__isset.Month)
        {
          field.Name = "Month";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(Month);
          op.WriteFieldEnd();
        }
        // The stop marker is what ends the reader's field loop.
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
