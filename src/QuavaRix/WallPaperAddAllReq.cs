/*
 * Carries one optional integer, FurnitureRef, as a request that reads and writes itself through a
 * Thrift protocol. The property setter raises the presence flag, so both a caller's assignment and
 * Read mark the value as present. Write emits field 1 only when that flag is set.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
	public class WallPaperAddAllReq : ReqBase, TBase
	{
		private int _FurnitureRef;
		/// <summary>
		/// Presence flags for the fields. An assigned 0 still counts as set, while a field never
		/// touched stays unset and is left off the wire.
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
			// Paired with the decrement in finally, so the depth counter is restored even when
			// reading throws partway through.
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
						// The field ID, not its name, picks the case. An ID-1 field of any type
						// other than I32 is skipped rather than failing.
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
				TStruct struc = new TStruct("WallPaperAddAllReq");
				op.WriteStructBegin(struc);
				TField field = new TField();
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
