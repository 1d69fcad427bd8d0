/*
 * Holds two optional request values, an int GoalAchieveEventRef and a short Step, and converts
 * them to and from a Thrift protocol stream. Each property setter records in __isset that its
 * value was assigned, and Write emits only assigned fields, so a value left at its default is
 * omitted rather than sent as zero. Read loops over incoming fields by ID until the stop marker,
 * stores values through the same setters, and skips any field with an unknown ID or an unexpected
 * wire type.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class GoalAchieveEventRewardCollectReq : ReqBase, TBase
  {
    private int _GoalAchieveEventRef;
    private short _Step;

    public int GoalAchieveEventRef
    {
      get
      {
        return _GoalAchieveEventRef;
      }
      set
      {
        __isset.GoalAchieveEventRef = true;
        this._GoalAchieveEventRef = value;
      }
    }

    public short Step
    {
      get
      {
        return _Step;
      }
      set
      {
        __isset.Step = true;
        this._Step = value;
      }
    }

    /// <summary>
    /// Per-field assignment flags: the setters raise them, nothing here clears them, and Write
    /// reads them to pick which fields to emit.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool GoalAchieveEventRef;
      public bool Step;
    }

    public void Read(TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      // The finally block restores the depth counter even if a read throws partway.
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
                GoalAchieveEventRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              // Step is accepted only as I16, so a field 2 arriving as I32 is skipped and Step
              // stays 0 with its flag unset.
              if (field.Type == TType.I16)
              {
                Step = ip.ReadI16();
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
        TStruct struc = new TStruct("GoalAchieveEventRewardCollectReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.GoalAchieveEventRef)
        {
          field.Name = "GoalAchieveEventRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(GoalAchieveEventRef);
          op.WriteFieldEnd();
        }
        if (__isset.Step)
        {
          field.Name = "Step";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(Step);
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
