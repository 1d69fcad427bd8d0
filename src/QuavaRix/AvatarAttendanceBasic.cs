/*
 * Carries four 32-bit integers as Thrift fields 1 to 4, in declaration order: LastAttendDayNo,
 * CanAttendDayNo, RemainExtraCount and CanExtraAttendDayNo. Each setter raises its own presence
 * flag, and Read assigns through those setters for every I32 field it recognises. Write emits only
 * flagged fields, so a value received is sent back, while a default 0 that was never assigned is
 * left out. No ranges or relationships among the four values are enforced.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AvatarAttendanceBasic : TBase
  {
    private int _LastAttendDayNo;
    private int _CanAttendDayNo;
    private int _RemainExtraCount;
    private int _CanExtraAttendDayNo;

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

    public int RemainExtraCount
    {
      get
      {
        return _RemainExtraCount;
      }
      set
      {
        __isset.RemainExtraCount = true;
        this._RemainExtraCount = value;
      }
    }

    public int CanExtraAttendDayNo
    {
      get
      {
        return _CanExtraAttendDayNo;
      }
      set
      {
        __isset.CanExtraAttendDayNo = true;
        this._CanExtraAttendDayNo = value;
      }
    }

    /// <summary>
    /// All four fields are ints, so an unset value and an explicit 0 look the same through the
    /// getters. Only these flags tell them apart.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool LastAttendDayNo;
      public bool CanAttendDayNo;
      public bool RemainExtraCount;
      public bool CanExtraAttendDayNo;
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
          // Fields are matched by ID, not by position, so they may arrive in any order. A field
          // sent twice keeps the later value.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                LastAttendDayNo = ip.ReadI32();
              }
              else
              {
                // A wrong wire type under a known ID is skipped. For example, a string under ID 1
                // leaves LastAttendDayNo untouched.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                CanAttendDayNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                RemainExtraCount = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32)
              {
                CanExtraAttendDayNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // IDs other than 1 to 4 are skipped, so fields added by a peer do not break decoding
            // here.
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
        // Runs even when a read throws, which keeps the protocol's depth counter in step for later
        // messages.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("AvatarAttendanceBasic");
        op.WriteStructBegin(struc);
        // The same TField is reused, and each block below resets its Name, Type and ID before
        // writing.
        TField field = new TField();
        // Suppose only CanAttendDayNo = 5 was assigned. The output is then field 2 holding 5
        // followed by Stop, and a reader sees the other three as unset.
        if (__isset.LastAttendDayNo)
        {
          field.Name = "LastAttendDayNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(LastAttendDayNo);
          op.WriteFieldEnd();
        }
        if (__isset.CanAttendDayNo)
        {
          field.Name = "CanAttendDayNo";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(CanAttendDayNo);
          op.WriteFieldEnd();
        }
        if (__isset.RemainExtraCount)
        {
          field.Name = "RemainExtraCount";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(RemainExtraCount);
          op.WriteFieldEnd();
        }
        if (__isset.CanExtraAttendDayNo)
        {
          field.Name = "CanExtraAttendDayNo";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(CanExtraAttendDayNo);
          op.WriteFieldEnd();
        }
        // Stop ends the struct, and Read relies on it to leave its field loop.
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
