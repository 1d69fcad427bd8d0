/*
 * Reports a change for one silo item as a four-field Thrift struct: the item reference as I32 and
 * three 16-bit values, which are a new item count, a delta and a new type count. Each setter
 * raises its flag, Write emits only flagged fields in ID order, and Read assigns decoded values
 * through the setters. The three counts are independent values on the wire. This type neither
 * computes one from another nor checks that they agree.
 */
namespace QuavaRix {
	/// <summary>
	/// Silo 아이템별 개수 변경량
	/// </summary>
	public class SiloItemChangeCount : Thrift.Protocol.TBase
	{
		private int _SiloItemRef;
		private short _NewItemCount;
		/// <summary>
		/// DeltaItemCount is a signed short, so it can carry negative values down to -32768.
		/// Nothing here relates it to NewItemCount.
		/// </summary>
		private short _DeltaItemCount;
		private short _NewTypeCount;
		private Isset __isset;

		public SiloItemChangeCount() {
		}

		public int SiloItemRef
		{
			get
			{
				return _SiloItemRef;
			}
			set
			{
				__isset.SiloItemRef = true;
				this._SiloItemRef = value;
			}
		}

		public short NewItemCount
		{
			get
			{
				return _NewItemCount;
			}
			set
			{
				__isset.NewItemCount = true;
				this._NewItemCount = value;
			}
		}

		public short DeltaItemCount
		{
			get
			{
				return _DeltaItemCount;
			}
			set
			{
				__isset.DeltaItemCount = true;
				this._DeltaItemCount = value;
			}
		}

		public short NewTypeCount
		{
			get
			{
				return _NewTypeCount;
			}
			set
			{
				__isset.NewTypeCount = true;
				this._NewTypeCount = value;
			}
		}


		private struct Isset {
			public bool SiloItemRef;
			public bool NewItemCount;
			public bool DeltaItemCount;
			public bool NewTypeCount;
		}

		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			iprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				iprot.ReadStructBegin();
				while (true)
				{
					field = iprot.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					// Fields 2 to 4 share the I16 wire type, so a peer that swapped their IDs
					// would be decoded without any error into the wrong properties.
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32) {
								SiloItemRef = iprot.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.I16) {
								NewItemCount = iprot.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.I16) {
								DeltaItemCount = iprot.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.I16) {
								NewTypeCount = iprot.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							break;
					}
					iprot.ReadFieldEnd();
				}
				iprot.ReadStructEnd();
			}
			finally
			{
				iprot.DecrementRecursionDepth();
			}
		}

		public void Write(Thrift.Protocol.TProtocol oprot) {
			oprot.IncrementRecursionDepth();
			try
			{
				var struc = new Thrift.Protocol.TStruct("SiloItemChangeCount");
				oprot.WriteStructBegin(struc);
				var field = new Thrift.Protocol.TField();
				if (__isset.SiloItemRef) {
					field.Name = "SiloItemRef";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					oprot.WriteI32(SiloItemRef);
					oprot.WriteFieldEnd();
				}
				// A count assigned as zero is still written because its flag is set. Only
				// never-assigned counts are left out, and a fresh reader then keeps its default of
				// 0.
				if (__isset.NewItemCount) {
					field.Name = "NewItemCount";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 2;
					oprot.WriteFieldBegin(field);
					oprot.WriteI16(NewItemCount);
					oprot.WriteFieldEnd();
				}
				if (__isset.DeltaItemCount) {
					field.Name = "DeltaItemCount";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 3;
					oprot.WriteFieldBegin(field);
					oprot.WriteI16(DeltaItemCount);
					oprot.WriteFieldEnd();
				}
				if (__isset.NewTypeCount) {
					field.Name = "NewTypeCount";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 4;
					oprot.WriteFieldBegin(field);
					oprot.WriteI16(NewTypeCount);
					oprot.WriteFieldEnd();
				}
				oprot.WriteFieldStop();
				oprot.WriteStructEnd();
			}
			finally
			{
				// Runs even if a write fails, so the depth counter returns to its value from
				// before this call.
				oprot.DecrementRecursionDepth();
			}
		}

	}

}
