/*
 * Holds a group reference, an achievement state and an achievement reference, each sent as a
 * Thrift 32-bit integer under field IDs 1, 2 and 3. Setters flag fields, and Read decodes through
 * those setters and skips anything it does not expect. Write sends only flagged fields, so a
 * reader can tell an explicit 0 from a field that was never set.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AchievementChangeStep : TBase
  {
    private int _GroupRef;
    private AchievementState _State;
    private int _AchivementRef;

    public int GroupRef
    {
      get
      {
        return _GroupRef;
      }
      set
      {
        __isset.GroupRef = true;
        this._GroupRef = value;
      }
    }

    public AchievementState State
    {
      get
      {
        return _State;
      }
      set
      {
        __isset.State = true;
        this._State = value;
      }
    }

    /// <summary>
    /// Read matches this field only by ID 3 and never by name.
    /// </summary>
    public int AchivementRef
    {
      get
      {
        return _AchivementRef;
      }
      set
      {
        __isset.AchivementRef = true;
        this._AchivementRef = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool GroupRef;
      public bool State;
      public bool AchivementRef;
    }

    /// <summary>
    /// Each ID is accepted only with wire type I32; any other type is skipped and that field stays
    /// unset.
    /// </summary>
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
                GroupRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                // Any integer is accepted and cast without validation, so values outside the named
                // members survive a round trip unchanged.
                State = (AchievementState)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                AchivementRef = ip.ReadI32();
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
        // Lowered in finally, so an exception during the read cannot leave the depth counter
        // raised.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("AchievementChangeStep");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Example: with GroupRef = 7 and AchivementRef = 12 assigned, Write sends field 1 (7),
        // field 3 (12) and then Stop; field 2 is skipped because State was never assigned.
        if (__isset.GroupRef)
        {
          field.Name = "GroupRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(GroupRef);
          op.WriteFieldEnd();
        }
        if (__isset.State)
        {
          field.Name = "State";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32((int)State);
          op.WriteFieldEnd();
        }
        if (__isset.AchivementRef)
        {
          field.Name = "AchivementRef";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(AchivementRef);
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
