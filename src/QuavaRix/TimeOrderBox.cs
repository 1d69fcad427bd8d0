/*
 * Serializes one box record (box number, box state, item reference and item count) over Thrift,
 * without a base class, unlike the request and acknowledgement messages. Each setter marks its
 * field in __isset, and Write emits fields 1 to 4 only when they are marked. Read dispatches on
 * field ID to the same setters, skipping unknown IDs and mismatched types. BoxNo and ItemCount
 * travel as 16-bit integers, ItemRef as a 32-bit integer, and BoxState as its enum value cast to a
 * 32-bit integer.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class TimeOrderBox : Thrift.Protocol.TBase
  {
    private short _BoxNo;
    private TimeOrderBoxState _BoxState;
    private int _ItemRef;
    /// <summary>
    /// As a short, ItemCount holds only -32768 to 32767, so a larger count cannot be stored in this
    /// field.
    /// </summary>
    private short _ItemCount;

    // isset
    struct Isset {
      public bool BoxNo;
      public bool BoxState;
      public bool ItemRef;
      public bool ItemCount;
    }
    /// <summary>
    /// Fields stay unmarked until assigned, so a box with only BoxNo set writes just field 1 and
    /// the stop marker.
    /// </summary>
    private Isset __isset;

    public short BoxNo {
      get {
        return _BoxNo;
      }
      set {
        __isset.BoxNo = true;
        this._BoxNo = value;
      }
    }

    public TimeOrderBoxState BoxState {
      get {
        return _BoxState;
      }
      set {
        __isset.BoxState = true;
        this._BoxState = value;
      }
    }

    public int ItemRef {
      get {
        return _ItemRef;
      }
      set {
        __isset.ItemRef = true;
        this._ItemRef = value;
      }
    }

    public short ItemCount {
      get {
        return _ItemCount;
      }
      set {
        __isset.ItemCount = true;
        this._ItemCount = value;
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
              if (field.Type == TType.I16) {
                BoxNo = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                // The cast does not check that the integer names a TimeOrderBoxState member, so
                // unknown states are kept as raw numbers.
                BoxState = (TimeOrderBoxState)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32) {
                ItemRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              // A field 4 sent as I32 rather than I16 does not match this check and is skipped,
              // leaving ItemCount unset.
              if (field.Type == TType.I16) {
                ItemCount = ip.ReadI16();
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
        TStruct struc = new TStruct("TimeOrderBox");
        op.WriteStructBegin(struc);
        // The same TField is reused for all four fields. Every block sets Name, Type and ID before
        // WriteFieldBegin, so no value carries over from one field to the next.
        TField field = new TField();
        if (__isset.BoxNo) {
          field.Name = "BoxNo";
          field.Type = TType.I16;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI16(BoxNo);
          op.WriteFieldEnd();
        }
        if (__isset.BoxState) {
          field.Name = "BoxState";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32((int)BoxState);
          op.WriteFieldEnd();
        }
        if (__isset.ItemRef) {
          field.Name = "ItemRef";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(ItemRef);
          op.WriteFieldEnd();
        }
        if (__isset.ItemCount) {
          field.Name = "ItemCount";
          field.Type = TType.I16;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI16(ItemCount);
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
