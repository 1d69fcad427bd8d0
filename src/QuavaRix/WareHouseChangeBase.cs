/*
 * Holds an optional move change and an optional upgrade change, carried through a Thrift protocol
 * as struct fields 1 and 2. Either, both or neither may be present. Read creates a fresh object
 * for each field it finds and lets that object read its own fields. Write emits each one only when
 * it is flagged in __isset and non-null. WareHouseChangeNoti and WareHouseMoveAck hold lists of
 * these, so this type's Read and Write run once per list element.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class WareHouseChangeBase : TBase
  {
    private WareHouseChangeMove _WareHouseChangeMove;
    private WareHouseChangeUpgrade _WareHouseChangeUpgrade;

    public WareHouseChangeMove WareHouseChangeMove
    {
      get
      {
        return _WareHouseChangeMove;
      }
      set
      {
        __isset.WareHouseChangeMove = true;
        this._WareHouseChangeMove = value;
      }
    }

    public WareHouseChangeUpgrade WareHouseChangeUpgrade
    {
      get
      {
        return _WareHouseChangeUpgrade;
      }
      set
      {
        __isset.WareHouseChangeUpgrade = true;
        this._WareHouseChangeUpgrade = value;
      }
    }

    /// <summary>
    /// Flags start false and are raised by the setters, including when null is assigned.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool WareHouseChangeMove;
      public bool WareHouseChangeUpgrade;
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
                // A new instance is created each time, so a repeated field 1 replaces the earlier
                // move rather than merging into it.
                WareHouseChangeMove = new WareHouseChangeMove();
                WareHouseChangeMove.Read(ip);
              }
              else
              {
                // A field 1 with a non-struct type is skipped, and WareHouseChangeMove stays as it
                // was.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                WareHouseChangeUpgrade = new WareHouseChangeUpgrade();
                WareHouseChangeUpgrade.Read(ip);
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
        // Runs even if a nested Read throws, so the depth count returns to its level before this
        // call.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("WareHouseChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Both conditions are needed, because a flagged null would otherwise call Write on null.
        if (WareHouseChangeMove != null && __isset.WareHouseChangeMove)
        {
          field.Name = "WareHouseChangeMove";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          WareHouseChangeMove.Write(op);
          op.WriteFieldEnd();
        }
        if (WareHouseChangeUpgrade != null && __isset.WareHouseChangeUpgrade)
        {
          field.Name = "WareHouseChangeUpgrade";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          WareHouseChangeUpgrade.Write(op);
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
