/*
 * Marks a real-time notice change as a removal and carries no data of its own. Read consumes and
 * skips every field up to Stop, and Write sends an empty struct, so its presence inside a
 * RealTimeNoticeChangeBase is the whole message.
 */
using QuavaRix.Blueprint;using System;using System.Collections;using System.Collections.Generic;using System.Net;using Thrift;using Thrift.Collections;using System.Runtime.Serialization;using Thrift.Protocol;using Thrift.Transport;namespace QuavaRix {

	/// <summary>
	/// 실시간알림변경제거
	/// </summary>
	public class RealTimeNoticeChangeRemove : TBase, TAbstractBase
	{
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
	          // With no known fields, any field sent is skipped whatever its ID, so the stream
	          // stays aligned for the enclosing struct.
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
	      TStruct struc = new TStruct("RealTimeNoticeChangeRemove");
	      op.WriteStructBegin(struc);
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
