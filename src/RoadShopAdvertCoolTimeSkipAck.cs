/*
 * Answers a request to skip the street shop's advertising cooldown with a result code, a list of
 * money changes and the new time advertising is allowed. These map to Thrift fields 1 to 3.
 * Setters flag each field, Read fills those that arrive with the expected type, and Write sends
 * only flagged ones, dropping a null or empty money list.
 */
using QuavaRix.Blueprint;using System;using System.Collections;using System.Collections.Generic;using System.Net;using Thrift;using Thrift.Collections;using System.Runtime.Serialization;using Thrift.Protocol;using Thrift.Transport;namespace QuavaRix {

	/// <summary>
	/// 길거리상점광고쿨타임스킵응답
	/// </summary>
	public class RoadShopAdvertCoolTimeSkipAck : AckBase, TBase, TAbstractBase
	{
	  /// <summary>
	  /// Result travels as the enum's I32 value and is cast back without a range check.
	  /// </summary>
	  private RoadShopResult _Result;
	  private List<AvatarMoneyChangeBase> _MoneyChangeList;
	  private DateTime _CanAdvertAt;

	  /// <summary>
	  /// 결과
	  /// </summary>
  	public RoadShopResult Result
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
	  /// 아바타머니변경목록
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
  	    _MoneyChangeList = value;
  	  }
  	}

	  public DateTime CanAdvertAt
  	{
  	  get
  	  {
  	    return _CanAdvertAt;
  	  }
  	  set
  	  {
  	    __isset.CanAdvertAt = true;
  	    _CanAdvertAt = value;
  	  }
  	}

	  /// <summary>
	  /// Fields absent from the input keep their earlier values and flags, and unknown IDs and
	  /// mismatched types are skipped.
	  /// </summary>
	  public void Read (Thrift.Protocol.TProtocol ip)
	  {
	    ip.IncrementRecursionDepth();
	    try
	    {
	      TField field;
	      ip.ReadStructBegin();
	      while (true)
	      {
	        field = ip.ReadFieldBegin();
	        if (field.Type == Thrift.Protocol.TType.Stop) {
	          break;
	        }
	        switch (field.ID)
	        {
	          case 1:
	            if (field.Type == TType.I32) {
	              Result = (RoadShopResult)ip.ReadI32();
	            } else { 
	              TProtocolUtil.Skip(ip, field.Type);
	            }
	            break;
	          case 2:
	            if (field.Type == TType.List) {
	              {
	                // Each list field read replaces MoneyChangeList with a new list and fills it
	                // with Count elements, each reading its own struct in order.
	                MoneyChangeList = new List<AvatarMoneyChangeBase>();
	                TList _list183 = ip.ReadListBegin();
	                for( int _i184 = 0; _i184 < _list183.Count; ++_i184)
	                {
	                  AvatarMoneyChangeBase _elem185 = new QuavaRix.AvatarMoneyChangeBase();
	                  _elem185 = new QuavaRix.AvatarMoneyChangeBase();
	                  _elem185.Read(ip);
	                  MoneyChangeList.Add(_elem185);
	                }
	                ip.ReadListEnd();
	              }
	            } else { 
	              TProtocolUtil.Skip(ip, field.Type);
	            }
	            break;
	          case 3:
	            if (field.Type == TType.I64) {
	              // The timestamp is sent as DateTime ticks and rebuilt from them, so the exact
	              // instant survives, but the DateTimeKind is not carried and comes back
	              // Unspecified.
	              CanAdvertAt = new DateTime(ip.ReadI64());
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

	  public void Write(Thrift.Protocol.TProtocol op)
	  {
	    op.IncrementRecursionDepth();
	    try
	    {
	      TStruct struc = new TStruct("RoadShopAdvertCoolTimeSkipAck");
	      TField field = new TField();
	      op.WriteStructBegin(struc);
	      if (__isset.Result) {
	        field.Name = "Result";
	        field.Type = TType.I32;
	        field.ID = 1;
	        op.WriteFieldBegin(field);
	        op.WriteI32((int)Result);
	        op.WriteFieldEnd();
	      }
	      // An empty list is omitted. A response with MoneyChangeList set to zero items writes no
	      // field 2, and the reader's MoneyChangeList stays null, so null then means the same as
	      // no changes.
	      if (MoneyChangeList != null && __isset.MoneyChangeList) {
	        if (MoneyChangeList.Count > 0) {
	          field.Name = "MoneyChangeList";
	          field.Type = TType.List;
	          field.ID = 2;
	          op.WriteFieldBegin(field);
	          {
	            op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
	            foreach (AvatarMoneyChangeBase _iter186 in MoneyChangeList)
	            {
	              _iter186.Write(op);
	            }
	            op.WriteListEnd();
	          }
	          op.WriteFieldEnd();
	        }
	      }
	      // CanAdvertAt is written whenever it is flagged, even when it holds default(DateTime),
	      // which sends 0 ticks.
	      if (__isset.CanAdvertAt) {
	        field.Name = "CanAdvertAt";
	        field.Type = TType.I64;
	        field.ID = 3;
	        op.WriteFieldBegin(field);
	        op.WriteI64(CanAdvertAt.Ticks);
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

	  private Isset __isset;
	  private struct Isset {
	    public bool Result;
	    public bool MoneyChangeList;
	    public bool CanAdvertAt;
	  }
	}

}
