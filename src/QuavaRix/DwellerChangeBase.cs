/*
 * Holds one dweller change as two optional nested records, an addition under field ID 1 and an
 * upgrade under field ID 2, and moves it to and from a Thrift protocol. Each property setter
 * raises a private flag, and Write emits a field only when that flag is set and the value is
 * non-null, so a record never assigned is left off the wire. Read fills whichever of the two
 * arrive, and nothing here stops both from being present at once.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class DwellerChangeBase : TBase
  {
    private DwellerChangeAdd _DwellerChangeAdd;
    private DwellerChangeUpgrade _DwellerChangeUpgrade;

    public DwellerChangeAdd DwellerChangeAdd
    {
      get
      {
        return _DwellerChangeAdd;
      }
      set
      {
        // The flag is raised even when value is null; Write still checks for null, so assigning
        // null leaves the field out of the output.
        __isset.DwellerChangeAdd = true;
        this._DwellerChangeAdd = value;
      }
    }

    public DwellerChangeUpgrade DwellerChangeUpgrade
    {
      get
      {
        return _DwellerChangeUpgrade;
      }
      set
      {
        __isset.DwellerChangeUpgrade = true;
        this._DwellerChangeUpgrade = value;
      }
    }


    /// <summary>
    /// Records which properties were assigned through their setters; on a fresh instance both flags
    /// are false.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool DwellerChangeAdd;
      public bool DwellerChangeUpgrade;
    }

    public void Read (TProtocol ip)
    {
      // Paired with the decrement in finally, so the protocol's depth count stays balanced even
      // when a nested read throws.
      ip.IncrementRecursionDepth();
      try {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.Struct) {
                DwellerChangeAdd = new DwellerChangeAdd();
                DwellerChangeAdd.Read(ip);
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct) {
                DwellerChangeUpgrade = new DwellerChangeUpgrade();
                DwellerChangeUpgrade.Read(ip);
              } else { 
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
      } finally {
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try {
        TStruct struc = new TStruct("DwellerChangeBase");
        op.WriteStructBegin(struc);
        if (__isset.DwellerChangeAdd && DwellerChangeAdd != null) {
          TField field = new TField();
          field.Name = "DwellerChangeAdd";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          DwellerChangeAdd.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.DwellerChangeUpgrade && DwellerChangeUpgrade != null) {
          TField field = new TField();
          field.Name = "DwellerChangeUpgrade";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          DwellerChangeUpgrade.Write(op);
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      } finally {
        op.DecrementRecursionDepth();
      }
    }

  }

}
