/*
 * Encodes and decodes a Thrift request of two 32-bit integers: a ticket reference (id 1) and a
 * count (id 2). Assigning either property marks it in __isset. Read fills the object through those
 * properties, and Write serialises only what has been marked.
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
  public class TicketItemBuyNowReq : ReqBase, TBase
{
  /// <summary>
  /// The flags mean an unassigned int is left out of the output rather than sent as 0.
  /// </summary>
  private struct Isset {
    public bool TicketRef;
    public bool Count;
  }
  private int _TicketRef;
  private int _Count;
  private Isset __isset;

  public TicketItemBuyNowReq() {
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
      // The loop reads one field header at a time and exits on the Stop type. Anything not listed
      // in the switch is skipped, and fields that never arrive keep their prior value and flag.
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
              TicketRef = ip.ReadI32();
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          case 2:
            // The count is taken as a raw signed integer; nothing here rejects zero or negative
            // values.
            if (field.Type == TType.I32) {
              Count = ip.ReadI32();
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
      TStruct struc = new TStruct("TicketItemBuyNowReq");
      op.WriteStructBegin(struc);
      TField field = new TField();
      // Field 1 is written before field 2 regardless of the order in which the setters were
      // called.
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
