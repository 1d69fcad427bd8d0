/*
 * Carries a list of ChatChangeBase entries and moves it to and from a Thrift protocol stream, with
 * each element encoding and decoding itself through its own Read and Write. Assigning the list
 * marks it as set. Write emits field 1 only when that flag is set and the list holds at least one
 * element. Read builds a fresh list from the stream.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class ChatChangeNoti : NotiBase, TBase
  {
    private List<ChatChangeBase> _ChatChangeList;
    private ChatChangeNoti.Isset __isset;
    public ChatChangeNoti()
    {
    }

    public List<ChatChangeBase> ChatChangeList
    {
      get
      {
        return _ChatChangeList;
      }
      set
      {
        __isset.ChatChangeList = true;
        this._ChatChangeList = value;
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
              if (field.Type == TType.List) {
                {
                  // A new list is built for every occurrence of field 1, so a repeated field 1
                  // replaces rather than extends earlier entries; the count in the list header
                  // sets how many elements are read, each a fresh ChatChangeBase filled by its own
                  // Read.
                  ChatChangeList = new List<ChatChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  for( int _i2 = 0; _i2 < _list1.Count; ++_i2)
                  {
                    ChatChangeBase _elem3;
                    _elem3 = new ChatChangeBase();
                    _elem3.Read(ip);
                    ChatChangeList.Add(_elem3);
                  }
                  ip.ReadListEnd();
                }
              } else { 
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

    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("ChatChangeNoti");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (ChatChangeList != null && __isset.ChatChangeList) {
          // An empty list is not written at all: a sender with a list of Count 0 produces a struct
          // holding only the Stop marker, and the receiver's ChatChangeList stays null.
          if (ChatChangeList != null && ChatChangeList.Count > 0) {
            field.Name = "ChatChangeList";
            field.Type = TType.List;
            field.ID = 1;
            op.WriteFieldBegin(field);
          {
            // Elements are declared as structs and written in list order, so the receiver rebuilds
            // them in the same order.
            op.WriteListBegin(new TList(TType.Struct, ChatChangeList.Count));
            foreach (ChatChangeBase _iter4 in ChatChangeList)
            {
              _iter4.Write(op);
            }
            op.WriteListEnd();
          }
            op.WriteFieldEnd();
          }
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset
    {
      public bool ChatChangeList;
    }
  }

}
