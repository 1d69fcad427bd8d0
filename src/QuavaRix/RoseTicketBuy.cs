/*
 * Defines the request to buy from a rose ticket shop entry and the server's reply, both read from
 * and written to a Thrift protocol. The request carries one 32-bit shop reference; the reply
 * carries a PosyResult code, a list of ticket changes and a list of money changes. Setters mark
 * flags in each class's private Isset struct, and Write emits only flagged fields, with lists also
 * needing at least one entry. Read fills properties by field ID, skipping mismatched types and
 * unknown IDs until Stop.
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
  /// ##상점_장미_구매
  /// </summary>
  public class RoseTicketBuyReq : ReqBase, TBase
  {
    /// <summary>
    /// Stays 0 until assigned; because the setter flags any assignment, a reference of 0 set
    /// explicitly is still sent as field 1.
    /// </summary>
    private int _RoseTicketShopRef;
    private Isset __isset;

    public RoseTicketBuyReq()
    {
    }

    /// <summary>
    /// 구매할 장미 상점 레퍼런스
    /// </summary>
    public int RoseTicketShopRef
    {
      get
      {
        return _RoseTicketShopRef;
      }
      set
      {
        __isset.RoseTicketShopRef = true;
        this._RoseTicketShopRef = value;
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
              // A field 1 of any other type is skipped, so RoseTicketShopRef stays 0 and
              // unflagged, and writing this object again would leave it out.
              if (field.Type == TType.I32) {
                RoseTicketShopRef = ip.ReadI32();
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
        TStruct struc = new TStruct("RoseTicketBuyReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // The flag alone decides inclusion; nothing here checks the value of the reference.
        if (__isset.RoseTicketShopRef) {
          field.Name = "RoseTicketShopRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(RoseTicketShopRef);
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

    private struct Isset {
      public bool RoseTicketShopRef;
    }
  }

  public class RoseTicketBuyAck : AckBase, TBase
  {
    /// <summary>
    /// Typed as PosyResult rather than the RoadShopResult used by the road-shop replies, and sent
    /// as its I32 number.
    /// </summary>
    private PosyResult _Result;
    private List<TicketChangeBase> _TicketChangeList;
    private List<AvatarMoneyChangeBase> _MoneyChangeList;
    /// <summary>
    /// Flags start false, so a reply built without setting anything writes only the Stop marker.
    /// </summary>
    private Isset __isset;

    public RoseTicketBuyAck()
    {
    }

    public PosyResult Result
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

    /// <summary>
    /// 장미 보유 변경사항
    /// </summary>
    public List<TicketChangeBase> TicketChangeList
    {
      get
      {
        return _TicketChangeList;
      }
      set
      {
        __isset.TicketChangeList = true;
        this._TicketChangeList = value;
      }
    }

    /// <summary>
    /// 결과가 PosyResult.Success인 경우 필수, 결과가 PosyResult.NotEnoughMoney인 경우 생략
    /// 구매에 소모한 재화 정보
    /// </summary>
    public List<AvatarMoneyChangeBase> MoneyChangeList
    {
      get
      {
        return _MoneyChangeList;
      }
      set
      {
        __isset.MoneyChangeList = true;
        this._MoneyChangeList = value;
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
                // The number is cast without checking it against PosyResult's named members.
                Result = (PosyResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // Each list field replaces the property with a new list, so a second field 2
                  // discards the tickets read from the first.
                  TicketChangeList = new List<TicketChangeBase>();
                  TList _list0 = ip.ReadListBegin();
                  // The header count drives the loop: a count of 0 yields an empty, non-null list,
                  // unlike the null left when field 2 is absent.
                  for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                  {
                    TicketChangeBase _elem2 = new TicketChangeBase();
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
                  // Built the same way as the ticket list, from its own header count, one
                  // AvatarMoneyChangeBase per entry.
                  MoneyChangeList = new List<AvatarMoneyChangeBase>();
                  TList _list3 = ip.ReadListBegin();
                  for( int _i4 = 0; _i4 < _list3.Count; ++_i4)
                  {
                    AvatarMoneyChangeBase _elem5 = new AvatarMoneyChangeBase();
                    _elem5.Read(ip);
                    MoneyChangeList.Add(_elem5);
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
        TStruct struc = new TStruct("RoseTicketBuyAck");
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
        // Only non-null, flagged, non-empty lists are written, so a TicketChangeList set to an
        // empty list arrives as null, not as an empty list.
        if (TicketChangeList != null && __isset.TicketChangeList && TicketChangeList.Count != 0) {
          field.Name = "TicketChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, TicketChangeList.Count));
            foreach (TicketChangeBase _iter6 in TicketChangeList)
            {
              _iter6.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // By the same rule, a reply whose MoneyChangeList is empty sends no field 3 at all, the
        // same bytes as leaving it unset.
        if (MoneyChangeList != null && __isset.MoneyChangeList && MoneyChangeList.Count != 0) {
          field.Name = "MoneyChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
            foreach (AvatarMoneyChangeBase _iter7 in MoneyChangeList)
            {
              _iter7.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Stop closes the struct; the reader's loop ends only when it sees this marker.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Holds one flag per property; only the setters raise them and nothing here clears them.
    /// </summary>
    private struct Isset {
      public bool Result;
      public bool TicketChangeList;
      public bool MoneyChangeList;
    }
  }

}
