/*
 * Carries the reply to a ticket-sale request: a result code plus lists of currency changes and
 * ticket changes, moved through Thrift's TProtocol. Each property setter records in the private
 * Isset struct that a value was assigned, and Write checks those flags so only assigned fields go
 * on the wire. Read walks fields by ID until a Stop marker and routes each value through the
 * setters, so anything read in is also flagged for a later Write. List elements read and write
 * themselves through their own Read and Write methods.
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
  /// Summary: 请求响应 - 出售门票
  /// </summary>
  public class RoseTicketSellAck : AckBase, TBase
  {
    private PosyResult _Result;
    /// <summary>
    /// Summary: 结果
    /// </summary>
    public PosyResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        // Any assignment, including the enum's default value, flags the field, so Write emits it;
        // only a Result that was never assigned is left out.
        __isset.Result = true;
        this._Result = value;
      }
    }

    private List<AvatarMoneyChangeBase> _MoneyChangeList;
    /// <summary>
    /// Summary: 货币变更
    /// </summary>
    public List<AvatarMoneyChangeBase> MoneyChangeList
    {
      get
      {
        return _MoneyChangeList;
      }
      set
      {
        // Assigning null still sets the flag, so Write has to check for null and for an empty list
        // before emitting field 2.
        __isset.MoneyChangeList = true;
        this._MoneyChangeList = value;
      }
    }

    private List<TicketChangeBase> _TicketChangeList;
    /// <summary>
    /// Summary: 门票变更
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
    /// A new instance starts with every flag false, so writing it untouched produces an empty
    /// struct holding only the Stop marker.
    /// </summary>
    private Isset __isset;

    #region Nested type: Isset

    private struct Isset
    {
      public bool Result;
      public bool MoneyChangeList;
      public bool TicketChangeList;
    }

    #endregion

    public void Read(TProtocol ip)
    {
      // Paired with DecrementRecursionDepth in the finally block, so the depth count is restored
      // even when reading a nested element throws.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        // Fields may arrive in any order, and a field absent from the input leaves its current
        // value and flag unchanged, so reading into a reused instance keeps earlier values.
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
          {
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                // The cast does not check the number against the enum's members, so an unknown
                // code is stored as it is.
                Result = (PosyResult)ip.ReadI32();
              }
              else
              {
                // A known ID with an unexpected wire type is skipped rather than failing the whole
                // read.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List)
              {
                {
                  // A fresh list replaces any earlier one, so if field 2 occurs twice only the
                  // last occurrence survives.
                  MoneyChangeList = new List<AvatarMoneyChangeBase>();
                  TList _list16 = ip.ReadListBegin();
                  // The loop runs for the count in the list header; a count of 0 leaves an empty,
                  // non-null list.
                  for (int _i17 = 0; _i17 < _list16.Count; ++_i17)
                  {
                    AvatarMoneyChangeBase _elem18 = new AvatarMoneyChangeBase();
                    _elem18.Read(ip);
                    MoneyChangeList.Add(_elem18);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.List)
              {
                {
                  TicketChangeList = new List<TicketChangeBase>();
                  TList _list19 = ip.ReadListBegin();
                  for (int _i20 = 0; _i20 < _list19.Count; ++_i20)
                  {
                    TicketChangeBase _elem21 = new TicketChangeBase();
                    _elem21.Read(ip);
                    TicketChangeList.Add(_elem21);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // Unknown field IDs are skipped, so messages carrying extra fields still parse.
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
        TStruct struc = new TStruct("RoseTicketSellAck");
        op.WriteStructBegin(struc);
        // One TField object is reused for every field; each block sets Name, Type and ID before
        // calling WriteFieldBegin.
        TField field = new TField();
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        if (MoneyChangeList != null && __isset.MoneyChangeList)
        {
          // An empty list is not written at all, so a reader of this message sees null for
          // MoneyChangeList rather than an empty list.
          if (MoneyChangeList.Count > 0)
          {
            field.Name = "MoneyChangeList";
            field.Type = TType.List;
            field.ID = 2;
            op.WriteFieldBegin(field);
            {
              // The header declares Struct elements with the current count, which must match the
              // number of elements written below it.
              op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
              foreach (AvatarMoneyChangeBase _iter22 in MoneyChangeList)
              {
                _iter22.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        if (TicketChangeList != null && __isset.TicketChangeList)
        {
          if (TicketChangeList.Count > 0)
          {
            field.Name = "TicketChangeList";
            field.Type = TType.List;
            field.ID = 3;
            op.WriteFieldBegin(field);
            {
              op.WriteListBegin(new TList(TType.Struct, TicketChangeList.Count));
              foreach (TicketChangeBase _iter23 in TicketChangeList)
              {
                _iter23.Write(op);
              }
              op.WriteListEnd();
            }
            op.WriteFieldEnd();
          }
        }
        // The Stop marker is what ends the reader's field loop.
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
