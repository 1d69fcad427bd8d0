/*
 * Wraps up to three nested change records (an action, a reset and a reward) as struct fields 1 to
 * 3 of one Thrift struct, and hands each nested body to that type's own Read and Write. Setters
 * flag a field as present. Read builds a fresh nested object for each struct field it meets and
 * reads into it. Write emits a field only when it is both flagged and non-null. Nothing here
 * limits how many of the three are present, so a consumer has to check each property for null.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class GoalAchieveEventChangeBase : TBase
  {
    private GoalAchieveEventChangeAction _GoalAchieveEventChangeAction;
    private GoalAchieveEventChangeReset _GoalAchieveEventChangeReset;
    private GoalAchieveEventChangeReward _GoalAchieveEventChangeReward;

    public GoalAchieveEventChangeAction GoalAchieveEventChangeAction
    {
      get
      {
        return _GoalAchieveEventChangeAction;
      }
      set
      {
        __isset.GoalAchieveEventChangeAction = true;
        this._GoalAchieveEventChangeAction = value;
      }
    }

    public GoalAchieveEventChangeReset GoalAchieveEventChangeReset
    {
      get
      {
        return _GoalAchieveEventChangeReset;
      }
      set
      {
        __isset.GoalAchieveEventChangeReset = true;
        this._GoalAchieveEventChangeReset = value;
      }
    }

    public GoalAchieveEventChangeReward GoalAchieveEventChangeReward
    {
      get
      {
        return _GoalAchieveEventChangeReward;
      }
      set
      {
        __isset.GoalAchieveEventChangeReward = true;
        this._GoalAchieveEventChangeReward = value;
      }
    }

    /// <summary>
    /// Marks which of the three references were assigned. Write also requires non-null, so
    /// assigning null leaves the flag true yet writes nothing for that field.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool GoalAchieveEventChangeAction;
      public bool GoalAchieveEventChangeReset;
      public bool GoalAchieveEventChangeReward;
    }

    public void Read(TProtocol ip)
    {
      // Each nested Read raises the depth again, so every level of nesting counts once against the
      // protocol's limit. The finally block undoes this increment on every path.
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
                // A new instance replaces whatever the property held, so if ID 1 appears twice in
                // the stream only the later body survives.
                GoalAchieveEventChangeAction = new GoalAchieveEventChangeAction();
                GoalAchieveEventChangeAction.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                GoalAchieveEventChangeReset = new GoalAchieveEventChangeReset();
                GoalAchieveEventChangeReset.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                GoalAchieveEventChangeReward = new GoalAchieveEventChangeReward();
                GoalAchieveEventChangeReward.Read(ip);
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
        TStruct struc = new TStruct("GoalAchieveEventChangeBase");
        op.WriteStructBegin(struc);
        // One TField is reused for every field. Each block overwrites Name, Type and ID before
        // WriteFieldBegin, so all three must stay assigned together.
        TField field = new TField();
        // Fields are written in ID order 1, 2, 3, and each nested struct ends with its own Stop
        // marker before WriteFieldEnd. With none set, the output is just this struct's Stop
        // marker.
        if (GoalAchieveEventChangeAction != null && __isset.GoalAchieveEventChangeAction)
        {
          field.Name = "GoalAchieveEventChangeAction";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          GoalAchieveEventChangeAction.Write(op);
          op.WriteFieldEnd();
        }
        if (GoalAchieveEventChangeReset != null && __isset.GoalAchieveEventChangeReset)
        {
          field.Name = "GoalAchieveEventChangeReset";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          GoalAchieveEventChangeReset.Write(op);
          op.WriteFieldEnd();
        }
        if (GoalAchieveEventChangeReward != null && __isset.GoalAchieveEventChangeReward)
        {
          field.Name = "GoalAchieveEventChangeReward";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          GoalAchieveEventChangeReward.Write(op);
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
