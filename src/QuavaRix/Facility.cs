/*
 * Holds one facility record, made up of a number, a reference value, a GrPos position, a
 * Direction, a state and a build time, and maps it to a six-field Thrift struct. Setters record
 * each assignment in __isset. Write emits fields 1 to 6 in ID order, skipping unflagged ones and a
 * null Pos. Read accepts the fields in any order, decodes enums from 32-bit numbers, the position
 * through GrPos's own Read and the build time from a 64-bit tick count. FacilityChangeAdd nests
 * this struct and calls its Read and Write directly.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class Facility : TBase
  {
    private int _FacilityNo;
    private int _FacilityRef;
    private GrPos _Pos;
    private QuavaRix.Blueprint.Direction _Direction;
    private FacilityState _State;
    /// <summary>
    /// Kept as a DateTime but sent as its Ticks, which count 100-nanosecond intervals from
    /// 0001-01-01. For example, DateTime.MinValue plus one second goes out as 10000000.
    /// </summary>
    private DateTime _BuildAt;

    public int FacilityNo
    {
      get
      {
        return _FacilityNo;
      }
      set
      {
        __isset.FacilityNo = true;
        this._FacilityNo = value;
      }
    }

    public int FacilityRef
    {
      get
      {
        return _FacilityRef;
      }
      set
      {
        __isset.FacilityRef = true;
        this._FacilityRef = value;
      }
    }

    public GrPos Pos
    {
      get
      {
        return _Pos;
      }
      set
      {
        __isset.Pos = true;
        this._Pos = value;
      }
    }

    public QuavaRix.Blueprint.Direction Direction
    {
      get
      {
        return _Direction;
      }
      set
      {
        __isset.Direction = true;
        this._Direction = value;
      }
    }

    public FacilityState State
    {
      get
      {
        return _State;
      }
      set
      {
        __isset.State = true;
        this._State = value;
      }
    }

    public DateTime BuildAt
    {
      get
      {
        return _BuildAt;
      }
      set
      {
        __isset.BuildAt = true;
        this._BuildAt = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool FacilityNo;
      public bool FacilityRef;
      public bool Pos;
      public bool Direction;
      public bool State;
      public bool BuildAt;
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
          // The Stop marker ends the struct. Fields before it may come in any order, and each
          // assignment goes through its setter, so it is flagged.
          if (field.Type == TType.Stop)
          {
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                FacilityNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                FacilityRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                // A new GrPos is made for each occurrence, so a Pos object handed out earlier is
                // left unchanged.
                Pos = new GrPos();
                Pos.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32)
              {
                // The enum casts here and for State accept any 32-bit value without checking that
                // it is a defined member.
                Direction = (QuavaRix.Blueprint.Direction)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I32)
              {
                State = (FacilityState)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I64)
              {
                // The DateTime constructor throws ArgumentOutOfRangeException for a tick count
                // below 0 or above DateTime.MaxValue.Ticks. The result has
                // DateTimeKind.Unspecified, so a UTC or Local Kind set before Write is not
                // restored.
                BuildAt = new DateTime(ip.ReadI64());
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
        TStruct struc = new TStruct("Facility");
        op.WriteStructBegin(struc);
        // One TField is reused for every field, so each block must set Name, Type and ID before
        // WriteFieldBegin; otherwise it would carry the previous field's values.
        TField field = new TField();
        if (__isset.FacilityNo)
        {
          field.Name = "FacilityNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(FacilityNo);
          op.WriteFieldEnd();
        }
        if (__isset.FacilityRef)
        {
          field.Name = "FacilityRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(FacilityRef);
          op.WriteFieldEnd();
        }
        // Pos is the only reference field, so it alone needs the null check. Setting Pos to null
        // flags it but still leaves field 3 out.
        if (Pos != null && __isset.Pos)
        {
          field.Name = "Pos";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          Pos.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.Direction)
        {
          field.Name = "Direction";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Direction);
          op.WriteFieldEnd();
        }
        if (__isset.State)
        {
          field.Name = "State";
          field.Type = TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI32((int)State);
          op.WriteFieldEnd();
        }
        if (__isset.BuildAt)
        {
          field.Name = "BuildAt";
          field.Type = TType.I64;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI64(BuildAt.Ticks);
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
