/*
 * Decodes and encodes a Thrift reply made of a ticket result code (field 1) and a list of ticket
 * change entries (field 2). Each property setter turns on a flag in __isset. Read assigns through
 * those setters, so every field it decodes counts as set. Write emits the result only when
 * flagged, and the list only when it is also non-null and non-empty.
 */
using System;
using System.Collections.Generic;

using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  /// <summary>
  /// 票据物品购买回应
  /// </summary>
  [Serializable]
  public class TicketItemAddHackAck : AckBase, TBase
{
  /// <summary>
  /// Presence flags, all false in a new object; only the property setters turn them on, and nothing
  /// here turns them off.
  /// </summary>
  private struct Isset {
    public bool Result;
    public bool TicketChangeList;
  }
  private TicketResult _Result;
  private List<TicketChangeBase> _TicketChangeList;
  private Isset __isset;

  public TicketItemAddHackAck() {
  }

  /// <summary>
  /// 服务器处理结果
  /// </summary>
  public TicketResult Result {
    get {
      return _Result;
    }
    set {
      __isset.Result = true;
      this._Result = value;
    }
  }

  /// <summary>
  /// 票据发生变化的列表
  /// </summary>
  public List<TicketChangeBase> TicketChangeList {
    get {
      return _TicketChangeList;
    }
    set {
      __isset.TicketChangeList = true;
      this._TicketChangeList = value;
    }
  }

  public void Read (TProtocol ip)
  {
    // Raises the protocol's nesting counter, which the Thrift library checks against its recursion
    // limit; the finally block lowers it again even when decoding throws.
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
              // The raw 32-bit value is cast straight to TicketResult with no range check, so a
              // number with no named member is stored unchanged.
              Result = (TicketResult)ip.ReadI32();
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.List) {
              {
                // A new list replaces whatever the property held, so if field 2 is repeated, only
                // the last one survives. A zero-length list on the wire still yields an empty,
                // non-null list with its flag set.
                TicketChangeList = new List<TicketChangeBase>();
                TList _list0 = ip.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  TicketChangeBase _elem2;
                  _elem2 = new TicketChangeBase();
                  _elem2.Read(ip);
                  TicketChangeList.Add(_elem2);
                }
                ip.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          // Unknown ids, and known ids sent with the wrong wire type, are skipped so that a reader
          // can pass over fields it does not handle.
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
      TStruct struc = new TStruct("TicketItemAddHackAck");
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
      // Null or empty lists are not written. Setting TicketChangeList to a 0-item list flags it,
      // but Write then omits field 2, so a fresh reader leaves the property null.
      if (TicketChangeList != null && __isset.TicketChangeList && TicketChangeList.Count != 0) {
        field.Name = "TicketChangeList";
        field.Type = TType.List;
        field.ID = 2;
        op.WriteFieldBegin(field);
        {
          op.WriteListBegin(new TList(TType.Struct, TicketChangeList.Count));
          foreach (TicketChangeBase _iter3 in TicketChangeList)
          {
            _iter3.Write(op);
          }
          op.WriteListEnd();
        }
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
