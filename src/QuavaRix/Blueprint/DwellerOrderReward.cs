/*
 * Holds one reward row of six scalar values and moves it to and from a Thrift protocol stream.
 * Each property setter records in a private flag set that the value was given. Read fills values
 * through those setters as it walks the incoming fields, and Write then emits only the flagged
 * ones. A struct read from a stream therefore writes back exactly the fields that arrived with the
 * expected wire type, while a fresh instance writes nothing but the field terminator.
 */
namespace QuavaRix.Blueprint
{
	public class DwellerOrderReward : Thrift.Protocol.TBase
	{
		private int _ID;
		private DwellerOrderRewardType _RewardItemType;
		private int _RewardItemId;
		private short _RandomRatio;
		private short _Qty;
		private int _RewardGroup;

		public DwellerOrderReward() {
		}

		public int ID
		{
			get
			{
				return _ID;
			}
			set
			{
				// Marking the flag before storing makes even a default value such as 0 count as
				// present, so Write will emit it.
				__isset.ID = true;
				this._ID = value;
			}
		}

		/// <summary>
		/// 
		/// <seealso cref="DwellerOrderRewardType"/>
		/// </summary>
		public DwellerOrderRewardType RewardItemType
		{
			get
			{
				return _RewardItemType;
			}
			set
			{
				__isset.RewardItemType = true;
				this._RewardItemType = value;
			}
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

		public short RandomRatio
		{
			get
			{
				return _RandomRatio;
			}
			set
			{
				__isset.RandomRatio = true;
				this._RandomRatio = value;
			}
		}

		public short Qty
		{
			get
			{
				return _Qty;
			}
			set
			{
				__isset.Qty = true;
				this._Qty = value;
			}
		}

		public int RewardGroup
		{
			get
			{
				return _RewardGroup;
			}
			set
			{
				__isset.RewardGroup = true;
				this._RewardGroup = value;
			}
		}


		/// <summary>
		/// Tracks which properties have been assigned; all flags start false and nothing in this
		/// class ever clears them.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool RewardItemType;
			public bool RewardItemId;
			public bool RandomRatio;
			public bool Qty;
			public bool RewardGroup;
		}

		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// The counter is raised before any read and lowered in the finally block, so a throw
			// part way through still leaves the protocol's depth balanced.
			ip.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				ip.ReadStructBegin();
				while (true)
				{
					field = ip.ReadFieldBegin();
					// A Stop field ends the struct; other fields may arrive in any order and are
					// matched only by their numeric ID, never by name.
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32) {
								ID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.I32) {
								// The cast does not check the number against the enum's named
								// members, so an unknown value from the stream is kept as it is.
								RewardItemType = (DwellerOrderRewardType)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.I32) {
								RewardItemId = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.I16) {
								// RandomRatio travels as a 16-bit value; a field with ID 4 sent as
								// I32 is skipped rather than narrowed, leaving the property unset.
								RandomRatio = ip.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.I16) {
								Qty = ip.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							if (field.Type == Thrift.Protocol.TType.I32) {
								RewardGroup = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						// Unknown IDs are skipped so streams carrying extra fields still parse; a
						// repeated known ID simply overwrites the earlier value.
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("DwellerOrderReward");
				op.WriteStructBegin(struc);
				// One TField is reused for every field; each block sets name, type and ID before
				// WriteFieldBegin, so nothing carries over from the previous field.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				if (__isset.RewardItemType) {
					field.Name = "RewardItemType";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32((int)RewardItemType);
					op.WriteFieldEnd();
				}
				if (__isset.RewardItemId) {
					field.Name = "RewardItemId";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI32(RewardItemId);
					op.WriteFieldEnd();
				}
				if (__isset.RandomRatio) {
					field.Name = "RandomRatio";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteI16(RandomRatio);
					op.WriteFieldEnd();
				}
				if (__isset.Qty) {
					field.Name = "Qty";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 5;
					op.WriteFieldBegin(field);
					op.WriteI16(Qty);
					op.WriteFieldEnd();
				}
				if (__isset.RewardGroup) {
					field.Name = "RewardGroup";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 6;
					op.WriteFieldBegin(field);
					op.WriteI32(RewardGroup);
					op.WriteFieldEnd();
				}
				// The stop marker is written even when no flag is set, since a reader's field loop
				// runs until it sees it.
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
