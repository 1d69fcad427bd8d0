/*
 * Carries a road shop purchase request whose only content is a 16-bit slot number in field 1.
 * Write sends it when its flag is set, and Read restores it from an I16 field.
 */
namespace QuavaRix
{
	public class NpcTownRoadShopItemBuyReq : ReqBase, Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
	{
		private short _SlotNo;

		private NpcTownRoadShopItemBuyReq.Isset __isset;
		private struct Isset
		{
			public bool SlotNo;
		}
		
		public NpcTownRoadShopItemBuyReq() {
		}
		
		public short SlotNo
		{
			get
			{
				return _SlotNo;
			}
			set
			{
				// Assigning any value, including 0, flags SlotNo so that Write sends it; an
				// instance that was never assigned sends only the stop marker.
				__isset.SlotNo = true;
				this._SlotNo = value;
			}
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
							// An ID 1 field of another wire type is skipped, leaving SlotNo and
							// its flag as they were.
							if (field.Type == Thrift.Protocol.TType.I16) {
								SlotNo = iprot.ReadI16();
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("NpcTownRoadShopItemBuyReq");
				oprot.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.SlotNo) {
					field.Name = "SlotNo";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					oprot.WriteI16(SlotNo);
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
