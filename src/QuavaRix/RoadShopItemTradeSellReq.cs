/*
 * Carries a road-shop sell request to the server: an inventory slot, the item being sold and its
 * quantity, the trader to deal with, and the item and quantity received in the trade. Each value
 * is a fixed-width integer. Every setter marks its field in the private Isset struct, and Write
 * sends only marked fields, each under its own ID from 1 to 6. Read accepts fields in any order
 * and keeps a value only when both the ID and the expected wire type match.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class RoadShopItemTradeSellReq : ReqBase, TBase
  {
    /// <summary>
    /// SlotNo, Count and TradeItemCount are 16-bit and hold only -32768 to 32767, so a larger int
    /// needs an explicit conversion to be stored.
    /// </summary>
    private short _SlotNo;
    private int _StuffItemRef;
    private short _Count;
    private long _TraderId;
    private int _TradeItemRef;
    private short _TradeItemCount;
    /// <summary>
    /// Write omits any field left unassigned; a receiver then sees the type's default 0 for it,
    /// with its flag false.
    /// </summary>
    private Isset __isset;

    public RoadShopItemTradeSellReq()
    {
    }

    /// <summary>
    /// 인벤 슬롯 번호 (인벤토리를 직접 조작하는 방식이 아닐 경우 생략 가능
    /// </summary>
    public short SlotNo
    {
      get
      {
        return _SlotNo;
      }
      set
      {
        // Any assignment, including 0, raises the flag, so an explicit zero is sent while an
        // untouched field is not.
        __isset.SlotNo = true;
        this._SlotNo = value;
      }
    }

    /// <summary>
    /// 판매할 거래 아이템 Ref
    /// </summary>
    public int StuffItemRef
    {
      get
      {
        return _StuffItemRef;
      }
      set
      {
        __isset.StuffItemRef = true;
        this._StuffItemRef = value;
      }
    }

    /// <summary>
    /// 거래할 거래 아이템 수량
    /// </summary>
    public short Count
    {
      get
      {
        return _Count;
      }
      set
      {
        __isset.Count = true;
        this._Count = value;
      }
    }

    /// <summary>
    /// 거래 상대 TraderId
    /// </summary>
    public long TraderId
    {
      get
      {
        return _TraderId;
      }
      set
      {
        __isset.TraderId = true;
        this._TraderId = value;
      }
    }

    /// <summary>
    /// 거래할 아이템 Ref
    /// </summary>
    public int TradeItemRef
    {
      get
      {
        return _TradeItemRef;
      }
      set
      {
        __isset.TradeItemRef = true;
        this._TradeItemRef = value;
      }
    }

    /// <summary>
    /// 거래할 아이템 수량
    /// </summary>
    public short TradeItemCount
    {
      get
      {
        return _TradeItemCount;
      }
      set
      {
        __isset.TradeItemCount = true;
        this._TradeItemCount = value;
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
                // Assigning through the property rather than the backing field also raises the
                // flag, so an object filled by Read writes back the same set of fields it
                // received.
                SlotNo = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                StuffItemRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I16) {
                // A Count sent as I32 instead of I16 does not match and is skipped, so Count stays
                // 0 with its flag unset.
                Count = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I64) {
                TraderId = ip.ReadI64();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I32) {
                TradeItemRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I16) {
                TradeItemCount = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown field IDs are skipped by type, so the remaining fields still parse.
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
        TStruct struc = new TStruct("RoadShopItemTradeSellReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Numeric fields have no value test: the flag alone decides whether each one is written.
        if (__isset.SlotNo) {
          field.Name = "SlotNo";
          field.Type = TType.I16;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI16(SlotNo);
          op.WriteFieldEnd();
        }
        if (__isset.StuffItemRef) {
          field.Name = "StuffItemRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(StuffItemRef);
          op.WriteFieldEnd();
        }
        if (__isset.Count) {
          field.Name = "Count";
          field.Type = TType.I16;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI16(Count);
          op.WriteFieldEnd();
        }
        if (__isset.TraderId) {
          field.Name = "TraderId";
          field.Type = TType.I64;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI64(TraderId);
          op.WriteFieldEnd();
        }
        if (__isset.TradeItemRef) {
          field.Name = "TradeItemRef";
          field.Type = TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI32(TradeItemRef);
          op.WriteFieldEnd();
        }
        if (__isset.TradeItemCount) {
          field.Name = "TradeItemCount";
          field.Type = TType.I16;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI16(TradeItemCount);
          op.WriteFieldEnd();
        }
        // Fields go out in ID order, but Read does not depend on that order; the Stop marker alone
        // ends its loop.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset {
      public bool SlotNo;
      public bool StuffItemRef;
      public bool Count;
      public bool TraderId;
      public bool TradeItemRef;
      public bool TradeItemCount;
    }
  }

}
