/*
 * Holds one side quest's reference, state, time added, a counter value and a condition flag, and
 * moves them through Thrift as optional fields 1, 2, 3, 4 and 7. Setters record assignment, and
 * Write emits only the recorded fields. Read assigns the fields found in the stream and skips the
 * rest. The time travels as its tick count in an I64, not as text.
 */
using System;

using Thrift.Protocol;

namespace QuavaRix
{
  public class SideQuest  : TBase
  {
    private int _SideQuestRef;
    private SideQuestState _State;
    private DateTime _AddAt;
    private int _Value1;
    private bool _Cond1;

    /// <summary>
    /// Each flag pairs with the field of the same name. A value that is set explicitly is still
    /// written even if it equals the default, such as Cond1 = false.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool SideQuestRef;
      public bool State;
      public bool AddAt;
      public bool Value1;
      public bool Cond1;
    }

    public int SideQuestRef
    {
      get
      {
        return _SideQuestRef;
      }
      set
      {
        __isset.SideQuestRef = true;
        this._SideQuestRef = value;
      }
    }

    public SideQuestState State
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

    public DateTime AddAt
    {
      get
      {
        return _AddAt;
      }
      set
      {
        __isset.AddAt = true;
        this._AddAt = value;
      }
    }

    public int Value1
    {
      get
      {
        return _Value1;
      }
      set
      {
        __isset.Value1 = true;
        this._Value1 = value;
      }
    }

    public bool Cond1
    {
      get
      {
        return _Cond1;
      }
      set
      {
        __isset.Cond1 = true;
        this._Cond1 = value;
      }
    }

    public void Read (TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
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
              if (field.Type == TType.I32) {
                SideQuestRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                State = (SideQuestState)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I64) {
                // new DateTime(long) rebuilds the instant from ticks but with Kind Unspecified,
                // because Write sends only Ticks. A tick count outside DateTime's range makes the
                // constructor throw ArgumentOutOfRangeException.
                AddAt = new DateTime(ip.ReadI64());
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32) {
                Value1 = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // IDs 5 and 6 have no case here, so fields with those IDs fall through to default and
            // are skipped.
            case 7:
              if (field.Type == TType.Bool) {
                Cond1 = ip.ReadBool();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Skip consumes the whole value for its type, including nested structs or lists, so
            // the next ReadFieldBegin starts on a field boundary.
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
        TStruct struc = new TStruct("SideQuest");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.SideQuestRef) {
          field.Name = "SideQuestRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(SideQuestRef);
          op.WriteFieldEnd();
        }
        if (__isset.State) {
          field.Name = "State";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32((int)State);
          op.WriteFieldEnd();
        }
        if (__isset.AddAt) {
          field.Name = "AddAt";
          field.Type = TType.I64;
          field.ID = 3;
          op.WriteFieldBegin(field);
          // Ticks are 100-nanosecond units. An AddAt one second later than another is written as a
          // number 10,000,000 larger, and Read turns that count back into the same instant.
          op.WriteI64(AddAt.Ticks);
          op.WriteFieldEnd();
        }
        if (__isset.Value1) {
          field.Name = "Value1";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(Value1);
          op.WriteFieldEnd();
        }
        if (__isset.Cond1) {
          field.Name = "Cond1";
          field.Type = TType.Bool;
          // ID 7 must match the case in Read. Cond1 is written as Bool, not as an I32 like the
          // other fields.
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteBool(Cond1);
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
