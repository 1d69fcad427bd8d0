/*
 * Holds one event quest entry, with two booleans, a reference number, a nested NpcOrder from the
 * Blueprint namespace, a state enum and two integer values, and converts it to and from a Thrift
 * struct. Unlike the request and reply classes beside it, it derives from no base class and
 * implements only TBase. Setters mark each field in __isset, Read assigns through the setters, and
 * Write emits only marked fields. NpcOrder must also be non-null to be written.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class EventQuest : TBase
  {
    /// <summary>
    /// These fields hold only the values; presence is tracked in __isset. A false or 0 here can
    /// mean either that the field is unset or that it was set to that value.
    /// </summary>
    private bool _Cond1;
    private bool _Cond2;
    private int _EventQuestRef;
    private QuavaRix.Blueprint.NpcOrder _NpcOrder;
    private EventQuestState _State;
    private int _Value1;
    private int _Value2;

    public bool Cond1
    {
      get
      {
        return _Cond1;
      }
      set
      {
        // Setting false still marks the field, so Write sends an explicit false rather than
        // omitting it.
        __isset.Cond1 = true;
        this._Cond1 = value;
      }
    }

    public bool Cond2
    {
      get
      {
        return _Cond2;
      }
      set
      {
        __isset.Cond2 = true;
        this._Cond2 = value;
      }
    }

    public int EventQuestRef
    {
      get
      {
        return _EventQuestRef;
      }
      set
      {
        __isset.EventQuestRef = true;
        this._EventQuestRef = value;
      }
    }

    public QuavaRix.Blueprint.NpcOrder NpcOrder
    {
      get
      {
        return _NpcOrder;
      }
      set
      {
        __isset.NpcOrder = true;
        this._NpcOrder = value;
      }
    }

    public EventQuestState State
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

    public int Value2
    {
      get
      {
        return _Value2;
      }
      set
      {
        __isset.Value2 = true;
        this._Value2 = value;
      }
    }

    /// <summary>
    /// Nothing in this class clears these flags, so once a field is marked it is written on every
    /// later Write.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Cond1;
      public bool Cond2;
      public bool EventQuestRef;
      public bool NpcOrder;
      public bool State;
      public bool Value1;
      public bool Value2;
    }

    /// <summary>
    /// Reads fields until Stop, accepting each ID from 1 to 7 only with its expected wire type. For
    /// example, a Cond1 sent as an integer is skipped, and Cond1 keeps its earlier value.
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
              if (field.Type == TType.Bool)
              {
                Cond1 = ip.ReadBool();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Bool)
              {
                Cond2 = ip.ReadBool();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                EventQuestRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.Struct)
              {
                // A new NpcOrder replaces any earlier one before reading, so data from a previous
                // Read is not merged in.
                NpcOrder = new QuavaRix.Blueprint.NpcOrder();
                NpcOrder.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I32)
              {
                // The enum cast keeps numbers outside the declared EventQuestState values as raw
                // values instead of rejecting them.
                State = (EventQuestState)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I32)
              {
                Value1 = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.I32)
              {
                Value2 = ip.ReadI32();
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

    /// <summary>
    /// Writes the struct header, then the marked fields in ID order 1 to 7, then Stop. One TField
    /// is reused and overwritten for each field.
    /// </summary>
    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("EventQuest");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Cond1)
        {
          field.Name = "Cond1";
          field.Type = TType.Bool;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteBool(Cond1);
          op.WriteFieldEnd();
        }
        if (__isset.Cond2)
        {
          field.Name = "Cond2";
          field.Type = TType.Bool;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteBool(Cond2);
          op.WriteFieldEnd();
        }
        if (__isset.EventQuestRef)
        {
          field.Name = "EventQuestRef";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(EventQuestRef);
          op.WriteFieldEnd();
        }
        // NpcOrder is left out when null even if it is marked, so a reader would see the field as
        // absent.
        if (NpcOrder != null && __isset.NpcOrder)
        {
          field.Name = "NpcOrder";
          field.Type = TType.Struct;
          field.ID = 4;
          op.WriteFieldBegin(field);
          NpcOrder.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.State)
        {
          field.Name = "State";
          field.Type = TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          // The state goes out as its underlying int, matching the I32 cast on the reading side.
          op.WriteI32((int)State);
          op.WriteFieldEnd();
        }
        if (__isset.Value1)
        {
          field.Name = "Value1";
          field.Type = TType.I32;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI32(Value1);
          op.WriteFieldEnd();
        }
        if (__isset.Value2)
        {
          field.Name = "Value2";
          field.Type = TType.I32;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteI32(Value2);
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
