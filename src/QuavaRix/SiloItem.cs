/*
 * Pairs an item reference with a 16-bit count as a two-field Thrift struct. It is read and written
 * either alone or nested in lists such as SiloInfo's item list. Write emits a field only after its
 * property has been assigned, and Read assigns through the properties so decoded fields count as
 * set.
 */
namespace QuavaRix {

	/// <summary>
	/// Silo 아이템 정보
	/// </summary>
	public class SiloItem : Thrift.Protocol.TBase
	{
		private int _SiloItemRef;
		/// <summary>
		/// The count is a short, so it holds -32768 to 32767. For example, casting 40000 to short
		/// in an unchecked context wraps it to -25536 before it ever reaches the wire.
		/// </summary>
		private short _SiloItemCount;
		private Isset __isset;

		public SiloItem() {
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

		public short SiloItemCount
		{
			get
			{
				return _SiloItemCount;
			}
			set
			{
				__isset.SiloItemCount = true;
				this._SiloItemCount = value;
			}
		}


		private struct Isset {
			public bool SiloItemRef;
			public bool SiloItemCount;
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
					// Unknown IDs, and known IDs arriving with another wire type, are skipped so
					// the stream stays aligned, and the property keeps its previous value.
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
								SiloItemCount = iprot.ReadI16();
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
				var struc = new Thrift.Protocol.TStruct("SiloItem");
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
				if (__isset.SiloItemCount) {
					field.Name = "SiloItemCount";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 2;
					oprot.WriteFieldBegin(field);
					oprot.WriteI16(SiloItemCount);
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
