/*
 * Holds a reply with a result code and a list of event quest changes, and reads and writes it as a
 * Thrift struct in which the list travels as a Thrift list of structs. Setters mark the fields in
 * __isset, and Read assigns through them. Write emits the result when it is marked, and the list
 * when it is marked and non-null.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class EventQuestAcceptAck : AckBase, TBase
  {
    private EventQuestResult _Result;
    private List<EventQuestChangeBase> _EventQuestChangeList;

    public EventQuestResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        this._Result = value;
      }
    }

    public List<EventQuestChangeBase> EventQuestChangeList
    {
      get
      {
        return _EventQuestChangeList;
      }
      set
      {
        __isset.EventQuestChangeList = true;
        this._EventQuestChangeList = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool EventQuestChangeList;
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
                Result = (EventQuestResult)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List)
              {
                {
                  // A new list is assigned on every read of field 2, so earlier elements are
                  // dropped. A count of 0 still leaves an empty, marked list rather than null.
                  EventQuestChangeList = new List<EventQuestChangeBase>();
                  // The header's count decides how many element structs follow. Each one is read
                  // in full by EventQuestChangeBase before the next one starts.
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    EventQuestChangeBase _elem1 = new EventQuestChangeBase();
                    _elem1.Read(ip);
                    EventQuestChangeList.Add(_elem1);
                  }
                  ip.ReadListEnd();
                }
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
        TStruct struc = new TStruct("EventQuestAcceptAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        if (EventQuestChangeList != null && __isset.EventQuestChangeList)
        {
          field.Name = "EventQuestChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header declares struct elements and the list's current Count. That count must
            // equal the number of elements the loop below writes, or a reader would lose its place
            // in the stream.
            op.WriteListBegin(new TList(TType.Struct, EventQuestChangeList.Count));
            foreach (EventQuestChangeBase _iter2 in EventQuestChangeList)
            {
              // Each element writes its own header and Stop marker, which is what the reader's
              // per-element Read expects.
              _iter2.Write(op);
            }
            op.WriteListEnd();
          }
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
