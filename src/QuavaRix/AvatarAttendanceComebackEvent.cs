/*
 * Serialises two 32-bit day numbers and a boolean as Thrift fields 1 (LastAttendDayNo), 2
 * (CompleteRewarded) and 3 (CanAttendDayNo). The IDs and wire types match AvatarAttendanceEvent
 * exactly, so bytes written by either class decode into the other. Only the struct name given to
 * WriteStructBegin differs. Each setter raises a presence flag, Read sets values through those
 * setters, and Write sends only flagged fields.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AvatarAttendanceComebackEvent : TBase
  {
    private int _LastAttendDayNo;
    private bool _CompleteRewarded;
    private int _CanAttendDayNo;

    public int LastAttendDayNo
    {
      get
      {
        return _LastAttendDayNo;
      }
      set
      {
        __isset.LastAttendDayNo = true;
        this._LastAttendDayNo = value;
      }
    }

    public bool CompleteRewarded
    {
      get
      {
        return _CompleteRewarded;
      }
      set
      {
        __isset.CompleteRewarded = true;
        this._CompleteRewarded = value;
      }
    }

    public int CanAttendDayNo
    {
      get
      {
        return _CanAttendDayNo;
      }
      set
      {
        __isset.CanAttendDayNo = true;
        this._CanAttendDayNo = value;
      }
    }

    /// <summary>
    /// Setting CompleteRewarded to false still marks it present, so Write sends an explicit false
    /// instead of omitting the field.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool LastAttendDayNo;
      public bool CompleteRewarded;
      public bool CanAttendDayNo;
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
                LastAttendDayNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              // ID 2 needs TType.Bool. An I32 sent under ID 2 is skipped rather than converted, so
              // the flag stays as it was.
              if (field.Type == TType.Bool)
              {
                CompleteRewarded = ip.ReadBool();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                CanAttendDayNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are consumed whole, so a peer sending extra fields does not misalign the
            // stream.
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
        // Undoes the depth increment even when a nested read throws.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("AvatarAttendanceComebackEvent");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.LastAttendDayNo)
        {
          field.Name = "LastAttendDayNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(LastAttendDayNo);
          op.WriteFieldEnd();
        }
        // Only the flag guards this field, so a false value is written whenever it was assigned.
        if (__isset.CompleteRewarded)
        {
          field.Name = "CompleteRewarded";
          field.Type = TType.Bool;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteBool(CompleteRewarded);
          op.WriteFieldEnd();
        }
        if (__isset.CanAttendDayNo)
        {
          field.Name = "CanAttendDayNo";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(CanAttendDayNo);
          op.WriteFieldEnd();
        }
        // Stop always ends the struct. An instance with nothing assigned is therefore written as
        // an empty struct.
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
