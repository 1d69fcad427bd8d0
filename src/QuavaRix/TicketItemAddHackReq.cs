/*
 * Encodes and decodes a Thrift request of two 32-bit integers: a ticket reference under id 1 and a
 * count under id 2. The setters flag each field in __isset, Read assigns through them, and Write
 * sends only the flagged fields, in id order.
 */
using System;

using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  /// <summary>
  /// 票据物品购买
  /// </summary>
  [Serializable]
  public class TicketItemAddHackReq : ReqBase, TBase
{
  /// <summary>
  /// The flags separate "never assigned" from "assigned zero". A new object with no setter calls
  /// writes an empty struct, while Count = 0 writes field 2 with the value 0.
  /// </summary>
  private struct Isset {
    public bool TicketRef;
    public bool Count;
  }
  private int _TicketRef;
  private int _Count;
  private Isset __isset;

  public TicketItemAddHackReq() {
  }

  /// <summary>
  /// 票据数据引用
  /// </summary>
  public int TicketRef {
    get {
      return _TicketRef;
    }
    set {
      __isset.TicketRef = true;
      this._TicketRef = value;
    }
  }

  /// <summary>
  /// 购买数量
  /// </summary>
  public int Count {
    get {
      return _Count;
    }
    set {
      __isset.Count = true;
      this._Count = value;
    }
  }

  public void Read (TProtocol ip)
  {
    ip.IncrementRecursionDepth();
    try
    {
      TField field;
      ip.ReadStructBegin();
      // Reading stops at the Stop marker. Fields absent from the stream keep their earlier value
      // and flag, so reusing one object for several Read calls can carry old values over.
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
              // The value is stored as received; no range check is done on the reference or,
              // below, on the count, so zero or negative numbers pass through.
              TicketRef = ip.ReadI32();
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              Count = ip.ReadI32();
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          // Any id other than 1 or 2, or a matching id with a non-I32 type, is skipped rather than
          // rejected.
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
      TStruct struc = new TStruct("TicketItemAddHackReq");
      op.WriteStructBegin(struc);
      TField field = new TField();
      if (__isset.TicketRef) {
        field.Name = "TicketRef";
        field.Type = TType.I32;
        field.ID = 1;
        op.WriteFieldBegin(field);
        op.WriteI32(TicketRef);
        op.WriteFieldEnd();
      }
      if (__isset.Count) {
        field.Name = "Count";
        field.Type = TType.I32;
        field.ID = 2;
        op.WriteFieldBegin(field);
        op.WriteI32(Count);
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
