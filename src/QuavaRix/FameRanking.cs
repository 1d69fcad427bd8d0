/*
 * Holds a ranking snapshot: the current turn ID and its close time, a list of ranking records, the
 * caller's own record, the previous turn's top ranker and an expiry time. It is serialized as a
 * Thrift struct with IDs 1 to 6. Both DateTime fields travel as I64 tick counts, and nested
 * records are read and written by their own types. Write drops unassigned fields, null structs and
 * empty lists. Read assigns through the setters, so the presence flags show exactly which fields
 * were decoded.
 */
using System;
using System.Collections.Generic;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
/// <summary>
/// 名声排行
/// </summary>
public class FameRanking : TBase
{
  #region Fields

  /// <summary>
  /// 在进行的回合ID
  /// </summary>
  private long _TurnId;

  /// <summary>
  /// 回合结束时刻（UTC）
  /// </summary>
  private DateTime _TurnCloseAt;

  /// <summary>
  /// 头部20名单
  /// </summary>
  private List<FameRankingRecord> _RecordList;

  /// <summary>
  /// 我的排名记录
  /// </summary>
  private FameRankingRecord _MyRecord;

  /// <summary>
  /// 上回合领奖者
  /// </summary>
  private FameRankingRanker _TopRanker;

  /// <summary>
  /// 领奖截止期
  /// </summary>
  private DateTime _ExpireAt;
  /// <summary>
  /// One flag per property. For RecordList, MyRecord and TopRanker, Write also requires a non-null
  /// value, and for RecordList a non-empty one.
  /// </summary>
  private Isset __isset;
  [Serializable]
  private struct Isset {
    public bool TurnId;
    public bool TurnCloseAt;
    public bool RecordList;
    public bool MyRecord;
    public bool TopRanker;
    public bool ExpireAt;
  }
  #endregion

  #region Properties

  /// <summary>
  /// 在进行的回合ID
  /// </summary>
  public long TurnId {
    get {
      return _TurnId;
    }
    set {
      __isset.TurnId = true;
      this._TurnId = value;
    }
  }

  /// <summary>
  /// 回合结束时刻（UTC）
  /// </summary>
  public DateTime TurnCloseAt {
    get {
      return _TurnCloseAt;
    }
    set {
      __isset.TurnCloseAt = true;
      this._TurnCloseAt = value;
    }
  }

  /// <summary>
  /// 头部20名单
  /// </summary>
  public List<FameRankingRecord> RecordList {
    get {
      return _RecordList;
    }
    set {
      __isset.RecordList = true;
      this._RecordList = value;
    }
  }

  /// <summary>
  /// 我的排名记录
  /// </summary>
  public FameRankingRecord MyRecord {
    get {
      return _MyRecord;
    }
    set {
      __isset.MyRecord = true;
      this._MyRecord = value;
    }
  }

  /// <summary>
  /// 上回合领奖者
  /// </summary>
  public FameRankingRanker TopRanker {
    get {
      return _TopRanker;
    }
    set {
      __isset.TopRanker = true;
      this._TopRanker = value;
    }
  }

  /// <summary>
  /// 领奖截止期
  /// </summary>
  public DateTime ExpireAt {
    get {
      return _ExpireAt;
    }
    set {
      __isset.ExpireAt = true;
      this._ExpireAt = value;
    }
  }

  #endregion

  #region TBase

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
            if (field.Type == TType.I64) {
              TurnId = ip.ReadI64();
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I64) {
              // The I64 is taken as a tick count, which is what Write produces from
              // TurnCloseAt.Ticks. new DateTime(long) yields Kind Unspecified, so a UTC time comes
              // back without its Kind. A count outside DateTime's range throws
              // ArgumentOutOfRangeException.
              TurnCloseAt = new DateTime(ip.ReadI64());
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.List) {
              {
                // RecordList is rebuilt from scratch, and its length comes only from the list
                // header, not from any fixed size.
                RecordList = new List<FameRankingRecord>();
                TList _list252 = ip.ReadListBegin();
                for( int _i253 = 0; _i253 < _list252.Count; ++_i253)
                {
                  FameRankingRecord _elem254;
                  _elem254 = new FameRankingRecord();
                  _elem254.Read(ip);
                  RecordList.Add(_elem254);
                }
                ip.ReadListEnd();
              }
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.Struct) {
              // MyRecord shares the FameRankingRecord type with the RecordList entries, but after
              // decoding it is a separate object, even if it describes the same entry.
              MyRecord = new FameRankingRecord();
              MyRecord.Read(ip);
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.Struct) {
              TopRanker = new FameRankingRanker();
              TopRanker.Read(ip);
            } else { 
              TProtocolUtil.Skip(ip, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I64) {
              // Decoded the same way as TurnCloseAt: the ticks are read back with Kind
              // Unspecified, and an out-of-range count throws.
              ExpireAt = new DateTime(ip.ReadI64());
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
      TStruct struc = new TStruct("FameRanking");
      op.WriteStructBegin(struc);
      if (__isset.TurnId) {
        TField field = new TField();
        field.Name = "TurnId";
        field.Type = TType.I64;
        field.ID = 1;
        op.WriteFieldBegin(field);
        op.WriteI64(TurnId);
        op.WriteFieldEnd();
      }
      if (__isset.TurnCloseAt) {
        TField field = new TField();
        field.Name = "TurnCloseAt";
        field.Type = TType.I64;
        field.ID = 2;
        op.WriteFieldBegin(field);
        // Only the tick count is written, not the DateTime Kind, so the receiver cannot tell UTC
        // from local time by the wire value alone. For example, one tick past DateTime.MinValue is
        // written as 1.
        op.WriteI64(TurnCloseAt.Ticks);
        op.WriteFieldEnd();
      }
      if (__isset.RecordList && RecordList != null) {
        // A RecordList that is assigned but empty is omitted, which leaves the receiver's
        // RecordList null.
        if (RecordList.Count > 0) {
          TField field = new TField();
          field.Name = "RecordList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, RecordList.Count));
            {
              foreach (FameRankingRecord _iter255 in RecordList)
              {
                _iter255.Write(op);
              }
              op.WriteListEnd();
            }
          }
          op.WriteFieldEnd();
        }
      }
      // Each nested struct writes itself between this field's begin and end markers, and Read
      // mirrors this by creating a new instance and calling its Read.
      if (__isset.MyRecord && MyRecord != null) {
        TField field = new TField();
        field.Name = "MyRecord";
        field.Type = TType.Struct;
        field.ID = 4;
        op.WriteFieldBegin(field);
        MyRecord.Write(op);
        op.WriteFieldEnd();
      }
      // TopRanker is written only when it is non-null. Otherwise field 5 is absent and the
      // receiver keeps TopRanker null.
      if (__isset.TopRanker && TopRanker != null) {
        TField field = new TField();
        field.Name = "TopRanker";
        field.Type = TType.Struct;
        field.ID = 5;
        op.WriteFieldBegin(field);
        TopRanker.Write(op);
        op.WriteFieldEnd();
      }
      if (__isset.ExpireAt) {
        TField field = new TField();
        field.Name = "ExpireAt";
        field.Type = TType.I64;
        field.ID = 6;
        op.WriteFieldBegin(field);
        op.WriteI64(ExpireAt.Ticks);
        op.WriteFieldEnd();
      }
      // The Stop marker is required, because Read on the other side loops until it sees
      // TType.Stop.
      op.WriteFieldStop();
      op.WriteStructEnd();
    }
    finally
    {
      op.DecrementRecursionDepth();
    }
  }
  #endregion
    }
}
