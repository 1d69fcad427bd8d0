/*
 * Wraps up to four kinds of event quest change, each in its own optional struct field: Accept (ID
 * 1), Add (ID 2), Remove (ID 3) and State (ID 4). Nothing here limits how many slots are filled.
 * Read fills whichever fields arrive, and Write emits every slot that is both flagged and
 * non-null, always in ID order. Each nested struct reads or writes itself on the same protocol and
 * raises the recursion depth again for its own level.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class EventQuestChangeBase : TBase
  {
    private EventQuestChangeAccept _EventQuestChangeAccept;
    private EventQuestChangeAdd _EventQuestChangeAdd;
    private EventQuestChangeRemove _EventQuestChangeRemove;
    private EventQuestChangeState _EventQuestChangeState;

    public EventQuestChangeAccept EventQuestChangeAccept
    {
      get
      {
        return _EventQuestChangeAccept;
      }
      set
      {
        __isset.EventQuestChangeAccept = true;
        this._EventQuestChangeAccept = value;
      }
    }

    public EventQuestChangeAdd EventQuestChangeAdd
    {
      get
      {
        return _EventQuestChangeAdd;
      }
      set
      {
        __isset.EventQuestChangeAdd = true;
        this._EventQuestChangeAdd = value;
      }
    }

    public EventQuestChangeRemove EventQuestChangeRemove
    {
      get
      {
        return _EventQuestChangeRemove;
      }
      set
      {
        __isset.EventQuestChangeRemove = true;
        this._EventQuestChangeRemove = value;
      }
    }

    public EventQuestChangeState EventQuestChangeState
    {
      get
      {
        return _EventQuestChangeState;
      }
      set
      {
        __isset.EventQuestChangeState = true;
        this._EventQuestChangeState = value;
      }
    }

    /// <summary>
    /// Holds one flag per slot; the setter raises it even when the assigned value is null.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool EventQuestChangeAccept;
      public bool EventQuestChangeAdd;
      public bool EventQuestChangeRemove;
      public bool EventQuestChangeState;
    }

    public void Read(TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        // Reads field headers until the Stop marker. Dispatch is by field ID, not by position, so
        // slots may arrive in any order.
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
          {
            break;
          }
          // Example: a stream holding only field 4 as a struct, then Stop, fills
          // EventQuestChangeState alone; the other three properties stay null with their flags
          // false.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.Struct)
              {
                EventQuestChangeAccept = new EventQuestChangeAccept();
                EventQuestChangeAccept.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                EventQuestChangeAdd = new EventQuestChangeAdd();
                EventQuestChangeAdd.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                EventQuestChangeRemove = new EventQuestChangeRemove();
                EventQuestChangeRemove.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.Struct)
              {
                EventQuestChangeState = new EventQuestChangeState();
                EventQuestChangeState.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // An unknown ID is skipped whole according to its wire type, so reading stays aligned
            // on the next field header.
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
        TStruct struc = new TStruct("EventQuestChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Each slot needs both a non-null value and a raised flag; a slot explicitly set to null
        // is omitted from the output.
        if (EventQuestChangeAccept != null && __isset.EventQuestChangeAccept)
        {
          field.Name = "EventQuestChangeAccept";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          EventQuestChangeAccept.Write(op);
          op.WriteFieldEnd();
        }
        if (EventQuestChangeAdd != null && __isset.EventQuestChangeAdd)
        {
          field.Name = "EventQuestChangeAdd";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          EventQuestChangeAdd.Write(op);
          op.WriteFieldEnd();
        }
        if (EventQuestChangeRemove != null && __isset.EventQuestChangeRemove)
        {
          field.Name = "EventQuestChangeRemove";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          EventQuestChangeRemove.Write(op);
          op.WriteFieldEnd();
        }
        if (EventQuestChangeState != null && __isset.EventQuestChangeState)
        {
          field.Name = "EventQuestChangeState";
          field.Type = TType.Struct;
          field.ID = 4;
          op.WriteFieldBegin(field);
          EventQuestChangeState.Write(op);
          op.WriteFieldEnd();
        }
        // The Stop marker ends the struct; a reader loops until it sees one, so every struct
        // written must end with it.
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
