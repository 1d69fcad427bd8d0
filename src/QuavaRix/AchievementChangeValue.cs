/*
 * Pairs a group reference with a new integer value, both sent as Thrift 32-bit integers under
 * field IDs 1 and 2. Read assigns through the setters, so decoded fields are flagged, and Write
 * sends only flagged fields. This lets a reader tell an explicit 0 from a field that was absent.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AchievementChangeValue : TBase
  {
    private int _GroupRef;
    private int _NewValue;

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

    public int NewValue
    {
      get
      {
        return _NewValue;
      }
      set
      {
        // Setting NewValue to 0 still flags it, so Write sends 0 instead of leaving the field out.
        __isset.NewValue = true;
        this._NewValue = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool GroupRef;
      public bool NewValue;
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
                // If field 2 appears twice in the stream, the later value wins because each one is
                // assigned in turn.
                NewValue = ip.ReadI32();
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
          // Called after every field, including skipped ones, so the protocol's field framing
          // stays in step.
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
        TStruct struc = new TStruct("AchievementChangeValue");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Example: a freshly built instance with only NewValue = 5 writes field 2 (5) and Stop,
        // with no field 1.
        if (__isset.GroupRef)
        {
          field.Name = "GroupRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(GroupRef);
          op.WriteFieldEnd();
        }
        if (__isset.NewValue)
        {
          field.Name = "NewValue";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(NewValue);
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
