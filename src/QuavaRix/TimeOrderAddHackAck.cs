/*
 * Serializes a TimeOrderAddHackAck message: a TimeOrderResult code in field 1 and a list of
 * TimeOrderChangeBase entries in field 2. Its wire layout is the same as the other time-order
 * acknowledgements in this namespace. Setters flag fields in __isset. Write skips unflagged
 * fields, and Read rebuilds the properties through the setters, handing each list element its own
 * struct to read or write.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class TimeOrderAddHackAck : AckBase, Thrift.Protocol.TBase
  {
    private TimeOrderResult _Result;
    private List<TimeOrderChangeBase> _TimeOrderChangeList;

    // isset
    struct Isset {
      public bool Result;
      public bool TimeOrderChangeList;
    }
    /// <summary>
    /// Both flags begin false, so a freshly built instance writes nothing but the stop marker until
    /// a property is assigned.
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
          // The loop ends only on a Stop field. Unknown IDs and mismatched types are skipped, so
          // fields this class does not declare are passed over without error.
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                Result = (TimeOrderResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // The new list and its flag are set before any element is read. If an element's
                  // Read throws, the property holds the elements read so far.
                  TimeOrderChangeList = new List<TimeOrderChangeBase>();
                  TList _list11 = ip.ReadListBegin();
                  for( int _i12 = 0; _i12 < _list11.Count; ++_i12)
                  {
                    TimeOrderChangeBase _elem13;
                    _elem13 = new TimeOrderChangeBase();
                    _elem13.Read(ip);
                    TimeOrderChangeList.Add(_elem13);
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
        TStruct struc = new TStruct("TimeOrderAddHackAck");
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
          // Only a marked, non-null, non-empty list is written. With zero elements the field is
          // left out, and a reader on a fresh object sees TimeOrderChangeList as null.
          if (TimeOrderChangeList != null && TimeOrderChangeList.Count != 0) {
            field.Name = "TimeOrderChangeList";
            field.Type = TType.List;
            field.ID = 2;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, TimeOrderChangeList.Count));
              foreach (TimeOrderChangeBase _iter14 in TimeOrderChangeList)
              {
                _iter14.Write(op);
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
