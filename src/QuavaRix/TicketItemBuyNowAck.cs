/*
 * Decodes and encodes a Thrift reply carrying a TicketResult code (id 1), a list of ticket changes
 * (id 2) and a list of money changes (id 3). Setters record presence in __isset, and Read goes
 * through them, so decoded fields are marked set. Write outputs the result when flagged and each
 * list only when it is flagged, non-null and non-empty, in id order. Nested list elements read and
 * write themselves on the same protocol, inside this struct's recursion-depth bracket.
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
  public class TicketItemBuyNowAck : AckBase, TBase
{
  /// <summary>
  /// One flag per field; a new object starts with all three false, and only the setters raise them.
  /// </summary>
  private struct Isset {
    public bool Result;
    public bool TicketChangeList;
    public bool MoneyChangeList;
  }
  private TicketResult _Result;
  private List<TicketChangeBase> _TicketChangeList;
  private List<AvatarMoneyChangeBase> _MoneyChangeList;
  private Isset __isset;

  public TicketItemBuyNowAck() {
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

  /// <summary>
  /// 金钱发生变化的列表
  /// </summary>
  public List<AvatarMoneyChangeBase> MoneyChangeList {
    get {
      return _MoneyChangeList;
    }
    set {
      __isset.MoneyChangeList = true;
      this._MoneyChangeList = value;
    }
  }

  public void Read (TProtocol ip)
  {
    // The depth counter is raised before any bytes are read and lowered in finally, so a failure
    // inside a nested element still leaves the counter balanced.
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
              // Any 32-bit integer is accepted and cast to the enum without validation.
              Result = (TicketResult)ip.ReadI32();
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.List) {
              {
                // The property is replaced by a new list, not appended to, so a second occurrence
                // of field 2 discards the first. Each element is constructed fresh and decodes its
                // own bytes before the next one starts.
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
          case 3:
            if (field.Type == TType.List) {
              {
                // Money changes follow the same rules as ticket changes: a new list per
                // occurrence, one new element per wire entry, and an empty wire list giving an
                // empty but flagged list.
                MoneyChangeList = new List<AvatarMoneyChangeBase>();
                TList _list4 = ip.ReadListBegin();
                for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
                {
                  AvatarMoneyChangeBase _elem6;
                  _elem6 = new AvatarMoneyChangeBase();
                  _elem6.Read(ip);
                  MoneyChangeList.Add(_elem6);
                }
                ip.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          // Unrecognised ids and type mismatches are skipped whole, including nested structs and
          // lists.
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
      TStruct struc = new TStruct("TicketItemBuyNowAck");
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
      // Omission of empty lists means a round trip is not exact: a flagged 0-item TicketChangeList
      // is dropped here, and the receiving Read leaves the property null with its flag false.
      if (TicketChangeList != null && __isset.TicketChangeList && TicketChangeList.Count != 0) {
        field.Name = "TicketChangeList";
        field.Type = TType.List;
        field.ID = 2;
        op.WriteFieldBegin(field);
        {
          op.WriteListBegin(new TList(TType.Struct, TicketChangeList.Count));
          foreach (TicketChangeBase _iter7 in TicketChangeList)
          {
            _iter7.Write(op);
          }
          op.WriteListEnd();
        }
        op.WriteFieldEnd();
      }
      // The money list is written after the ticket list, matching id order 3 after 2.
      if (MoneyChangeList != null && __isset.MoneyChangeList && MoneyChangeList.Count != 0) {
        field.Name = "MoneyChangeList";
        field.Type = TType.List;
        field.ID = 3;
        op.WriteFieldBegin(field);
        {
          op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
          foreach (AvatarMoneyChangeBase _iter8 in MoneyChangeList)
          {
            _iter8.Write(op);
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
