/*
 * Carries one real-time notice change as two optional struct fields: an add at ID 1 and a remove
 * at ID 2. Which one is present tells the reader the kind of change. Nothing in Read or Write
 * stops both from being set at once, since each is written whenever it is flagged and non-null.
 * The remove struct has no fields, so a remove on the wire is an empty struct. Read still produces
 * a non-null RealTimeNoticeChangeRemove for it, so being non-null is the test for a remove rather
 * than any content.
 */
using QuavaRix.Blueprint;using System;using System.Collections;using System.Collections.Generic;using System.Net;using Thrift;using Thrift.Collections;using System.Runtime.Serialization;using Thrift.Protocol;using Thrift.Transport;namespace QuavaRix {

	/// <summary>
	/// 실시간알림변경베이스
	/// </summary>
	public class RealTimeNoticeChangeBase : TBase, TAbstractBase
	{
	  private RealTimeNoticeChangeAdd _RealTimeNoticeChangeAdd;
	  private RealTimeNoticeChangeRemove _RealTimeNoticeChangeRemove;
	  /// <summary>
	  /// 실시간알림변경추가
	  /// </summary>
  	public RealTimeNoticeChangeAdd RealTimeNoticeChangeAdd
  	{
  	  get
  	  {
  	    return _RealTimeNoticeChangeAdd;
  	  }
  	  set
  	  {
  	    __isset.RealTimeNoticeChangeAdd = true;
  	    _RealTimeNoticeChangeAdd = value;
  	  }
  	}

	  /// <summary>
	  /// 실시간알림변경제거
	  /// </summary>
  	public RealTimeNoticeChangeRemove RealTimeNoticeChangeRemove
  	{
  	  get
  	  {
  	    return _RealTimeNoticeChangeRemove;
  	  }
  	  set
  	  {
  	    __isset.RealTimeNoticeChangeRemove = true;
  	    _RealTimeNoticeChangeRemove = value;
  	  }
  	}
	  /// <summary>
	  /// Each recognised field is read into a new object through the property setter, which also
	  /// sets its flag; wrong types and unknown IDs are skipped.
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
	              this.RealTimeNoticeChangeAdd = new QuavaRix.RealTimeNoticeChangeAdd();
	              this.RealTimeNoticeChangeAdd.Read(ip);
	            } else { 
	              TProtocolUtil.Skip(ip, field.Type);
	            }
	            break;
	          case 2:
	            if (field.Type == TType.Struct) {
	              this.RealTimeNoticeChangeRemove = new QuavaRix.RealTimeNoticeChangeRemove();
	              this.RealTimeNoticeChangeRemove.Read(ip);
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
	      TStruct struc = new TStruct("RealTimeNoticeChangeBase");
	      TField field = new TField();
	      op.WriteStructBegin(struc);
	      // Both checks are needed: the flag records that a value was assigned, and the null test
	      // keeps an assigned null from being dereferenced.
	      if (__isset.RealTimeNoticeChangeAdd && RealTimeNoticeChangeAdd != null) {
	        field.Name = "RealTimeNoticeChangeAdd";
	        field.Type = TType.Struct;
	        field.ID = 1;
	        op.WriteFieldBegin(field);
	        this.RealTimeNoticeChangeAdd.Write(op);
	        op.WriteFieldEnd();
	      }
	      // This is written after the add field, so a struct holding both sends ID 1 and then ID
	      // 2.
	      if (__isset.RealTimeNoticeChangeRemove && RealTimeNoticeChangeRemove != null) {
	        field.Name = "RealTimeNoticeChangeRemove";
	        field.Type = TType.Struct;
	        field.ID = 2;
	        op.WriteFieldBegin(field);
	        this.RealTimeNoticeChangeRemove.Write(op);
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
	    public bool RealTimeNoticeChangeAdd;
	    public bool RealTimeNoticeChangeRemove;
	  }
	}

}
