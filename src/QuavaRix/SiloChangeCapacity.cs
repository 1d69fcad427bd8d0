/*
 * Carries a silo reference and a capacity value as a two-field Thrift struct. Setting either
 * property raises its flag in the private Isset struct, and Write emits only flagged fields, so a
 * fresh instance serializes to an empty struct. Read walks the fields until the stop marker and
 * assigns through the properties, so each value it reads also raises its flag. Unknown IDs, and
 * known IDs with a mismatched wire type, are skipped.
 */
namespace QuavaRix {

	/// <summary>
	/// Silo 저장용량 변경량
	/// </summary>
	public class SiloChangeCapacity : Thrift.Protocol.TBase
	{
		private int _SiloWareHouseRef;
		private short _SiloCapacity;
		/// <summary>
		/// Tracks which properties were assigned. A value that was set to zero is still written,
		/// while an unset one is omitted.
		/// </summary>
		private Isset __isset;

		public SiloChangeCapacity() {
		}

		public int SiloWareHouseRef
		{
			get
			{
				return _SiloWareHouseRef;
			}
			set
			{
				__isset.SiloWareHouseRef = true;
				this._SiloWareHouseRef = value;
			}
		}

		public short SiloCapacity
		{
			get
			{
				return _SiloCapacity;
			}
			set
			{
				__isset.SiloCapacity = true;
				this._SiloCapacity = value;
			}
		}


		private struct Isset {
			public bool SiloWareHouseRef;
			public bool SiloCapacity;
		}

		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			// Each Read and Write raises the protocol's nesting depth first and lowers it in
			// finally, so the counter stays balanced even if reading throws.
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
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32) {
								SiloWareHouseRef = iprot.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.I16) {
								SiloCapacity = iprot.ReadI16();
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
				var struc = new Thrift.Protocol.TStruct("SiloChangeCapacity");
				oprot.WriteStructBegin(struc);
				var field = new Thrift.Protocol.TField();
				if (__isset.SiloWareHouseRef) {
					field.Name = "SiloWareHouseRef";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					oprot.WriteI32(SiloWareHouseRef);
					oprot.WriteFieldEnd();
				}
				if (__isset.SiloCapacity) {
					field.Name = "SiloCapacity";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 2;
					oprot.WriteFieldBegin(field);
					oprot.WriteI16(SiloCapacity);
					oprot.WriteFieldEnd();
				}
				oprot.WriteFieldStop();
				oprot.WriteStructEnd();
			}
			finally
			{
				oprot.DecrementRecursionDepth();
			}
		}

	}

}
