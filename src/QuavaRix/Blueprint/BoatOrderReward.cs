/*
 * Serializes one reward entry as a Thrift struct with a single field, RewardItemId, sent as field
 * 1 of type I32. The setter raises a private isset flag. Write emits the field only when that flag
 * is set, so a fresh instance writes just the stop marker. Read assigns through the same setter,
 * so a value that was read in is written back out.
 */
namespace QuavaRix.Blueprint
{
	public class BoatOrderReward : Thrift.Protocol.TBase
	{
		private int _RewardItemId;

		public BoatOrderReward() {
		}

		public int RewardItemId
		{
			get
			{
				return _RewardItemId;
			}
			set
			{
				__isset.RewardItemId = true;
				this._RewardItemId = value;
			}
		}


		private Isset __isset;
		private struct Isset {
			public bool RewardItemId;
		}

		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// Paired with the decrement in finally, so the protocol's depth count stays balanced
			// even when reading throws.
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
								RewardItemId = ip.ReadI32();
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
				ip.DecrementRecursionDepth();
			}
		}

		public void Write(Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("BoatOrderReward");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.RewardItemId) {
					field.Name = "RewardItemId";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(RewardItemId);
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
