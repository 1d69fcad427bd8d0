/*
 * Holds a single int, LevelChanceShopLv, and encodes it as a Thrift struct with field ID 1.
 * LevelChanceShopTable stores these records under int keys. Read sets the value only when field 1
 * arrives as I32 and skips everything else. Write emits the field only after the setter has run,
 * so an unset record writes as a struct holding just the stop marker.
 */
namespace QuavaRix.Blueprint
{
	public class LevelChanceShop : Thrift.Protocol.TBase
	{
		private int _LevelChanceShopLv;

		public LevelChanceShop() {
		}

		public int LevelChanceShopLv
		{
			get
			{
				return _LevelChanceShopLv;
			}
			set
			{
				__isset.LevelChanceShopLv = true;
				this._LevelChanceShopLv = value;
			}
		}


		private Isset __isset;
		private struct Isset {
			public bool LevelChanceShopLv;
		}

		public void Read (Thrift.Protocol.TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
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
							if (field.Type == Thrift.Protocol.TType.I32) {
								LevelChanceShopLv = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							break;
					}
					ip.ReadFieldEnd();
				}
				ip.ReadStructEnd();
			}
			finally
			{
				// Runs even when a read throws, keeping the protocol's depth counter balanced.
				ip.DecrementRecursionDepth();
			}
		}

		public void Write(Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("LevelChanceShop");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				// A value of 0 is still written once assigned, because the flag, not the value,
				// decides.
				if (__isset.LevelChanceShopLv) {
					field.Name = "LevelChanceShopLv";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(LevelChanceShopLv);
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

	}

}
