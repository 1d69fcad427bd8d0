/*
 * Pairs an item reference with a count for a reward and converts the pair to and from a Thrift
 * struct, with ItemRef as I32 field 1 and Count as I16 field 2. Setters flag each field, Read
 * fills only fields that arrive with the right type, and Write sends only flagged fields.
 */
using QuavaRix.Blueprint;using System;using System.Collections;using System.Collections.Generic;using System.Net;using Thrift;using Thrift.Collections;using System.Runtime.Serialization;using Thrift.Protocol;using Thrift.Transport;namespace QuavaRix {

	/// <summary>
	/// 보상항목
	/// </summary>
	public class RewardItem : TBase, TAbstractBase
	{
	  private int _ItemRef;
	  /// <summary>
	  /// Count is a 16-bit value, so it ranges from -32768 to 32767, and larger counts do not fit
	  /// this field.
	  /// </summary>
	  private short _Count;

	  public int ItemRef
	  {
	    get
	    {
	      return _ItemRef;
	    }
	    set
	    {
	      __isset.ItemRef = true;
	      this._ItemRef = value;
	    }
	  }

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
	  /// A field arriving with a type other than the expected one is skipped. For example, an
	  /// ItemRef sent as I64 leaves ItemRef unset rather than failing.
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
	              ItemRef = ip.ReadI32();
	            } else { 
	              TProtocolUtil.Skip(ip, field.Type);
	            }
	            break;
	          case 2:
	            if (field.Type == TType.I16) {
	              Count = ip.ReadI16();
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
	      TStruct struc = new TStruct("RewardItem");
	      TField field = new TField();
	      op.WriteStructBegin(struc);
	      // A reward built with only ItemRef assigned writes field 1 alone; a reader then sees
	      // Count as 0 with its flag clear.
	      if (__isset.ItemRef) {
	        field.Name = "ItemRef";
	        field.Type = TType.I32;
	        field.ID = 1;
	        op.WriteFieldBegin(field);
	        op.WriteI32(ItemRef);
	        op.WriteFieldEnd();
	      }
	      if (__isset.Count) {
	        field.Name = "Count";
	        field.Type = TType.I16;
	        field.ID = 2;
	        op.WriteFieldBegin(field);
	        op.WriteI16(Count);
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
	    public bool ItemRef;
	    public bool Count;
	  }
	}

}
