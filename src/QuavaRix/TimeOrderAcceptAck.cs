/*
 * Serializes an acknowledgement carrying a TimeOrderResult code and a list of TimeOrderChangeBase
 * entries over Thrift. Setters mark fields in __isset, and Write emits only marked fields. Read
 * fills the properties through those setters and delegates each list element to the element's own
 * Read, while Write calls each element's Write. The result enum travels as a 32-bit integer, and
 * the list travels as a Thrift list of structs whose header holds the element count.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class TimeOrderAcceptAck : AckBase, Thrift.Protocol.TBase
  {
    private TimeOrderResult _Result;
    private List<TimeOrderChangeBase> _TimeOrderChangeList;

    // isset
    struct Isset {
      public bool Result;
      public bool TimeOrderChangeList;
    }
    private Isset __isset;

    public TimeOrderResult Result {
      get {
        return _Result;
      }
      set {
        __isset.Result = true;
        this._Result = value;
      }
    }

    public List<TimeOrderChangeBase> TimeOrderChangeList {
      get {
        return _TimeOrderChangeList;
      }
      set {
        __isset.TimeOrderChangeList = true;
        this._TimeOrderChangeList = value;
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
                // The cast accepts any 32-bit value, including numbers that match no named
                // TimeOrderResult member.
                Result = (TimeOrderResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // A fresh list replaces any previous one, so a second occurrence of field 2
                  // discards the elements read from the first.
                  TimeOrderChangeList = new List<TimeOrderChangeBase>();
                  TList _list3 = ip.ReadListBegin();
                  // The loop runs exactly the count from the list header. For a header of 3, three
                  // elements are built, and each one consumes its own struct from the stream.
                  for( int _i4 = 0; _i4 < _list3.Count; ++_i4)
                  {
                    TimeOrderChangeBase _elem5;
                    _elem5 = new TimeOrderChangeBase();
                    _elem5.Read(ip);
                    TimeOrderChangeList.Add(_elem5);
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

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("TimeOrderAcceptAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        if (__isset.TimeOrderChangeList) {
          // A null or empty list is omitted even when marked. An empty list written this way and
          // read back into a fresh object leaves TimeOrderChangeList null rather than empty.
          if (TimeOrderChangeList != null && TimeOrderChangeList.Count != 0) {
            field.Name = "TimeOrderChangeList";
            field.Type = TType.List;
            field.ID = 2;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, TimeOrderChangeList.Count));
              foreach (TimeOrderChangeBase _iter6 in TimeOrderChangeList)
              {
                _iter6.Write(op);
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
  }
}
