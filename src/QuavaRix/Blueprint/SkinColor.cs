/*
 * Holds one skin color record and moves it to and from a Thrift protocol stream. Every property
 * setter raises a matching flag in __isset, and Write emits only fields whose flag is raised, so a
 * field that was never assigned or read is left out of the output entirely. Read assigns through
 * those same setters, so whatever it decodes is marked set and goes out again on a later Write.
 * Read and Write must agree on each field's numeric ID and wire type; changing only one side makes
 * the other skip that field.
 */
namespace QuavaRix.Blueprint
{
	public class SkinColor : Thrift.Protocol.TBase
	{
		private int _ID;
		private Color _BaseColor;
		private Color _RimColor;
		/// <summary>
		/// Kept as a float in memory but carried on the wire as the raw 32 bits of that float
		/// inside an I32 field; see Read case 4 and the matching block in Write.
		/// </summary>
		private float _RimPower;
		private Color _GUIColor;
		private bool _Shop;
		private int _PriceCrystal;
		private int _PriceHeart;

		public SkinColor() {
		}

		public int ID
		{
			get
			{
				return _ID;
			}
			set
			{
				// Any assignment, even zero or the value already held, marks the field as set, so
				// Write will emit it.
				__isset.ID = true;
				this._ID = value;
			}
		}

		public Color BaseColor
		{
			get
			{
				return _BaseColor;
			}
			set
			{
				__isset.BaseColor = true;
				this._BaseColor = value;
			}
		}

		public Color RimColor
		{
			get
			{
				return _RimColor;
			}
			set
			{
				__isset.RimColor = true;
				this._RimColor = value;
			}
		}

		public float RimPower
		{
			get
			{
				return _RimPower;
			}
			set
			{
				__isset.RimPower = true;
				this._RimPower = value;
			}
		}

		public Color GUIColor
		{
			get
			{
				return _GUIColor;
			}
			set
			{
				__isset.GUIColor = true;
				this._GUIColor = value;
			}
		}

		public bool Shop
		{
			get
			{
				return _Shop;
			}
			set
			{
				__isset.Shop = true;
				this._Shop = value;
			}
		}

		public int PriceCrystal
		{
			get
			{
				return _PriceCrystal;
			}
			set
			{
				__isset.PriceCrystal = true;
				this._PriceCrystal = value;
			}
		}

		public int PriceHeart
		{
			get
			{
				return _PriceHeart;
			}
			set
			{
				__isset.PriceHeart = true;
				this._PriceHeart = value;
			}
		}


		/// <summary>
		/// All flags start false, so a freshly constructed SkinColor writes nothing but the stop
		/// marker; nothing shown ever lowers a flag once raised.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool BaseColor;
			public bool RimColor;
			public bool RimPower;
			public bool GUIColor;
			public bool Shop;
			public bool PriceCrystal;
			public bool PriceHeart;
		}

		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// Depth is raised before any nested Color is read and lowered in the finally block, so
			// the count is restored even when decoding throws partway through.
			ip.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				ip.ReadStructBegin();
				while (true)
				{
					field = ip.ReadFieldBegin();
					// A Stop field ends the struct; fields may arrive in any order or be absent,
					// and an absent one keeps its prior value and flag because Read resets nothing
					// beforehand.
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32) {
								ID = ip.ReadI32();
							} else { 
								// A known ID with an unexpected wire type is skipped rather than
								// rejected, leaving that property as it was.
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								// A fresh Color is created for each read, replacing any earlier
								// instance instead of updating it.
								BaseColor = new Color();
								BaseColor.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								RimColor = new Color();
								RimColor.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.I32) {
								// Reinterprets the integer's bytes as a float, so the integer
								// 1065353216 becomes 1.0f; both conversions use the same machine
								// byte order, so the value round-trips bit for bit with Write.
								byte[] _tmp1 = System.BitConverter.GetBytes(ip.ReadI32());
								RimPower = System.BitConverter.ToSingle(_tmp1, 0);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								GUIColor = new Color();
								GUIColor.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							if (field.Type == Thrift.Protocol.TType.Bool) {
								Shop = ip.ReadBool();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 7:
							if (field.Type == Thrift.Protocol.TType.I32) {
								PriceCrystal = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 8:
							if (field.Type == Thrift.Protocol.TType.I32) {
								PriceHeart = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						default: 
							// Unknown field IDs are skipped, so a stream carrying extra fields
							// still decodes.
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SkinColor");
				op.WriteStructBegin(struc);
				// One TField is reused; each block overwrites Name, Type and ID before calling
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
				// Struct fields need both a non-null value and a raised flag; assigning null
				// raises the flag but the field is still omitted.
				if (BaseColor != null && __isset.BaseColor) {
					field.Name = "BaseColor";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 2;
					op.WriteFieldBegin(field);
					BaseColor.Write(op);
					op.WriteFieldEnd();
				}
				if (RimColor != null && __isset.RimColor) {
					field.Name = "RimColor";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 3;
					op.WriteFieldBegin(field);
					RimColor.Write(op);
					op.WriteFieldEnd();
				}
				if (__isset.RimPower) {
					field.Name = "RimPower";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 4;
					op.WriteFieldBegin(field);
					byte[] _tmp2 = System.BitConverter.GetBytes(RimPower);
					// Sends the float's bit pattern as an integer, e.g. 1.0f goes out as
					// 1065353216, which Read case 4 turns back into 1.0f.
					op.WriteI32(System.BitConverter.ToInt32(_tmp2, 0));
					op.WriteFieldEnd();
				}
				if (GUIColor != null && __isset.GUIColor) {
					field.Name = "GUIColor";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 5;
					op.WriteFieldBegin(field);
					GUIColor.Write(op);
					op.WriteFieldEnd();
				}
				if (__isset.Shop) {
					field.Name = "Shop";
					field.Type = Thrift.Protocol.TType.Bool;
					field.ID = 6;
					op.WriteFieldBegin(field);
					op.WriteBool(Shop);
					op.WriteFieldEnd();
				}
				if (__isset.PriceCrystal) {
					field.Name = "PriceCrystal";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 7;
					op.WriteFieldBegin(field);
					op.WriteI32(PriceCrystal);
					op.WriteFieldEnd();
				}
				if (__isset.PriceHeart) {
					field.Name = "PriceHeart";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 8;
					op.WriteFieldBegin(field);
					op.WriteI32(PriceHeart);
					op.WriteFieldEnd();
				}
				// The stop marker is what ends Read's field loop on the receiving side.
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
