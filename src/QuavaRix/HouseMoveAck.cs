/*
 * Holds a reply with a HouseResult code and an optional list of house changes, and moves it to and
 * from a Thrift protocol. The setters flag each property in Isset. Write sends only flagged
 * fields, and for the list only a non-empty one. Read loops over incoming fields by ID, fills the
 * properties through the setters and skips anything unknown or mistyped.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  [Serializable]
  public class HouseMoveAck : AckBase, TBase
  {
    /// <summary>
    /// Sent whenever assigned, including when the value equals the enum default.
    /// </summary>
    private HouseResult _Result;
    public HouseResult Result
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

    private List<HouseChangeBase> _HouseChangeList;
    public List<HouseChangeBase> HouseChangeList
    {
      get
      {
        return _HouseChangeList;
      }
      set
      {
        __isset.HouseChangeList = true;
        this._HouseChangeList = value;
      }
    }


    /// <summary>
    /// Flags are set only by the property setters. Read uses those setters, so received fields
    /// count as set.
    /// </summary>
    private Isset __isset;
    [Serializable]
    private struct Isset {
      public bool Result;
      public bool HouseChangeList;
    }

    public HouseMoveAck() {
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
                // The int is cast without a range check, so values the enum does not declare are
                // kept as they are.
                Result = (HouseResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // Replaces any existing list, so a repeated field 2 keeps only the last list
                  // read.
                  HouseChangeList = new List<HouseChangeBase>();
                  TList _list10 = ip.ReadListBegin();
                  // Each of the header's Count elements is read as a nested struct. This raises
                  // the protocol's recursion depth once more per element read.
                  for( int _i11 = 0; _i11 < _list10.Count; ++_i11)
                  {
                    HouseChangeBase _elem12;
                    _elem12 = new HouseChangeBase();
                    _elem12.Read(ip);
                    HouseChangeList.Add(_elem12);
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
        TStruct struc = new TStruct("HouseMoveAck");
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
        // A null or empty list is left out. On the receiving side the property then stays null and
        // unflagged, so an empty list does not survive the round trip.
        if (__isset.HouseChangeList && HouseChangeList != null && HouseChangeList.Count > 0) {
          if (HouseChangeList != null && __isset.HouseChangeList) {
            field.Name = "HouseChangeList";
            field.Type = TType.List;
            field.ID = 2;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, HouseChangeList.Count));
              foreach (HouseChangeBase _iter13 in HouseChangeList)
              {
                _iter13.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        // Marks the end of the struct so Read stops its loop.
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
