/*
 * Holds up to three optional nested payloads (a state change, a step change and a value change)
 * and moves them to and from a Thrift protocol as a struct with field IDs 1, 2 and 3. Each
 * property setter marks its field in the private Isset flags. Read assigns through those setters,
 * so every field found in the stream becomes flagged. Write sends only fields that are both
 * flagged and non-null, and each nested payload reads and writes itself at its place in the
 * stream.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AchievementChangeBase : TBase
  {
    private AchievementChangeState _AchievementChangeState;
    private AchievementChangeStep _AchievementChangeStep;
    private AchievementChangeValue _AchievementChangeValue;

    public AchievementChangeState AchievementChangeState
    {
      get
      {
        return _AchievementChangeState;
      }
      // Assigning null still marks the field as set; Write leaves it out anyway because it also
      // checks for null.
      set
      {
        __isset.AchievementChangeState = true;
        this._AchievementChangeState = value;
      }
    }

    public AchievementChangeStep AchievementChangeStep
    {
      get
      {
        return _AchievementChangeStep;
      }
      set
      {
        __isset.AchievementChangeStep = true;
        this._AchievementChangeStep = value;
      }
    }

    public AchievementChangeValue AchievementChangeValue
    {
      get
      {
        return _AchievementChangeValue;
      }
      set
      {
        __isset.AchievementChangeValue = true;
        this._AchievementChangeValue = value;
      }
    }

    /// <summary>
    /// One flag per field, all false on a new instance; only the property setters turn them on, and
    /// nothing here clears them.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool AchievementChangeState;
      public bool AchievementChangeStep;
      public bool AchievementChangeValue;
    }

    /// <summary>
    /// Fields missing from the stream keep their current values and flags; only fields that are
    /// read are overwritten.
    /// </summary>
    public void Read(TProtocol ip)
    {
      // Depth is raised before any nested struct is read and lowered in the finally block, so it
      // stays balanced even when a read throws partway through.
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
                // A new instance is made for every occurrence, so if field 1 appears twice the
                // second replaces the first.
                AchievementChangeState = new AchievementChangeState();
                AchievementChangeState.Read(ip);
              }
              else
              {
                // A known ID with the wrong wire type is consumed and dropped, and the property
                // stays as it was.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                AchievementChangeStep = new AchievementChangeStep();
                AchievementChangeStep.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                AchievementChangeValue = new AchievementChangeValue();
                AchievementChangeValue.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // Unknown IDs, for example 4, are skipped whole, so a stream with extra fields can
              // still be read.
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
        TStruct struc = new TStruct("AchievementChangeBase");
        op.WriteStructBegin(struc);
        // One TField is reused; Name, Type and ID are overwritten before each WriteFieldBegin.
        TField field = new TField();
        // Both checks are needed: a payload that was never assigned, or was assigned null, is left
        // out entirely.
        if (AchievementChangeState != null && __isset.AchievementChangeState)
        {
          field.Name = "AchievementChangeState";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          AchievementChangeState.Write(op);
          op.WriteFieldEnd();
        }
        if (AchievementChangeStep != null && __isset.AchievementChangeStep)
        {
          field.Name = "AchievementChangeStep";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          AchievementChangeStep.Write(op);
          op.WriteFieldEnd();
        }
        if (AchievementChangeValue != null && __isset.AchievementChangeValue)
        {
          field.Name = "AchievementChangeValue";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          AchievementChangeValue.Write(op);
          op.WriteFieldEnd();
        }
        // The Stop marker ends the struct, and Read depends on it to leave its loop.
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
