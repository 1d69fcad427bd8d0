/*
 * Encodes and decodes a Thrift struct of three 32-bit integers under ids 1 to 3: a ticket
 * reference, a new count and a delta count. Unlike the request and reply types beside it, it
 * implements TBase but derives from neither ReqBase nor AckBase. Setters flag each field. Read
 * assigns through the setters, and Write emits the flagged fields in id order.
 */
using System;

using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  /// <summary>
  /// 物品数量发生变化
  /// </summary>
  [Serializable]
  public class TicketItemChangeCount : TBase
{
  /// <summary>
  /// Presence flags for the three integers. An unset field is omitted on write, and after a read it
  /// shows 0 with its flag false.
  /// </summary>
  private struct Isset {
    public bool TicketRef;
    public bool NewCount;
    public bool DeltaCount;
  }
  private int _TicketRef;
  private int _NewCount;
  private int _DeltaCount;
  private Isset __isset;

  public TicketItemChangeCount() {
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
  /// 新的数量
  /// </summary>
  public int NewCount {
    get {
      return _NewCount;
    }
    set {
      __isset.NewCount = true;
      this._NewCount = value;
    }
  }

  /// <summary>
  /// 数量的变化量(用来做同步动画时使用)
  /// </summary>
  public int DeltaCount {
    get {
      return _DeltaCount;
    }
    set {
      __isset.DeltaCount = true;
      this._DeltaCount = value;
    }
  }

  /// <summary>
  /// Read does not check NewCount against DeltaCount. For example, NewCount 5 and DeltaCount 2 are
  /// stored exactly as sent, and neither is derived from the other.
  /// </summary>
  public void Read (TProtocol ip)
  {
    ip.IncrementRecursionDepth();
    try
    {
      TField field;
      ip.ReadStructBegin();
      while (true)
      {
        // Each iteration reads one field header; the Stop type ends the struct.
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
            if (field.Type == TType.I32) {
              NewCount = ip.ReadI32();
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              DeltaCount = ip.ReadI32();
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          // Ids beyond 3, and any id sent with a non-I32 type, are skipped so that a reader can
          // pass over fields it does not handle.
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
      TStruct struc = new TStruct("TicketItemChangeCount");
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
      if (__isset.NewCount) {
        field.Name = "NewCount";
        field.Type = TType.I32;
        field.ID = 2;
        op.WriteFieldBegin(field);
        op.WriteI32(NewCount);
        op.WriteFieldEnd();
      }
      // DeltaCount is sent only if it was assigned. A receiver of a message without it sees 0 and
      // cannot tell that apart from a real zero except through its own flag, which it cannot read
      // here.
      if (__isset.DeltaCount) {
        field.Name = "DeltaCount";
        field.Type = TType.I32;
        field.ID = 3;
        op.WriteFieldBegin(field);
        op.WriteI32(DeltaCount);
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
