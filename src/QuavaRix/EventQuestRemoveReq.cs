/*
 * Carries one optional 32-bit reference and moves it through a Thrift struct as field ID 1.
 * Assigning the property marks it present, and Write emits the field only when it is marked, so a
 * new object writes an empty struct. Read assigns through the same setter, so a decoded value
 * stays marked for later writes.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  /// <summary>
  ///    このリクエストによりクライアント側で定期交流イベントを削除できる
  /// </summary>
  public class EventQuestRemoveReq : ReqBase, TBase
  {
    private int _EventQuestRef;
    private Isset __isset;
    private struct Isset {
      public bool EventQuestRef;
    }


    public int EventQuestRef
    {
      get
      {
        return _EventQuestRef;
      }
      set
      {
        // Marks presence even for 0, so an explicit zero is still written.
        __isset.EventQuestRef = true;
        this._EventQuestRef = value;
      }
    }


    public EventQuestRemoveReq() {
    }

    public void Read (TProtocol ip)
    {
      // Lets the protocol enforce its nesting limit; the finally block restores the depth even if
      // reading throws.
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
                EventQuestRef = ip.ReadI32();
              } else { 
                // A field 1 with the wrong wire type is skipped, leaving the value unset.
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
        TStruct struc = new TStruct("EventQuestRemoveReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.EventQuestRef) {
          field.Name = "EventQuestRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(EventQuestRef);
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
