/*
 * Wraps up to four optional change structs, GoalItemEventChangeAction, GoalItemEventChangeAdd,
 * GoalItemEventChangeRemove and GoalItemEventChangeReward, as struct-typed fields 1 to 4; it is
 * the element type of GoalItemEventBuyAck's GoalItemEventChangeList. Read creates a fresh instance
 * for each struct field it finds and lets that instance read its own fields from the same stream,
 * so the nesting depth grows by one per level. Write emits each member that is both assigned and
 * non-null by calling its Write, then the stop marker. Nothing here limits how many of the four
 * are present, and each is handled on its own.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class GoalItemEventChangeBase : TBase
  {
    /// <summary>
    /// Each member is null until read or assigned. The value is held by reference, so changes made
    /// to the nested object after assignment show up in the next Write.
    /// </summary>
    private GoalItemEventChangeAction _GoalItemEventChangeAction;
    private GoalItemEventChangeAdd _GoalItemEventChangeAdd;
    private GoalItemEventChangeRemove _GoalItemEventChangeRemove;
    private GoalItemEventChangeReward _GoalItemEventChangeReward;

    public GoalItemEventChangeAction GoalItemEventChangeAction
    {
      get
      {
        return _GoalItemEventChangeAction;
      }
      set
      {
        __isset.GoalItemEventChangeAction = true;
        this._GoalItemEventChangeAction = value;
      }
    }

    public GoalItemEventChangeAdd GoalItemEventChangeAdd
    {
      get
      {
        return _GoalItemEventChangeAdd;
      }
      set
      {
        __isset.GoalItemEventChangeAdd = true;
        this._GoalItemEventChangeAdd = value;
      }
    }

    public GoalItemEventChangeRemove GoalItemEventChangeRemove
    {
      get
      {
        return _GoalItemEventChangeRemove;
      }
      set
      {
        __isset.GoalItemEventChangeRemove = true;
        this._GoalItemEventChangeRemove = value;
      }
    }

    public GoalItemEventChangeReward GoalItemEventChangeReward
    {
      get
      {
        return _GoalItemEventChangeReward;
      }
      set
      {
        __isset.GoalItemEventChangeReward = true;
        this._GoalItemEventChangeReward = value;
      }
    }

    /// <summary>
    /// Flags raised by the setters; Read sets them too because it assigns through the properties.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool GoalItemEventChangeAction;
      public bool GoalItemEventChangeAdd;
      public bool GoalItemEventChangeRemove;
      public bool GoalItemEventChangeReward;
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
              // Only a Struct-typed field 1 is read as an action. Any other type under ID 1 is
              // skipped, and the member keeps its earlier value.
              if (field.Type == TType.Struct)
              {
                // A new object per occurrence: if field 1 appears twice, the second read replaces
                // the first rather than merging into it.
                GoalItemEventChangeAction = new GoalItemEventChangeAction();
                // The nested Read consumes up to its own stop marker, leaving the stream at the
                // next field header of this struct.
                GoalItemEventChangeAction.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                GoalItemEventChangeAdd = new GoalItemEventChangeAdd();
                GoalItemEventChangeAdd.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                GoalItemEventChangeRemove = new GoalItemEventChangeRemove();
                GoalItemEventChangeRemove.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.Struct)
              {
                GoalItemEventChangeReward = new GoalItemEventChangeReward();
                GoalItemEventChangeReward.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // Unknown IDs are skipped with their whole value, including nested structs.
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
        TStruct struc = new TStruct("GoalItemEventChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Setting a member to null still raises its flag, so the null test is what keeps Write
        // from calling Write on null.
        if (GoalItemEventChangeAction != null && __isset.GoalItemEventChangeAction)
        {
          field.Name = "GoalItemEventChangeAction";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // The member writes its own struct begin, fields and stop marker inside this field.
          GoalItemEventChangeAction.Write(op);
          op.WriteFieldEnd();
        }
        if (GoalItemEventChangeAdd != null && __isset.GoalItemEventChangeAdd)
        {
          field.Name = "GoalItemEventChangeAdd";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          GoalItemEventChangeAdd.Write(op);
          op.WriteFieldEnd();
        }
        if (GoalItemEventChangeRemove != null && __isset.GoalItemEventChangeRemove)
        {
          field.Name = "GoalItemEventChangeRemove";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          GoalItemEventChangeRemove.Write(op);
          op.WriteFieldEnd();
        }
        if (GoalItemEventChangeReward != null && __isset.GoalItemEventChangeReward)
        {
          field.Name = "GoalItemEventChangeReward";
          field.Type = TType.Struct;
          field.ID = 4;
          op.WriteFieldBegin(field);
          GoalItemEventChangeReward.Write(op);
          op.WriteFieldEnd();
        }
        // Closes this struct after up to four members, so an instance with none assigned still
        // writes a valid empty struct.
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
