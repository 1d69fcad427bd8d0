/*
 * Holds three optional ints, ActionValue, RewardStep and SaleItemRef, as fields 1 to 3 of a Thrift
 * struct that appears nested as field 2 of GoalItemEventChangeBase. Each setter raises its own
 * __isset flag, and Write emits only flagged fields in ascending ID order. Read assigns through
 * the setters, so any field present in the input is flagged and will be written back.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class GoalItemEventChangeAdd : TBase
  {
    private int _ActionValue;
    private int _RewardStep;
    private int _SaleItemRef;

    public int ActionValue
    {
      get
      {
        return _ActionValue;
      }
      set
      {
        __isset.ActionValue = true;
        this._ActionValue = value;
      }
    }

    public int RewardStep
    {
      get
      {
        return _RewardStep;
      }
      set
      {
        __isset.RewardStep = true;
        this._RewardStep = value;
      }
    }

    public int SaleItemRef
    {
      get
      {
        return _SaleItemRef;
      }
      set
      {
        __isset.SaleItemRef = true;
        this._SaleItemRef = value;
      }
    }

    /// <summary>
    /// Three independent flags: assigning one field never marks the others, and none is ever reset
    /// here.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool ActionValue;
      public bool RewardStep;
      public bool SaleItemRef;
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
                ActionValue = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                // RewardStep travels as I32, unlike the I16 Step of
                // GoalAchieveEventRewardCollectReq, so this case takes only TType.I32 and skips
                // other types.
                RewardStep = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                SaleItemRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // IDs other than 1 to 3 are skipped with their values, so reading resumes at the
              // next field header.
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
        TStruct struc = new TStruct("GoalItemEventChangeAdd");
        op.WriteStructBegin(struc);
        // The single TField is refilled for each field, and each ID written here must equal the
        // case number Read uses for the same property.
        TField field = new TField();
        if (__isset.ActionValue)
        {
          field.Name = "ActionValue";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ActionValue);
          op.WriteFieldEnd();
        }
        if (__isset.RewardStep)
        {
          field.Name = "RewardStep";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(RewardStep);
          op.WriteFieldEnd();
        }
        if (__isset.SaleItemRef)
        {
          field.Name = "SaleItemRef";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(SaleItemRef);
          op.WriteFieldEnd();
        }
        // Always written, even when no field was assigned, so an empty instance still forms a
        // complete struct.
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
