/*
 * Wraps one new real-time notice as the payload of an add change and serializes it as a single
 * optional struct field with ID 1. The setter flags the field, Read replaces it with a freshly
 * read RealTimeNotice, and Write sends it only when it is both flagged and non-null.
 */
using QuavaRix.Blueprint;using System;using System.Collections;using System.Collections.Generic;using System.Net;using Thrift;using Thrift.Collections;using System.Runtime.Serialization;using Thrift.Protocol;using Thrift.Transport;namespace QuavaRix {

	/// <summary>
	/// 실시간알림변경추가
	/// </summary>
	public class RealTimeNoticeChangeAdd : TBase, TAbstractBase
	{
	  private RealTimeNotice _NewRealTimeNotice;
	  /// <summary>
	  /// 새실시간알림
	  /// </summary>
  	public RealTimeNotice NewRealTimeNotice
  	{
  	  get
  	  {
  	    return _NewRealTimeNotice;
  	  }
  	  set
  	  {
  	    __isset.NewRealTimeNotice = true;
  	    _NewRealTimeNotice = value;
  	  }
  	}
	  /// <summary>
	  /// Reads until Stop. Field 1 is accepted only when it arrives as a struct; every other field
	  /// or type is skipped.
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
	            if (field.Type == TType.Struct) {
	              // A new instance is created before reading, so the decoded notice never shares
	              // state with a previously assigned one.
	              NewRealTimeNotice = new QuavaRix.RealTimeNotice();
	              NewRealTimeNotice.Read(ip);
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
	      TStruct struc = new TStruct("RealTimeNoticeChangeAdd");
	      TField field = new TField();
	      op.WriteStructBegin(struc);
	      // Assigning null still sets the flag, so the null test is what keeps Write from calling
	      // Write on a missing notice.
	      if (__isset.NewRealTimeNotice && NewRealTimeNotice != null) {
	        field.Name = "NewRealTimeNotice";
	        field.Type = TType.Struct;
	        field.ID = 1;
	        op.WriteFieldBegin(field);
	        NewRealTimeNotice.Write(op);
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
	    public bool NewRealTimeNotice;
	  }
	}

}
