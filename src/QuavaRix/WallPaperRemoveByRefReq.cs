/*
 * Request carrying the FurnitureRef integer that identifies what to remove, serialized with Thrift
 * at field ID 1. The property setter records presence, and Write sends the field only once it has
 * been assigned. Read accepts field 1 only as I32 and skips everything else.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
	public class WallPaperRemoveByRefReq : ReqBase, TBase
	{
		private int _FurnitureRef;
		/// <summary>
		/// Presence flag for FurnitureRef. It starts false and is never cleared once set.
		/// </summary>
		private Isset __isset;

		public int FurnitureRef
		{
			get
			{
				return _FurnitureRef;
			}
			set
			{
				__isset.FurnitureRef = true;
				this._FurnitureRef = value;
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
								FurnitureRef = ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						default: 
							TProtocolUtil.Skip(ip, field.Type);
							break;
					}
					// Called after every handled or skipped field, so the protocol stays aligned
					// for the next ReadFieldBegin.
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
				TStruct struc = new TStruct("WallPaperRemoveByRefReq");
				op.WriteStructBegin(struc);
				TField field = new TField();
				// A request built without assigning FurnitureRef is written with only the stop
				// marker.
				if (__isset.FurnitureRef) {
					field.Name = "FurnitureRef";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(FurnitureRef);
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

		struct Isset {
			public bool FurnitureRef;
		}
	}

}
