/*
 * Sends an item reference and a 16-bit count as a two-field Thrift request struct. Each property
 * setter raises a flag, and Write includes only flagged fields, so both properties must be
 * assigned for both to reach the peer. Read takes field 1 as I32 and field 2 as I16 and skips
 * anything else, including these IDs when they arrive with a different wire type.
 */
namespace QuavaRix {

	/// <summary>
	/// 아이템 추가 해킹버전
	/// 
	/// SilotInfo에 Item을 직접 추가함
	/// 크래커에 비해 제한조건이 데이터에 추가될 수 있으므로
	/// 별도의 Addhack 함수를 만듬
	/// </summary>
	public class SiloItemAddHackReq : ReqBase, Thrift.Protocol.TBase
	{
		private int _SiloItemRef;
		/// <summary>
		/// Count is a short, so one request carries at most 32767.
		/// </summary>
		private short _Count;
		private Isset __isset;

		public SiloItemAddHackReq() {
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
		/// The flags stay false until the matching setter runs, and nothing here clears them again.
		/// </summary>
		private struct Isset {
			public bool SiloItemRef;
			public bool Count;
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
								Count = iprot.ReadI16();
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
				var struc = new Thrift.Protocol.TStruct("SiloItemAddHackReq");
				oprot.WriteStructBegin(struc);
				// One TField instance is reused for every field. Name, Type and ID are each reset
				// before WriteFieldBegin, so all three need setting for any field added here.
				var field = new Thrift.Protocol.TField();
				if (__isset.SiloItemRef) {
					field.Name = "SiloItemRef";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					oprot.WriteI32(SiloItemRef);
					oprot.WriteFieldEnd();
				}
				if (__isset.Count) {
					field.Name = "Count";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 2;
					oprot.WriteFieldBegin(field);
					oprot.WriteI16(Count);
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
