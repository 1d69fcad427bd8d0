/*
 * Carries one TimeOrder entry of the QuavaRix namespace, holding TimeOrderRef, a TimeOrderState,
 * an ExpireAt time and a list of TimeOrderBox items, and serializes it over a Thrift protocol.
 * Setters flag each field in __isset and Write sends only flagged fields, while Read fills fields
 * through the same setters and leaves each list element to TimeOrderBox.Read. ExpireAt travels as
 * its Ticks count in an I64 field, and the state as the enum's int value.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class TimeOrder : Thrift.Protocol.TBase
  {
    private int _TimeOrderRef;
    private TimeOrderState _TimeOrderState;
    private DateTime _ExpireAt;
    private List<TimeOrderBox> _BoxList;

    // isset
    struct Isset {
      public bool TimeOrderRef;
      public bool TimeOrderState;
      public bool ExpireAt;
      public bool BoxList;
    }
    private Isset __isset;

    public int TimeOrderRef {
      get {
        return _TimeOrderRef;
      }
      set {
        __isset.TimeOrderRef = true;
        this._TimeOrderRef = value;
      }
    }

    public TimeOrderState TimeOrderState {
      get {
        return _TimeOrderState;
      }
      set {
        __isset.TimeOrderState = true;
        this._TimeOrderState = value;
      }
    }

    public DateTime ExpireAt {
      get {
        return _ExpireAt;
      }
      set {
        __isset.ExpireAt = true;
        this._ExpireAt = value;
      }
    }

    public List<TimeOrderBox> BoxList {
      get {
        return _BoxList;
      }
      set {
        __isset.BoxList = true;
        this._BoxList = value;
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
                TimeOrderRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                // Any int is cast to the enum without a range check, so a number with no named
                // member still ends up in TimeOrderState.
                TimeOrderState = (TimeOrderState)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I64) {
                // Rebuilds the time from raw ticks, so the result's Kind is always Unspecified; a
                // tick count outside DateTime's range makes the constructor throw
                // ArgumentOutOfRangeException.
                ExpireAt = new DateTime(ip.ReadI64());
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.List) {
                {
                  // A new list replaces any earlier one, so reading never appends to old boxes; a
                  // count of 0 leaves an empty, non-null list.
                  BoxList = new List<TimeOrderBox>();
                  TList _list28 = ip.ReadListBegin();
                  for( int _i29 = 0; _i29 < _list28.Count; ++_i29)
                  {
                    TimeOrderBox _elem30;
                    _elem30 = new TimeOrderBox();
                    // Each element is read in turn as a struct; the element type given by
                    // ReadListBegin is not checked against Struct.
                    _elem30.Read(ip);
                    BoxList.Add(_elem30);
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
        TStruct struc = new TStruct("TimeOrder");
        op.WriteStructBegin(struc);
        // One TField is reused for every field; each is filled completely and passed to
        // WriteFieldBegin before the next block overwrites it.
        TField field = new TField();
        if (__isset.TimeOrderRef) {
          field.Name = "TimeOrderRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(TimeOrderRef);
          op.WriteFieldEnd();
        }
        if (__isset.TimeOrderState) {
          field.Name = "TimeOrderState";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32((int)TimeOrderState);
          op.WriteFieldEnd();
        }
        if (__isset.ExpireAt) {
          field.Name = "ExpireAt";
          field.Type = TType.I64;
          field.ID = 3;
          op.WriteFieldBegin(field);
          // Only the tick count is sent, so Kind is lost on the way; DateTime.MinValue goes out as
          // 0.
          op.WriteI64(ExpireAt.Ticks);
          op.WriteFieldEnd();
        }
        if (__isset.BoxList) {
          // A flagged but null or empty list is left out entirely, so a fresh reader of this
          // output sees no field 4 and its BoxList stays null rather than empty.
          if (BoxList != null && BoxList.Count != 0) {
            field.Name = "BoxList";
            field.Type = TType.List;
            field.ID = 4;
            op.WriteFieldBegin(field);
            {
              // The header declares Struct elements and the exact count, which Read uses to know
              // how many TimeOrderBox values follow.
              op.WriteListBegin(new TList(TType.Struct, BoxList.Count));
              foreach (TimeOrderBox _iter31 in BoxList)
              {
                _iter31.Write(op);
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
