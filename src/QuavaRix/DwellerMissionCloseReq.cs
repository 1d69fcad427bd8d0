/*
 * Requests closing of the mission identified by MissionNo, sent as I32 field 1. Read accepts field
 * 1 only when it is typed I32 and skips everything else. Write emits MissionNo only after it has
 * been assigned, so an unassigned request serializes as an empty struct holding just the stop
 * marker.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class DwellerMissionCloseReq : ReqBase, TBase
  {
    private int _MissionNo;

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

    private Isset __isset;
    private struct Isset
    {
      public bool MissionNo;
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
                // Going through the property sets the flag, so a request read from the wire writes
                // back with MissionNo present.
                MissionNo = ip.ReadI32();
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
        TStruct struc = new TStruct("DwellerMissionCloseReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Mission number 0 is written if it was assigned, because the flag, not the value,
        // decides.
        if (__isset.MissionNo)
        {
          field.Name = "MissionNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(MissionNo);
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
