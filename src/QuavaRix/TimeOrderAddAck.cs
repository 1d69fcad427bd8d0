/*
 * Serializes the acknowledgement for adding a time order: a TimeOrderResult code plus a list of
 * TimeOrderChangeBase entries. Its wire layout matches the accept acknowledgement, with the result
 * as 32-bit field 1 and the entries as a struct list in field 2. The property setters record
 * presence per field in __isset, and Write consults those flags, so only assigned fields reach the
 * stream. Each list element serializes itself through its own Read or Write.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class TimeOrderAddAck : AckBase, Thrift.Protocol.TBase
  {
    private TimeOrderResult _Result;
    private List<TimeOrderChangeBase> _TimeOrderChangeList;

    // isset
    struct Isset {
      public bool Result;
      public bool TimeOrderChangeList;
    }
    /// <summary>
    /// Assigning null to TimeOrderChangeList still marks it as set, so Write checks for null
    /// separately before touching the list.
    /// </summary>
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
                // Any integer is cast without a range check, so unnamed enum values pass through
                // unchanged.
                Result = (TimeOrderResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  TimeOrderChangeList = new List<TimeOrderChangeBase>();
                  TList _list7 = ip.ReadListBegin();
                  // Elements are created as TimeOrderChangeBase and appended in stream order, so
                  // the order on the wire is kept.
                  for( int _i8 = 0; _i8 < _list7.Count; ++_i8)
                  {
                    TimeOrderChangeBase _elem9;
                    _elem9 = new TimeOrderChangeBase();
                    _elem9.Read(ip);
                    TimeOrderChangeList.Add(_elem9);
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
        // The finally block restores the depth counter even when an element's Read throws
        // mid-list.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("TimeOrderAddAck");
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
          // Both null and Count 0 suppress the field. A list of two entries writes a header of
          // (Struct, 2), followed by the two structs.
          if (TimeOrderChangeList != null && TimeOrderChangeList.Count != 0) {
            field.Name = "TimeOrderChangeList";
            field.Type = TType.List;
            field.ID = 2;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, TimeOrderChangeList.Count));
              foreach (TimeOrderChangeBase _iter10 in TimeOrderChangeList)
              {
                _iter10.Write(op);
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
