/*
 * Reports a new state for one mission as two I32 fields: the mission number and a MissionState
 * enum value. Read assigns each matching field through its property, which sets its __isset flag.
 * Write emits only flagged fields, in ID order 1 then 2, so a receiver can tell an absent state
 * from one set to the enum's zero value.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class DwellerMissionChangeState : TBase
  {
    private int _MissionNo;
    private MissionState _State;

    public int MissionNo
    {
      get
      {
        return _MissionNo;
      }
      set
      {
        __isset.MissionNo = true;
        this._MissionNo = value;
      }
    }

    public MissionState State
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

    /// <summary>
    /// Both flags start false, so a default-constructed instance writes just the stop marker.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool MissionNo;
      public bool State;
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
                MissionNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                // Any integer is kept as it is. No check limits it to MissionState's named values.
                State = (MissionState)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // Skipping uses the field's declared type to step over the whole value, including
              // nested lists or structs, so the loop stays aligned on the next field header.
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
        TStruct struc = new TStruct("DwellerMissionChangeState");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.MissionNo)
        {
          field.Name = "MissionNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(MissionNo);
          op.WriteFieldEnd();
        }
        if (__isset.State)
        {
          field.Name = "State";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Written as the underlying integer, the same I32 form that Read casts back.
          op.WriteI32((int)State);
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
