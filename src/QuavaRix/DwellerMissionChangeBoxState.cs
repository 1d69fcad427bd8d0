/*
 * Describes a change to one mission box as four scalar fields. Box number and remaining count are
 * 16-bit integers, mission number is a 32-bit integer, and box state is an enum sent as a 32-bit
 * integer. Read fills each property whose ID and wire type match, and Write emits a field only
 * when its __isset flag is true. Because these are value types, the flag rather than a null check
 * decides presence: a property left at its default zero is omitted, while one explicitly set to
 * zero is written.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class DwellerMissionChangeBoxState : TBase
  {
    private short _BoxNo;
    private MissionBoxState _BoxState;
    private int _MissionNo;
    private short _RemainCount;

    public short BoxNo
    {
      get
      {
        return _BoxNo;
      }
      set
      {
        __isset.BoxNo = true;
        this._BoxNo = value;
      }
    }

    public MissionBoxState BoxState
    {
      get
      {
        return _BoxState;
      }
      set
      {
        __isset.BoxState = true;
        this._BoxState = value;
      }
    }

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

    public short RemainCount
    {
      get
      {
        return _RemainCount;
      }
      set
      {
        __isset.RemainCount = true;
        this._RemainCount = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool BoxNo;
      public bool BoxState;
      public bool MissionNo;
      public bool RemainCount;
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
              if (field.Type == TType.I16)
              {
                // Assigning through the property marks BoxNo as set, so reading a struct and
                // writing it back reproduces exactly the fields that arrived.
                BoxNo = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                // The cast accepts any 32-bit value, including ones with no named MissionBoxState
                // member, and Write sends it back unchanged.
                BoxState = (MissionBoxState)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                MissionNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I16)
              {
                // A field 4 sent as I32 instead of I16 fails the type check above and is skipped,
                // leaving RemainCount at its current value.
                RemainCount = ip.ReadI16();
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
        TStruct struc = new TStruct("DwellerMissionChangeBoxState");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Only the flag is tested. BoxNo = 0 is written as field 1 with value 0, but a BoxNo that
        // was never assigned produces nothing.
        if (__isset.BoxNo)
        {
          field.Name = "BoxNo";
          field.Type = TType.I16;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI16(BoxNo);
          op.WriteFieldEnd();
        }
        if (__isset.BoxState)
        {
          field.Name = "BoxState";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // The enum goes out as its underlying integer, matching the I32 type that Read expects
          // for field 2.
          op.WriteI32((int)BoxState);
          op.WriteFieldEnd();
        }
        if (__isset.MissionNo)
        {
          field.Name = "MissionNo";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(MissionNo);
          op.WriteFieldEnd();
        }
        if (__isset.RemainCount)
        {
          field.Name = "RemainCount";
          field.Type = TType.I16;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI16(RemainCount);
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
