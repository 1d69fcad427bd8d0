/*
 * Carries one DwellerMission record as optional struct field 1. Read creates a new DwellerMission
 * and lets it read itself from the same protocol. Write emits it only when the property was
 * assigned and is non-null.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class DwellerMissionChangeReOpen : TBase
  {
    private DwellerMission _DwellerMission;

    public DwellerMission DwellerMission
    {
      get
      {
        return _DwellerMission;
      }
      set
      {
        __isset.DwellerMission = true;
        this._DwellerMission = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool DwellerMission;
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
              if (field.Type == TType.Struct)
              {
                // A new instance replaces whatever was held before, so a repeated field 1 keeps
                // only its last occurrence and the old object is not reused.
                DwellerMission = new DwellerMission();
                DwellerMission.Read(ip);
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
        TStruct struc = new TStruct("DwellerMissionChangeReOpen");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Assigning null still sets the flag, so the null test is what keeps a null record off the
        // wire.
        if (DwellerMission != null && __isset.DwellerMission)
        {
          field.Name = "DwellerMission";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // The nested record writes its own struct begin, fields and stop marker inside this
          // field.
          DwellerMission.Write(op);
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
