/*
 * Holds seven optional attributes (ID, Name, LevLimit, BoneName, WalkSpeed, RunSpeed and
 * BundleNumber) and reads and writes them as Thrift fields 1 to 7. The two float speeds are
 * carried as i32 fields holding the float's raw bit pattern, converted through BitConverter byte
 * arrays in both directions. Write includes value fields whenever their Isset flag is set, and
 * string fields only when they are also non-null. Read sets each property through its setter, so
 * received fields are flagged and survive a round trip. Fields with unexpected IDs or types are
 * skipped.
 */
namespace QuavaRix.Blueprint
{
	public class Animal : Thrift.Protocol.TBase
	{
		private int _ID;
		private string _Name;
		private short _LevLimit;
		private string _BoneName;
		private float _WalkSpeed;
		private float _RunSpeed;
		private int _BundleNumber;

		public Animal() {
		}

		public int ID
		{
			get
			{
				return _ID;
			}
			set
			{
				__isset.ID = true;
				this._ID = value;
			}
		}

		public string Name
		{
			get
			{
				return _Name;
			}
			set
			{
				__isset.Name = true;
				this._Name = value;
			}
		}

		public short LevLimit
		{
			get
			{
				return _LevLimit;
			}
			set
			{
				__isset.LevLimit = true;
				this._LevLimit = value;
			}
		}

		public string BoneName
		{
			get
			{
				return _BoneName;
			}
			set
			{
				__isset.BoneName = true;
				this._BoneName = value;
			}
		}

		public float WalkSpeed
		{
			get
			{
				return _WalkSpeed;
			}
			set
			{
				__isset.WalkSpeed = true;
				this._WalkSpeed = value;
			}
		}

		public float RunSpeed
		{
			get
			{
				return _RunSpeed;
			}
			set
			{
				__isset.RunSpeed = true;
				this._RunSpeed = value;
			}
		}

		public int BundleNumber
		{
			get
			{
				return _BundleNumber;
			}
			set
			{
				__isset.BundleNumber = true;
				this._BundleNumber = value;
			}
		}


		/// <summary>
		/// One flag per property; only the setters raise them, and Write uses them to decide which
		/// fields to emit.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool Name;
			public bool LevLimit;
			public bool BoneName;
			public bool WalkSpeed;
			public bool RunSpeed;
			public bool BundleNumber;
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
								ID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.String) {
								Name = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							// LevLimit is accepted only as I16; a field 3 sent with another type
							// is skipped and leaves LevLimit unset.
							if (field.Type == Thrift.Protocol.TType.I16) {
								LevLimit = ip.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.String) {
								BoneName = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.I32) {
								// GetBytes then ToSingle reinterprets the same four bytes as a
								// float, e.g. 1065353216 becomes 1.0f; both calls use the
								// machine's byte order, so the bits match what Write produced.
								byte[] _tmp1 = System.BitConverter.GetBytes(ip.ReadI32());
								WalkSpeed = System.BitConverter.ToSingle(_tmp1, 0);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							if (field.Type == Thrift.Protocol.TType.I32) {
								// Same bit reinterpretation as WalkSpeed, applied to field 6.
								byte[] _tmp2 = System.BitConverter.GetBytes(ip.ReadI32());
								RunSpeed = System.BitConverter.ToSingle(_tmp2, 0);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 7:
							if (field.Type == Thrift.Protocol.TType.I32) {
								BundleNumber = ip.ReadI32();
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
				// Runs even if a read throws, keeping the protocol's depth counter balanced.
				ip.DecrementRecursionDepth();
			}
		}

		public void Write(Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Animal");
				op.WriteStructBegin(struc);
				// One TField is reused for all seven fields; each block overwrites name, type and
				// ID before writing its header.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				// A Name assigned null is flagged but still omitted, so a reader sees field 2 as
				// absent.
				if (Name != null && __isset.Name) {
					field.Name = "Name";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteString(Name);
					op.WriteFieldEnd();
				}
				if (__isset.LevLimit) {
					field.Name = "LevLimit";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI16(LevLimit);
					op.WriteFieldEnd();
				}
				if (BoneName != null && __isset.BoneName) {
					field.Name = "BoneName";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteString(BoneName);
					op.WriteFieldEnd();
				}
				if (__isset.WalkSpeed) {
					field.Name = "WalkSpeed";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 5;
					op.WriteFieldBegin(field);
					// The reverse of Read: the float's bytes are read back as an int, e.g. 1.0f
					// becomes 1065353216. The field is typed I32, so Read's case 5 type check
					// accepts it.
					byte[] _tmp3 = System.BitConverter.GetBytes(WalkSpeed);
					op.WriteI32(System.BitConverter.ToInt32(_tmp3, 0));
					op.WriteFieldEnd();
				}
				if (__isset.RunSpeed) {
					field.Name = "RunSpeed";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 6;
					op.WriteFieldBegin(field);
					byte[] _tmp4 = System.BitConverter.GetBytes(RunSpeed);
					op.WriteI32(System.BitConverter.ToInt32(_tmp4, 0));
					op.WriteFieldEnd();
				}
				if (__isset.BundleNumber) {
					field.Name = "BundleNumber";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 7;
					op.WriteFieldBegin(field);
					op.WriteI32(BundleNumber);
					op.WriteFieldEnd();
				}
				// The Stop marker ends the field list that Read loops over; without it Read would
				// keep reading past this struct.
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
