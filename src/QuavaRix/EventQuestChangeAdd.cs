/*
 * Moves a message that pairs an int EventQuestRef (ID 1) with a nested NpcOrder struct (ID 2).
 * Presence flags set by the setters decide what Write emits. The nested struct reads and writes
 * itself on the same protocol, so its fields appear inline between this struct's field header and
 * field end. Fields are written in ID order, and Read accepts them in any order.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class EventQuestChangeAdd : TBase
  {
    private int _EventQuestRef;
    private QuavaRix.Blueprint.NpcOrder _NpcOrder;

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

    private Isset __isset;
    private struct Isset
    {
      public bool EventQuestRef;
      public bool NpcOrder;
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
                EventQuestRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                // A fresh instance is assigned before its Read, so if field 2 appears twice, the
                // later copy replaces the earlier one instead of merging with it.
                NpcOrder = new QuavaRix.Blueprint.NpcOrder();
                NpcOrder.Read(ip);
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
        TStruct struc = new TStruct("EventQuestChangeAdd");
        op.WriteStructBegin(struc);
        // One TField instance is reused for every field; its name, type and ID are overwritten
        // before each header is written.
        TField field = new TField();
        if (__isset.EventQuestRef)
        {
          field.Name = "EventQuestRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(EventQuestRef);
          op.WriteFieldEnd();
        }
        // The null test is needed because the flag stays true after the property is set to null;
        // such a field is left out rather than written as an empty struct.
        if (NpcOrder != null && __isset.NpcOrder)
        {
          field.Name = "NpcOrder";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          NpcOrder.Write(op);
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
