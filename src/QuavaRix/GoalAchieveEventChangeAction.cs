/*
 * Carries two integer values, ActionValue and GoalAchieveEventRef, and moves them to and from a
 * Thrift protocol as I32 fields 1 and 2. Each property setter records that its value was given.
 * Read fills the properties through those setters. Write emits only the fields recorded that way,
 * so a freshly constructed object writes an empty struct.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class GoalAchieveEventChangeAction : TBase
  {
    private int _ActionValue;
    private int _GoalAchieveEventRef;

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

    /// <summary>
    /// Presence flags kept beside the values. An int at its default 0 cannot be told apart from an
    /// explicit 0 by value alone, so these flags alone decide what Write sends.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool ActionValue;
      public bool GoalAchieveEventRef;
    }

    public void Read(TProtocol ip)
    {
      // Paired with the decrement in the finally block, so the depth counter returns to its prior
      // value even when reading throws.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        // Loops until the Stop marker. An unknown ID, or a field whose wire type is not I32, is
        // skipped, so a stream with extra or differently typed fields still parses and leaves the
        // matching property unset.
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
                GoalAchieveEventRef = ip.ReadI32();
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
        TStruct struc = new TStruct("GoalAchieveEventChangeAction");
        op.WriteStructBegin(struc);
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
        if (__isset.GoalAchieveEventRef)
        {
          field.Name = "GoalAchieveEventRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(GoalAchieveEventRef);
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
