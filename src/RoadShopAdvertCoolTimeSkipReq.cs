/*
 * Requests skipping the street shop's advertising cooldown and carries no fields of its own, so
 * the message type alone is the request. Read skips every field up to Stop, and Write sends an
 * empty struct. Neither method reads or writes members inherited from ReqBase.
 */
using QuavaRix.Blueprint;using System;using System.Collections;using System.Collections.Generic;using System.Net;using Thrift;using Thrift.Collections;using System.Runtime.Serialization;using Thrift.Protocol;using Thrift.Transport;namespace QuavaRix {

	/// <summary>
	/// 길거리상점광고쿨타임스킵요청
	/// </summary>
	public class RoadShopAdvertCoolTimeSkipReq : ReqBase, TBase, TAbstractBase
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
	          // Any field present is skipped, so the protocol stays positioned just after this
	          // struct.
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
	      TStruct struc = new TStruct("RoadShopAdvertCoolTimeSkipReq");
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
