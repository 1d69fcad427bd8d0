/*
 * Holds one grade row of three integers and two float times and serializes it over a Thrift
 * protocol, using the __isset flags that each setter raises to decide which fields Write emits.
 * Read walks fields until Stop and assigns through the setters, so every field present in the
 * input ends up flagged. The two floats travel as raw 32-bit patterns inside I32 fields, so the
 * conversions in Read and Write must stay paired for values to survive a round trip.
 */
namespace QuavaRix.Blueprint
{
	public class FishingGrade : Thrift.Protocol.TBase
	{
		private int _Grade;
		private int _GoalValue;
		private int _RewardValue;
		/// <summary>
		/// Both float fields carry their exact IEEE 754 bits on the wire rather than a rounded
		/// number, so the integer sent under ID 4 or 5 is a bit pattern, not a count of time units.
		/// </summary>
		private float _FishNibbleTime;
		private float _FishPullTime;

		public FishingGrade() {
		}

		public int Grade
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

		public int GoalValue
		{
			get
			{
				return _GoalValue;
			}
			set
			{
				__isset.GoalValue = true;
				this._GoalValue = value;
			}
		}

		public int RewardValue
		{
			get
			{
				return _RewardValue;
			}
			set
			{
				__isset.RewardValue = true;
				this._RewardValue = value;
			}
		}

		public float FishNibbleTime
		{
			get
			{
				return _FishNibbleTime;
			}
			set
			{
				__isset.FishNibbleTime = true;
				this._FishNibbleTime = value;
			}
		}

		public float FishPullTime
		{
			get
			{
				return _FishPullTime;
			}
			set
			{
				__isset.FishPullTime = true;
				this._FishPullTime = value;
			}
		}


		/// <summary>
		/// Flags start false for a new instance and stay true once set; reading into a reused
		/// instance leaves fields that are missing from the input at their earlier values and
		/// flags.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool Grade;
			public bool GoalValue;
			public bool RewardValue;
			public bool FishNibbleTime;
			public bool FishPullTime;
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
								Grade = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.I32) {
								GoalValue = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.I32) {
								RewardValue = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.I32) {
								// The I32 is turned into bytes and read back as a float,
								// reinterpreting the same 32 bits: the integer 1069547520
								// (0x3FC00000) becomes 1.5f. Both calls use the machine's byte
								// order, so the pair cancels out and no byte swapping takes place.
								byte[] _tmp1 = System.BitConverter.GetBytes(ip.ReadI32());
								FishNibbleTime = System.BitConverter.ToSingle(_tmp1, 0);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.I32) {
								byte[] _tmp2 = System.BitConverter.GetBytes(ip.ReadI32());
								FishPullTime = System.BitConverter.ToSingle(_tmp2, 0);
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("FishingGrade");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.Grade) {
					field.Name = "Grade";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(Grade);
					op.WriteFieldEnd();
				}
				if (__isset.GoalValue) {
					field.Name = "GoalValue";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32(GoalValue);
					op.WriteFieldEnd();
				}
				if (__isset.RewardValue) {
					field.Name = "RewardValue";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI32(RewardValue);
					op.WriteFieldEnd();
				}
				if (__isset.FishNibbleTime) {
					field.Name = "FishNibbleTime";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 4;
					op.WriteFieldBegin(field);
					// Reverse of the Read conversion: 1.5f becomes its four bytes and then the
					// integer 1069547520, which is sent as the I32 payload of field 4; field 5
					// below follows the same path.
					byte[] _tmp3 = System.BitConverter.GetBytes(FishNibbleTime);
					op.WriteI32(System.BitConverter.ToInt32(_tmp3, 0));
					op.WriteFieldEnd();
				}
				if (__isset.FishPullTime) {
					field.Name = "FishPullTime";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 5;
					op.WriteFieldBegin(field);
					byte[] _tmp4 = System.BitConverter.GetBytes(FishPullTime);
					op.WriteI32(System.BitConverter.ToInt32(_tmp4, 0));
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
