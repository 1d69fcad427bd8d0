/*
 * Holds one Livestock record and converts it to and from the Thrift struct encoding, with field
 * IDs 1 to 14. Setters flag each assigned field in Isset, and Read assigns through those setters.
 * Write emits only flagged fields in ID order, skipping null strings and a null Product. Two
 * conversions happen at the wire boundary: Type travels as its int value, and WalkSpeed and
 * RunSpeed travel as the raw 32-bit pattern of the float inside an I32 field.
 */
namespace QuavaRix.Blueprint
{
	public class Livestock : Thrift.Protocol.TBase
	{
		/// <summary>
		/// Fields left at defaults are not sent, because Write checks flags. An explicit 0 or 0f
		/// that was assigned is still sent.
		/// </summary>
		private int _ID;
		private string _Name;
		private RanchType _Type;
		private short _LevLimit;
		private MaterialItem _Product;
		private int _Feed;
		private int _Price1;
		private int _Price2;
		private int _Price3;
		private string _BoneName;
		private float _WalkSpeed;
		private float _RunSpeed;
		private string _EFFECT_RES;
		private int _BundleNumber;

		public Livestock() {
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

		/// <summary>
		/// Holds whatever int Read received, cast to RanchType. A C# enum cast does not check the
		/// value against the declared members, so an unknown number is kept and later written back
		/// unchanged.
		/// </summary>
		public RanchType Type
		{
			get
			{
				return _Type;
			}
			set
			{
				__isset.Type = true;
				this._Type = value;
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

		public MaterialItem Product
		{
			get
			{
				return _Product;
			}
			set
			{
				__isset.Product = true;
				this._Product = value;
			}
		}

		public int Feed
		{
			get
			{
				return _Feed;
			}
			set
			{
				__isset.Feed = true;
				this._Feed = value;
			}
		}

		public int Price1
		{
			get
			{
				return _Price1;
			}
			set
			{
				__isset.Price1 = true;
				this._Price1 = value;
			}
		}

		public int Price2
		{
			get
			{
				return _Price2;
			}
			set
			{
				__isset.Price2 = true;
				this._Price2 = value;
			}
		}

		public int Price3
		{
			get
			{
				return _Price3;
			}
			set
			{
				__isset.Price3 = true;
				this._Price3 = value;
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

		/// <summary>
		/// Get and set work with plain floats; the bit packing happens only in Read and Write.
		/// </summary>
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

		public string EFFECT_RES
		{
			get
			{
				return _EFFECT_RES;
			}
			set
			{
				__isset.EFFECT_RES = true;
				this._EFFECT_RES = value;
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


		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool Name;
			public bool Type;
			public bool LevLimit;
			public bool Product;
			public bool Feed;
			public bool Price1;
			public bool Price2;
			public bool Price3;
			public bool BoneName;
			public bool WalkSpeed;
			public bool RunSpeed;
			public bool EFFECT_RES;
			public bool BundleNumber;
		}

		/// <summary>
		/// Reads fields until the stop marker, in any order. Known IDs with the wrong wire type and
		/// unknown IDs are skipped, leaving the property and its flag as they were.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// Paired with the decrement in the finally block, so the counter stays balanced when a
			// read throws, including during the nested MaterialItem read.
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
							if (field.Type == Thrift.Protocol.TType.I32) {
								// The raw int becomes the enum directly, and Write reverses this
								// with an int cast, so the number round-trips exactly.
								Type = (RanchType)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.I16) {
								LevLimit = ip.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								// Product is replaced by a fresh MaterialItem and flagged before
								// its own Read fills it, so a nested failure leaves a partly read
								// item in place.
								Product = new MaterialItem();
								Product.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Feed = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 7:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Price1 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 8:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Price2 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 9:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Price3 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 10:
							if (field.Type == Thrift.Protocol.TType.String) {
								BoneName = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 11:
							if (field.Type == Thrift.Protocol.TType.I32) {
								// The I32 is reinterpreted as float bits rather than converted
								// numerically. GetBytes and ToSingle use the same machine byte
								// order, so the bits carry over unchanged. For example, 1065353216
								// (0x3F800000) becomes 1.0f, whereas a numeric cast would give
								// 1065353216f.
								byte[] _tmp1 = System.BitConverter.GetBytes(ip.ReadI32());
								WalkSpeed = System.BitConverter.ToSingle(_tmp1, 0);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 12:
							if (field.Type == Thrift.Protocol.TType.I32) {
								// Same bit reinterpretation as WalkSpeed, under field ID 12, which
								// must match the ID Write uses for RunSpeed.
								byte[] _tmp2 = System.BitConverter.GetBytes(ip.ReadI32());
								RunSpeed = System.BitConverter.ToSingle(_tmp2, 0);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 13:
							if (field.Type == Thrift.Protocol.TType.String) {
								EFFECT_RES = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 14:
							if (field.Type == Thrift.Protocol.TType.I32) {
								BundleNumber = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						// Unknown IDs are skipped by their wire type, so records carrying extra
						// fields still decode.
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

		/// <summary>
		/// Writes the header, then flagged fields in ascending ID order, then the stop marker. Each
		/// field's wire type must match the check in Read, or that field is skipped when read back.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Livestock");
				op.WriteStructBegin(struc);
				// One TField is reused; Name, Type and ID are reassigned before every
				// WriteFieldBegin.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				// Assigning null through the setter still flags the field, so this null test is
				// what keeps it out. The same holds for Product, BoneName and EFFECT_RES.
				if (Name != null && __isset.Name) {
					field.Name = "Name";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteString(Name);
					op.WriteFieldEnd();
				}
				if (__isset.Type) {
					field.Name = "Type";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 3;
					op.WriteFieldBegin(field);
					// The enum's underlying int is written as-is, including values outside
					// RanchType's declared members.
					op.WriteI32((int)Type);
					op.WriteFieldEnd();
				}
				if (__isset.LevLimit) {
					field.Name = "LevLimit";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteI16(LevLimit);
					op.WriteFieldEnd();
				}
				if (Product != null && __isset.Product) {
					field.Name = "Product";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 5;
					op.WriteFieldBegin(field);
					Product.Write(op);
					op.WriteFieldEnd();
				}
				if (__isset.Feed) {
					field.Name = "Feed";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 6;
					op.WriteFieldBegin(field);
					op.WriteI32(Feed);
					op.WriteFieldEnd();
				}
				if (__isset.Price1) {
					field.Name = "Price1";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 7;
					op.WriteFieldBegin(field);
					op.WriteI32(Price1);
					op.WriteFieldEnd();
				}
				if (__isset.Price2) {
					field.Name = "Price2";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 8;
					op.WriteFieldBegin(field);
					op.WriteI32(Price2);
					op.WriteFieldEnd();
				}
				if (__isset.Price3) {
					field.Name = "Price3";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 9;
					op.WriteFieldBegin(field);
					op.WriteI32(Price3);
					op.WriteFieldEnd();
				}
				if (BoneName != null && __isset.BoneName) {
					field.Name = "BoneName";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 10;
					op.WriteFieldBegin(field);
					op.WriteString(BoneName);
					op.WriteFieldEnd();
				}
				// Sent as I32 on the wire although the property is a float; this must match the
				// I32 check in Read.
				if (__isset.WalkSpeed) {
					field.Name = "WalkSpeed";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 11;
					op.WriteFieldBegin(field);
					// Reverses the read: the float's bit pattern is taken as an int, so 1.0f goes
					// out as 1065353216 and negative zero goes out as int.MinValue.
					byte[] _tmp3 = System.BitConverter.GetBytes(WalkSpeed);
					op.WriteI32(System.BitConverter.ToInt32(_tmp3, 0));
					op.WriteFieldEnd();
				}
				if (__isset.RunSpeed) {
					field.Name = "RunSpeed";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 12;
					op.WriteFieldBegin(field);
					byte[] _tmp4 = System.BitConverter.GetBytes(RunSpeed);
					op.WriteI32(System.BitConverter.ToInt32(_tmp4, 0));
					op.WriteFieldEnd();
				}
				if (EFFECT_RES != null && __isset.EFFECT_RES) {
					field.Name = "EFFECT_RES";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 13;
					op.WriteFieldBegin(field);
					op.WriteString(EFFECT_RES);
					op.WriteFieldEnd();
				}
				if (__isset.BundleNumber) {
					field.Name = "BundleNumber";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 14;
					op.WriteFieldBegin(field);
					op.WriteI32(BundleNumber);
					op.WriteFieldEnd();
				}
				// Ends the struct for Read's loop and is written even when no field is set.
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
