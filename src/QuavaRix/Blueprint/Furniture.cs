/*
 * Describes one furniture entry (identity, name, two enum categories, size and pivot vectors,
 * limits, shop prices and flags) and serializes it over a Thrift protocol. Every setter raises a
 * matching flag in __isset; Read assigns through those setters as it meets fields 1 to 20, and
 * Write emits each flagged field in ascending ID order, also requiring non-null values for the
 * string and the two nested structs. Vector3f and Vector2f values are read and written by their
 * own Read and Write calls while this struct's recursion depth is held.
 */
namespace QuavaRix.Blueprint
{
	public class Furniture : Thrift.Protocol.TBase
	{
		private int _ID;
		private string _Name;
		/// <summary>
		/// _Type and _Fillter are enums carried as I32; until assigned they hold the enum's zero
		/// value and their flags stay false, so Write leaves them out.
		/// </summary>
		private FurnitureType _Type;
		private FurnitureFillterType _Fillter;
		/// <summary>
		/// Area and PivotOffset hold object references; the getters hand out that same object, so
		/// changing its contents through Area alters what Write later emits without touching any
		/// flag.
		/// </summary>
		private Vector3f _Area;
		private Vector2f _PivotOffset;
		/// <summary>
		/// Placement and LevLimit are 16-bit on the wire, so only values from -32768 to 32767 can
		/// be stored or sent.
		/// </summary>
		private short _Placement;
		private short _LevLimit;
		private int _FameLimit;
		private int _BoardShopCoin;
		private int _BoardShopCrystal;
		private int _BoardShopHeart;
		private int _DisplayShopCoin;
		private int _DisplayShopCrystal;
		private int _InteriorPoint;
		private bool _DpPrefab;
		private int _DecoOrder;
		private int _BundleNumber;
		private bool _Collect;
		private int _CostInteriorPoint;

		public Furniture() {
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
			// Assigning null still raises the Name flag, but Write also tests for null, so a null
			// name is left out of the output.
			set
			{
				__isset.Name = true;
				this._Name = value;
			}
		}

		public FurnitureType Type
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

		public FurnitureFillterType Fillter
		{
			get
			{
				return _Fillter;
			}
			set
			{
				__isset.Fillter = true;
				this._Fillter = value;
			}
		}

		public Vector3f Area
		{
			get
			{
				return _Area;
			}
			set
			{
				__isset.Area = true;
				this._Area = value;
			}
		}

		public Vector2f PivotOffset
		{
			get
			{
				return _PivotOffset;
			}
			set
			{
				__isset.PivotOffset = true;
				this._PivotOffset = value;
			}
		}

		public short Placement
		{
			get
			{
				return _Placement;
			}
			set
			{
				__isset.Placement = true;
				this._Placement = value;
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

		public int BoardShopCoin
		{
			get
			{
				return _BoardShopCoin;
			}
			set
			{
				__isset.BoardShopCoin = true;
				this._BoardShopCoin = value;
			}
		}

		public int BoardShopCrystal
		{
			get
			{
				return _BoardShopCrystal;
			}
			set
			{
				__isset.BoardShopCrystal = true;
				this._BoardShopCrystal = value;
			}
		}

		public int BoardShopHeart
		{
			get
			{
				return _BoardShopHeart;
			}
			set
			{
				__isset.BoardShopHeart = true;
				this._BoardShopHeart = value;
			}
		}

		public int DisplayShopCoin
		{
			get
			{
				return _DisplayShopCoin;
			}
			set
			{
				__isset.DisplayShopCoin = true;
				this._DisplayShopCoin = value;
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

		public int InteriorPoint
		{
			get
			{
				return _InteriorPoint;
			}
			set
			{
				__isset.InteriorPoint = true;
				this._InteriorPoint = value;
			}
		}

		public bool DpPrefab
		{
			get
			{
				return _DpPrefab;
			}
			set
			{
				__isset.DpPrefab = true;
				this._DpPrefab = value;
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

		public int CostInteriorPoint
		{
			get
			{
				return _CostInteriorPoint;
			}
			set
			{
				__isset.CostInteriorPoint = true;
				this._CostInteriorPoint = value;
			}
		}


		/// <summary>
		/// One flag per property, raised by its setter and never lowered here; Write consults these
		/// instead of comparing values to defaults, so an explicit 0 or false is written while a
		/// never-assigned field is not.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool Name;
			public bool Type;
			public bool Fillter;
			public bool Area;
			public bool PivotOffset;
			public bool Placement;
			public bool LevLimit;
			public bool FameLimit;
			public bool BoardShopCoin;
			public bool BoardShopCrystal;
			public bool BoardShopHeart;
			public bool DisplayShopCoin;
			public bool DisplayShopCrystal;
			public bool InteriorPoint;
			public bool DpPrefab;
			public bool DecoOrder;
			public bool BundleNumber;
			public bool Collect;
			public bool CostInteriorPoint;
		}

		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// The increment sits before try and the decrement in finally, keeping the protocol's
			// depth counter balanced when a field read throws partway through.
			ip.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				ip.ReadStructBegin();
				while (true)
				{
					// The loop ends only on a Stop field; every other field, known or not, is
					// consumed before ReadFieldEnd so the next header is read at the right
					// position.
					field = ip.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					// Cases follow IDs 1 to 20 in the order Write emits them, but Read accepts
					// fields in any order, and a repeated ID simply overwrites the earlier value.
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
								// The integer is cast with no range check: an input of 7 becomes
								// (FurnitureType)7 whether or not FurnitureType names that value,
								// and Write sends it back unchanged.
								Type = (FurnitureType)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Fillter = (FurnitureFillterType)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								// A fresh Vector3f replaces any previous Area before its contents
								// are read, so a reused instance never mixes old and new
								// coordinates; the nested Read consumes the whole struct from the
								// same protocol.
								Area = new Vector3f();
								Area.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								PivotOffset = new Vector2f();
								PivotOffset.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 7:
							// Placement is accepted only as I16; the same value sent as I32 fails
							// this type test and is skipped, leaving Placement and its flag as
							// they were.
							if (field.Type == Thrift.Protocol.TType.I16) {
								Placement = ip.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 8:
							if (field.Type == Thrift.Protocol.TType.I16) {
								LevLimit = ip.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 9:
							if (field.Type == Thrift.Protocol.TType.I32) {
								FameLimit = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 10:
							if (field.Type == Thrift.Protocol.TType.I32) {
								BoardShopCoin = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 11:
							if (field.Type == Thrift.Protocol.TType.I32) {
								BoardShopCrystal = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 12:
							if (field.Type == Thrift.Protocol.TType.I32) {
								BoardShopHeart = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 13:
							if (field.Type == Thrift.Protocol.TType.I32) {
								DisplayShopCoin = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 14:
							if (field.Type == Thrift.Protocol.TType.I32) {
								DisplayShopCrystal = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 15:
							if (field.Type == Thrift.Protocol.TType.I32) {
								InteriorPoint = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 16:
							// DpPrefab and Collect accept only Bool fields; an integer 1 under ID
							// 16 is skipped, not converted to true.
							if (field.Type == Thrift.Protocol.TType.Bool) {
								DpPrefab = ip.ReadBool();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 17:
							if (field.Type == Thrift.Protocol.TType.I32) {
								DecoOrder = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 18:
							if (field.Type == Thrift.Protocol.TType.I32) {
								BundleNumber = ip.ReadI32();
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
						case 20:
							if (field.Type == Thrift.Protocol.TType.I32) {
								CostInteriorPoint = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						// Unrecognised IDs, such as a field 21, are skipped by their type so the
						// rest of the struct still reads; their values are dropped and do not
						// reappear when this instance is written again.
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
				// The struct name and field names go into the protocol calls, but Read matches
				// only on field ID and type, so renaming a field here leaves what Read accepts
				// unchanged while renumbering does not.
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Furniture");
				op.WriteStructBegin(struc);
				// One TField is reused for every field, so each block sets Name, Type and ID
				// before WriteFieldBegin; leaving one out would send the previous field's value
				// for it.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				// Both the null test and the flag must pass, so a flagged but null Name produces
				// no field 2 at all rather than an empty string.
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
					// The enum is written as its underlying integer, matching the cast in Read, so
					// values round-trip even when they are not defined members.
					op.WriteI32((int)Type);
					op.WriteFieldEnd();
				}
				if (__isset.Fillter) {
					field.Name = "Fillter";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteI32((int)Fillter);
					op.WriteFieldEnd();
				}
				// Area is written by its own Write, nested between field begin and end; a null
				// Area is omitted just like a null Name.
				if (Area != null && __isset.Area) {
					field.Name = "Area";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 5;
					op.WriteFieldBegin(field);
					Area.Write(op);
					op.WriteFieldEnd();
				}
				if (PivotOffset != null && __isset.PivotOffset) {
					field.Name = "PivotOffset";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 6;
					op.WriteFieldBegin(field);
					PivotOffset.Write(op);
					op.WriteFieldEnd();
				}
				if (__isset.Placement) {
					field.Name = "Placement";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 7;
					op.WriteFieldBegin(field);
					// WriteI16 matches the I16 type declared in the field header; Read skips this
					// field under any other type.
					op.WriteI16(Placement);
					op.WriteFieldEnd();
				}
				if (__isset.LevLimit) {
					field.Name = "LevLimit";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 8;
					op.WriteFieldBegin(field);
					op.WriteI16(LevLimit);
					op.WriteFieldEnd();
				}
				if (__isset.FameLimit) {
					field.Name = "FameLimit";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 9;
					op.WriteFieldBegin(field);
					op.WriteI32(FameLimit);
					op.WriteFieldEnd();
				}
				if (__isset.BoardShopCoin) {
					field.Name = "BoardShopCoin";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 10;
					op.WriteFieldBegin(field);
					op.WriteI32(BoardShopCoin);
					op.WriteFieldEnd();
				}
				if (__isset.BoardShopCrystal) {
					field.Name = "BoardShopCrystal";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 11;
					op.WriteFieldBegin(field);
					op.WriteI32(BoardShopCrystal);
					op.WriteFieldEnd();
				}
				if (__isset.BoardShopHeart) {
					field.Name = "BoardShopHeart";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 12;
					op.WriteFieldBegin(field);
					op.WriteI32(BoardShopHeart);
					op.WriteFieldEnd();
				}
				if (__isset.DisplayShopCoin) {
					field.Name = "DisplayShopCoin";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 13;
					op.WriteFieldBegin(field);
					op.WriteI32(DisplayShopCoin);
					op.WriteFieldEnd();
				}
				if (__isset.DisplayShopCrystal) {
					field.Name = "DisplayShopCrystal";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 14;
					op.WriteFieldBegin(field);
					op.WriteI32(DisplayShopCrystal);
					op.WriteFieldEnd();
				}
				if (__isset.InteriorPoint) {
					field.Name = "InteriorPoint";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 15;
					op.WriteFieldBegin(field);
					op.WriteI32(InteriorPoint);
					op.WriteFieldEnd();
				}
				if (__isset.DpPrefab) {
					field.Name = "DpPrefab";
					field.Type = Thrift.Protocol.TType.Bool;
					field.ID = 16;
					op.WriteFieldBegin(field);
					op.WriteBool(DpPrefab);
					op.WriteFieldEnd();
				}
				if (__isset.DecoOrder) {
					field.Name = "DecoOrder";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 17;
					op.WriteFieldBegin(field);
					op.WriteI32(DecoOrder);
					op.WriteFieldEnd();
				}
				if (__isset.BundleNumber) {
					field.Name = "BundleNumber";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 18;
					op.WriteFieldBegin(field);
					op.WriteI32(BundleNumber);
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
				if (__isset.CostInteriorPoint) {
					field.Name = "CostInteriorPoint";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 20;
					op.WriteFieldBegin(field);
					op.WriteI32(CostInteriorPoint);
					op.WriteFieldEnd();
				}
				// The Stop marker ends the field list and is the only thing that breaks the loop
				// in Read, so it follows every field even when none were flagged, giving an empty
				// struct.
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
