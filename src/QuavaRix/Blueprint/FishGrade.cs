/*
 * Holds one grade step for a fish: a fish ID and a 16-bit grade, with coin, crystal and item
 * reward values, serialized with Thrift. The setters flag each field in __isset, and Read assigns
 * through them and hands field 5 to RewardItem.Read on the same protocol. Write emits only flagged
 * fields in ID order and nests the output of StuffReward's own Write.
 */
namespace QuavaRix.Blueprint
{
	public class FishGrade : Thrift.Protocol.TBase
	{
		private int _FishID;
		private short _Grade;
		private int _CoinPerTime;
		private int _CrystalReward;
		private RewardItem _StuffReward;

		public FishGrade() {
		}

		public int FishID
		{
			get
			{
				return _FishID;
			}
			set
			{
				__isset.FishID = true;
				this._FishID = value;
			}
		}

		public short Grade
		{
			get
			{
				return _Grade;
			}
			set
			{
				__isset.Grade = true;
				this._Grade = value;
			}
		}

		public int CoinPerTime
		{
			get
			{
				return _CoinPerTime;
			}
			set
			{
				__isset.CoinPerTime = true;
				this._CoinPerTime = value;
			}
		}

		public int CrystalReward
		{
			get
			{
				return _CrystalReward;
			}
			set
			{
				__isset.CrystalReward = true;
				this._CrystalReward = value;
			}
		}

		public RewardItem StuffReward
		{
			get
			{
				return _StuffReward;
			}
			set
			{
				__isset.StuffReward = true;
				this._StuffReward = value;
			}
		}


		private Isset __isset;
		private struct Isset {
			public bool FishID;
			public bool Grade;
			public bool CoinPerTime;
			public bool CrystalReward;
			public bool StuffReward;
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
								FishID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							// Grade is read only from an I16 field; an I32 value under ID 2 is
							// skipped, so Grade stays 0 and unflagged and is left out on write.
							if (field.Type == Thrift.Protocol.TType.I16) {
								Grade = ip.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.I32) {
								CoinPerTime = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.I32) {
								CrystalReward = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								// StuffReward is assigned, and so flagged, before its nested read
								// runs, and that read shares this protocol's depth count.
								StuffReward = new RewardItem();
								StuffReward.Read(ip);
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
				// The depth count taken for this struct is undone here even if the nested
				// RewardItem read throws.
				ip.DecrementRecursionDepth();
			}
		}

		public void Write(Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("FishGrade");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				// With FishID = 3, Grade = 2 and StuffReward assigned, Write emits fields 1, 2 and
				// 5, with the RewardItem nested inside field 5, then the stop marker.
				if (__isset.FishID) {
					field.Name = "FishID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(FishID);
					op.WriteFieldEnd();
				}
				if (__isset.Grade) {
					field.Name = "Grade";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI16(Grade);
					op.WriteFieldEnd();
				}
				if (__isset.CoinPerTime) {
					field.Name = "CoinPerTime";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI32(CoinPerTime);
					op.WriteFieldEnd();
				}
				if (__isset.CrystalReward) {
					field.Name = "CrystalReward";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteI32(CrystalReward);
					op.WriteFieldEnd();
				}
				// StuffReward needs a non-null value as well as the flag, so one assigned null is
				// flagged but not written.
				if (StuffReward != null && __isset.StuffReward) {
					field.Name = "StuffReward";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 5;
					op.WriteFieldBegin(field);
					StuffReward.Write(op);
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
