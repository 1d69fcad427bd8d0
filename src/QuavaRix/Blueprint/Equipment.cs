/*
 * Holds one equipment record as a Thrift struct of nineteen numbered fields and moves it to and
 * from a Thrift protocol. Every property setter raises a matching flag in the private Isset
 * struct, and Write reads those flags so that only fields that were assigned, by caller code or by
 * Read, reach the wire. Read walks the incoming fields until the Stop marker, matching each by
 * numeric ID and expected wire type and skipping anything else. The IDs and types in Read and
 * Write must therefore stay in step, or a written field will be skipped when read back.
 * EquipmentTable calls Read once for each value in its Records map.
 */
namespace QuavaRix.Blueprint
{
	public class Equipment : Thrift.Protocol.TBase
	{
		/// <summary>
		/// Backing fields start at their defaults (0, null, false, or the enum's zero value), and
		/// the getters return them whether or not a value was ever assigned, so reading 0 does not
		/// show whether the field was present in the stream.
		/// </summary>
		private int _ID;
		private string _Name;
		private Socket _Socket;
		private Gender _Gender;
		private EquipmentGrade _Grade;
		private int _BundleNumber;
		private string _AnimSet;
		private int _ClearParts;
		private int _LinkedHairType;
		private short _LevLimit;
		private int _FameLimit;
		private int _DisplayShopCrystal;
		private int _DisplayShopHeart;
		private int _SellHeart;
		private int _DpRate;
		private int _DecoOrder;
		private int _BeautyShop;
		private int _MagicShop;
		private bool _Collect;

		/// <summary>
		/// A new instance has every Isset flag false, so writing it unchanged emits only the Stop
		/// marker inside an empty struct.
		/// </summary>
		public Equipment() {
		}

		public int ID
		{
			get
			{
				return _ID;
			}
			// Assigning any value, even 0, sets the flag, so Write will then send the field
			// explicitly; no shown code ever clears a flag once it is set.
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
			// Assigning null still sets the flag, but Write also requires a non-null string, so a
			// null Name is left out of the output.
			set
			{
				__isset.Name = true;
				this._Name = value;
			}
		}

		public Socket Socket
		{
			get
			{
				return _Socket;
			}
			set
			{
				__isset.Socket = true;
				this._Socket = value;
			}
		}

		public Gender Gender
		{
			get
			{
				return _Gender;
			}
			set
			{
				__isset.Gender = true;
				this._Gender = value;
			}
		}

		public EquipmentGrade Grade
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

		public string AnimSet
		{
			get
			{
				return _AnimSet;
			}
			set
			{
				__isset.AnimSet = true;
				this._AnimSet = value;
			}
		}

		public int ClearParts
		{
			get
			{
				return _ClearParts;
			}
			set
			{
				__isset.ClearParts = true;
				this._ClearParts = value;
			}
		}

		public int LinkedHairType
		{
			get
			{
				return _LinkedHairType;
			}
			set
			{
				__isset.LinkedHairType = true;
				this._LinkedHairType = value;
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

		public int FameLimit
		{
			get
			{
				return _FameLimit;
			}
			set
			{
				__isset.FameLimit = true;
				this._FameLimit = value;
			}
		}

		public int DisplayShopCrystal
		{
			get
			{
				return _DisplayShopCrystal;
			}
			set
			{
				__isset.DisplayShopCrystal = true;
				this._DisplayShopCrystal = value;
			}
		}

		public int DisplayShopHeart
		{
			get
			{
				return _DisplayShopHeart;
			}
			set
			{
				__isset.DisplayShopHeart = true;
				this._DisplayShopHeart = value;
			}
		}

		public int SellHeart
		{
			get
			{
				return _SellHeart;
			}
			set
			{
				__isset.SellHeart = true;
				this._SellHeart = value;
			}
		}

		public int DpRate
		{
			get
			{
				return _DpRate;
			}
			set
			{
				__isset.DpRate = true;
				this._DpRate = value;
			}
		}

		public int DecoOrder
		{
			get
			{
				return _DecoOrder;
			}
			set
			{
				__isset.DecoOrder = true;
				this._DecoOrder = value;
			}
		}

		public int BeautyShop
		{
			get
			{
				return _BeautyShop;
			}
			set
			{
				__isset.BeautyShop = true;
				this._BeautyShop = value;
			}
		}

		public int MagicShop
		{
			get
			{
				return _MagicShop;
			}
			set
			{
				__isset.MagicShop = true;
				this._MagicShop = value;
			}
		}

		public bool Collect
		{
			get
			{
				return _Collect;
			}
			set
			{
				__isset.Collect = true;
				this._Collect = value;
			}
		}


		/// <summary>
		/// One flag per field, all false when the object is created because the struct is
		/// zero-initialised with it; only the property setters turn them on, and Read sets them
		/// indirectly by going through those setters.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool Name;
			public bool Socket;
			public bool Gender;
			public bool Grade;
			public bool BundleNumber;
			public bool AnimSet;
			public bool ClearParts;
			public bool LinkedHairType;
			public bool LevLimit;
			public bool FameLimit;
			public bool DisplayShopCrystal;
			public bool DisplayShopHeart;
			public bool SellHeart;
			public bool DpRate;
			public bool DecoOrder;
			public bool BeautyShop;
			public bool MagicShop;
			public bool Collect;
		}

		/// <summary>
		/// Fills this instance from the protocol's current struct; fields absent from the stream
		/// keep their present values and flags, and a field ID that appears twice ends with the
		/// later value.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// Nesting depth is counted on the protocol and released in the finally block, so a
			// read that throws partway, for example on a truncated stream, still leaves the
			// counter balanced for the caller.
			ip.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				ip.ReadStructBegin();
				while (true)
				{
					field = ip.ReadFieldBegin();
					// The Stop marker is the only way out of the loop, so a stream that ends
					// without it fails inside the protocol read rather than returning.
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							// A field whose wire type does not match is skipped instead of failing
							// the whole read, so the property keeps its earlier value and its
							// flag.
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
								// Casting an int to an enum does not check range, so a value with
								// no named member is stored as is and written back unchanged by
								// Write.
								Socket = (Socket)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Gender = (Gender)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Grade = (EquipmentGrade)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							if (field.Type == Thrift.Protocol.TType.I32) {
								BundleNumber = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 7:
							if (field.Type == Thrift.Protocol.TType.String) {
								AnimSet = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 8:
							if (field.Type == Thrift.Protocol.TType.I32) {
								ClearParts = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 9:
							if (field.Type == Thrift.Protocol.TType.I32) {
								LinkedHairType = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 10:
							// LevLimit travels as a 16-bit integer; a field 10 sent as I32 fails
							// this check and is skipped.
							if (field.Type == Thrift.Protocol.TType.I16) {
								LevLimit = ip.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 11:
							if (field.Type == Thrift.Protocol.TType.I32) {
								FameLimit = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 12:
							if (field.Type == Thrift.Protocol.TType.I32) {
								DisplayShopCrystal = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 13:
							if (field.Type == Thrift.Protocol.TType.I32) {
								DisplayShopHeart = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 14:
							if (field.Type == Thrift.Protocol.TType.I32) {
								SellHeart = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 15:
							if (field.Type == Thrift.Protocol.TType.I32) {
								DpRate = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 16:
							if (field.Type == Thrift.Protocol.TType.I32) {
								DecoOrder = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 17:
							if (field.Type == Thrift.Protocol.TType.I32) {
								BeautyShop = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 18:
							if (field.Type == Thrift.Protocol.TType.I32) {
								MagicShop = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 19:
							if (field.Type == Thrift.Protocol.TType.Bool) {
								Collect = ip.ReadBool();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						// Unknown field IDs are skipped whole, so data carrying extra fields still
						// reads, and those fields are dropped on the next Write.
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							break;
					}
					// Field end is read after every field, including skipped ones, so the protocol
					// stays aligned on the next field header.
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
		/// Emits the set fields in ascending ID order; for example, with only ID = 5 and Name
		/// assigned, it writes field 1 as I32 5, field 2 as a string, then Stop.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol op)
		{
			// The depth counter is balanced in the finally block, so a write that throws still
			// leaves the protocol's count as it was.
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Equipment");
				op.WriteStructBegin(struc);
				// One TField is reused for every field, which works because Name, Type and ID are
				// all reassigned before each WriteFieldBegin.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				// Both the null check and the flag are needed: a flag alone would pass null to
				// WriteString, and a non-null string that was never assigned is not sent.
				if (Name != null && __isset.Name) {
					field.Name = "Name";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteString(Name);
					op.WriteFieldEnd();
				}
				if (__isset.Socket) {
					field.Name = "Socket";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 3;
					op.WriteFieldBegin(field);
					// Enums are sent as their underlying int under the I32 type that Read expects
					// for field 3.
					op.WriteI32((int)Socket);
					op.WriteFieldEnd();
				}
				if (__isset.Gender) {
					field.Name = "Gender";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteI32((int)Gender);
					op.WriteFieldEnd();
				}
				if (__isset.Grade) {
					field.Name = "Grade";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 5;
					op.WriteFieldBegin(field);
					op.WriteI32((int)Grade);
					op.WriteFieldEnd();
				}
				if (__isset.BundleNumber) {
					field.Name = "BundleNumber";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 6;
					op.WriteFieldBegin(field);
					op.WriteI32(BundleNumber);
					op.WriteFieldEnd();
				}
				if (AnimSet != null && __isset.AnimSet) {
					field.Name = "AnimSet";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 7;
					op.WriteFieldBegin(field);
					op.WriteString(AnimSet);
					op.WriteFieldEnd();
				}
				if (__isset.ClearParts) {
					field.Name = "ClearParts";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 8;
					op.WriteFieldBegin(field);
					op.WriteI32(ClearParts);
					op.WriteFieldEnd();
				}
				if (__isset.LinkedHairType) {
					field.Name = "LinkedHairType";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 9;
					op.WriteFieldBegin(field);
					op.WriteI32(LinkedHairType);
					op.WriteFieldEnd();
				}
				if (__isset.LevLimit) {
					field.Name = "LevLimit";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 10;
					op.WriteFieldBegin(field);
					// WriteI16 matches the I16 check in Read for field 10; changing either side
					// alone makes the value vanish on the next read.
					op.WriteI16(LevLimit);
					op.WriteFieldEnd();
				}
				if (__isset.FameLimit) {
					field.Name = "FameLimit";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 11;
					op.WriteFieldBegin(field);
					op.WriteI32(FameLimit);
					op.WriteFieldEnd();
				}
				if (__isset.DisplayShopCrystal) {
					field.Name = "DisplayShopCrystal";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 12;
					op.WriteFieldBegin(field);
					op.WriteI32(DisplayShopCrystal);
					op.WriteFieldEnd();
				}
				if (__isset.DisplayShopHeart) {
					field.Name = "DisplayShopHeart";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 13;
					op.WriteFieldBegin(field);
					op.WriteI32(DisplayShopHeart);
					op.WriteFieldEnd();
				}
				if (__isset.SellHeart) {
					field.Name = "SellHeart";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 14;
					op.WriteFieldBegin(field);
					op.WriteI32(SellHeart);
					op.WriteFieldEnd();
				}
				if (__isset.DpRate) {
					field.Name = "DpRate";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 15;
					op.WriteFieldBegin(field);
					op.WriteI32(DpRate);
					op.WriteFieldEnd();
				}
				if (__isset.DecoOrder) {
					field.Name = "DecoOrder";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 16;
					op.WriteFieldBegin(field);
					op.WriteI32(DecoOrder);
					op.WriteFieldEnd();
				}
				if (__isset.BeautyShop) {
					field.Name = "BeautyShop";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 17;
					op.WriteFieldBegin(field);
					op.WriteI32(BeautyShop);
					op.WriteFieldEnd();
				}
				if (__isset.MagicShop) {
					field.Name = "MagicShop";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 18;
					op.WriteFieldBegin(field);
					op.WriteI32(MagicShop);
					op.WriteFieldEnd();
				}
				if (__isset.Collect) {
					field.Name = "Collect";
					field.Type = Thrift.Protocol.TType.Bool;
					field.ID = 19;
					op.WriteFieldBegin(field);
					op.WriteBool(Collect);
					op.WriteFieldEnd();
				}
				// The Stop marker ends the field list and is what ends the loop in Read, so it is
				// written even when no field is set.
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
