/*
 * Notifies the client of a batch of real-time notice changes, each a RealTimeNoticeChangeBase
 * holding an add or a remove. The list is field 1 of a Thrift struct. Read rebuilds it element by
 * element, and Write sends it only when it is set, non-null and non-empty.
 */
using QuavaRix.Blueprint;using System;using System.Collections;using System.Collections.Generic;using System.Net;using Thrift;using Thrift.Collections;using System.Runtime.Serialization;using Thrift.Protocol;using Thrift.Transport;namespace QuavaRix {

	/// <summary>
	/// 실시간알림변경알림
	/// </summary>
	public class RealTimeNoticeChangeNoti : NotiBase, TBase, TAbstractBase
	{
	  /// <summary>
	  /// Read and Write here cover only this list; neither touches members inherited from NotiBase,
	  /// and Read skips any other field ID.
	  /// </summary>
	  private List<RealTimeNoticeChangeBase> _RealTimeNoticeChangeList;
	  /// <summary>
	  /// 실시간알림변경목록
	  /// </summary>
  	public List<RealTimeNoticeChangeBase> RealTimeNoticeChangeList
  	{
  	  get
  	  {
  	    return _RealTimeNoticeChangeList;
  	  }
  	  set
  	  {
  	    __isset.RealTimeNoticeChangeList = true;
  	    _RealTimeNoticeChangeList = value;
  	  }
  	}
	  /// <summary>
	  /// A list field replaces the whole list with a new one holding Count elements read in wire
	  /// order. A field 1 of another type is skipped and leaves any earlier list in place.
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
	            if (field.Type == TType.List) {
	              {
	                RealTimeNoticeChangeList = new List<RealTimeNoticeChangeBase>();
	                TList _list265 = ip.ReadListBegin();
	                for( int _i266 = 0; _i266 < _list265.Count; ++_i266)
	                {
	                  RealTimeNoticeChangeBase _elem267 = new QuavaRix.RealTimeNoticeChangeBase();
	                  _elem267 = new QuavaRix.RealTimeNoticeChangeBase();
	                  _elem267.Read(ip);
	                  RealTimeNoticeChangeList.Add(_elem267);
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

	  public void Write(Thrift.Protocol.TProtocol op)
	  {
	    op.IncrementRecursionDepth();
	    try
	    {
	      TStruct struc = new TStruct("RealTimeNoticeChangeNoti");
	      TField field = new TField();
	      op.WriteStructBegin(struc);
	      if (__isset.RealTimeNoticeChangeList && RealTimeNoticeChangeList != null) {
	        // An empty list is dropped, so sending zero changes and sending none look the same.
	        // For a list with Count 0, only the Stop marker is written, and a reader's
	        // RealTimeNoticeChangeList stays null.
	        if (RealTimeNoticeChangeList.Count > 0) {
	          field.Name = "RealTimeNoticeChangeList";
	          field.Type = TType.List;
	          field.ID = 1;
	          op.WriteFieldBegin(field);
	          {
	            op.WriteListBegin(new TList(TType.Struct, RealTimeNoticeChangeList.Count));
	            // Elements are written in list order, and Read appends them in the same order, so
	            // the order of changes survives the round trip.
	            foreach (RealTimeNoticeChangeBase _iter268 in RealTimeNoticeChangeList)
	            {
	              _iter268.Write(op);
	            }
	            op.WriteListEnd();
	          }
	          op.WriteFieldEnd();
	        }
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
	    public bool RealTimeNoticeChangeList;
	  }
	}

}
