/*
 * Holds one Factory record as a Thrift struct and converts it to and from a protocol stream. Each
 * property setter raises a matching flag in __isset. Read assigns through those setters, so every
 * field it decodes is flagged. Write emits only flagged fields (reference-typed ones must also be
 * non-null), in field-ID order 1 to 20, then a stop marker. FactoryTable.Read builds each Factory
 * with the parameterless constructor and then calls Read, so a record's contents are exactly the
 * fields present in the stream.
 */
namespace QuavaRix.Blueprint
{
	public class Factory : Thrift.Protocol.TBase
	{
		/// <summary>
		/// The backing fields are declared in wire order: ID is field 1, Name 2, Type 3, Area 4,
		/// PivotOffset 5, and so on up to BundleNumber at 20. Read and Write depend on those
		/// numbers, not on declaration order.
		/// </summary>
		private int _ID;
		private string _Name;
		private FactoryType _Type;
		private GrSize _Area;
		private Vector2f _PivotOffset;
		/// <summary>
		/// DefaultSlot, LevLimit1 and LevLimit2 are short and travel as I16. All other numeric
		/// fields travel as I32, so changing one of these types means changing both Read and Write.
		/// </summary>
		private short _DefaultSlot;
		private short _LevLimit1;
		private int _Price1;
		private short _LevLimit2;
		private int _Price2;
		private int _FieldPointLimit1;
		private int _FieldPointLimit2;
		private int _Slot1;
		private int _Slot2;
		private int _Slot3;
		private int _Slot4;
		private int _Slot5;
		private int _Slot6;
		private int _Slot7;
		private int _BundleNumber;

		/// <summary>
		/// A new instance has every __isset flag false, so writing it before any property is set
		/// produces only the struct header and the field stop.
		/// </summary>
		public Factory() {
		}

		public int ID
		{
			get
			{
				return _ID;
			}
			// Any assignment marks the field as set, even a default value. For example, ID = 0
			// still makes Write emit field 1 with value 0. Nothing shown clears a flag again.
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
			// Assigning null still raises the flag, but Write also requires Name to be non-null,
			// so a null Name is left out of the output.
			set
			{
				__isset.Name = true;
				this._Name = value;
			}
		}

		public FactoryType Type
		{
			get
			{
				return _Type;
			}
			// The enum is stored as given and only becomes an integer when Write casts it.
			set
			{
				__isset.Type = true;
				this._Type = value;
			}
		}

		public GrSize Area
		{
			get
			{
				return _Area;
			}
			// Area and PivotOffset are compared with null in Write, so for these two a raised flag
			// alone is not enough to serialize them.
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

		public short DefaultSlot
		{
			get
			{
				return _DefaultSlot;
			}
			set
			{
				__isset.DefaultSlot = true;
				this._DefaultSlot = value;
			}
		}

		public short LevLimit1
		{
			get
			{
				return _LevLimit1;
			}
			set
			{
				__isset.LevLimit1 = true;
				this._LevLimit1 = value;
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

		public short LevLimit2
		{
			get
			{
				return _LevLimit2;
			}
			set
			{
				__isset.LevLimit2 = true;
				this._LevLimit2 = value;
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

		public int FieldPointLimit1
		{
			get
			{
				return _FieldPointLimit1;
			}
			set
			{
				__isset.FieldPointLimit1 = true;
				this._FieldPointLimit1 = value;
			}
		}

		public int FieldPointLimit2
		{
			get
			{
				return _FieldPointLimit2;
			}
			set
			{
				__isset.FieldPointLimit2 = true;
				this._FieldPointLimit2 = value;
			}
		}

		public int Slot1
		{
			get
			{
				return _Slot1;
			}
			set
			{
				__isset.Slot1 = true;
				this._Slot1 = value;
			}
		}

		public int Slot2
		{
			get
			{
				return _Slot2;
			}
			set
			{
				__isset.Slot2 = true;
				this._Slot2 = value;
			}
		}

		public int Slot3
		{
			get
			{
				return _Slot3;
			}
			set
			{
				__isset.Slot3 = true;
				this._Slot3 = value;
			}
		}

		public int Slot4
		{
			get
			{
				return _Slot4;
			}
			set
			{
				__isset.Slot4 = true;
				this._Slot4 = value;
			}
		}

		public int Slot5
		{
			get
			{
				return _Slot5;
			}
			set
			{
				__isset.Slot5 = true;
				this._Slot5 = value;
			}
		}

		public int Slot6
		{
			get
			{
				return _Slot6;
			}
			set
			{
				__isset.Slot6 = true;
				this._Slot6 = value;
			}
		}

		public int Slot7
		{
			get
			{
				return _Slot7;
			}
			set
			{
				__isset.Slot7 = true;
				this._Slot7 = value;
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
		/// Holds one flag per property, and the flags are named the same as the properties. The
		/// flags decide which fields Write sends. That lets a record that never received a field be
		/// told apart from one that was given the type's default value.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool Name;
			public bool Type;
			public bool Area;
			public bool PivotOffset;
			public bool DefaultSlot;
			public bool LevLimit1;
			public bool Price1;
			public bool LevLimit2;
			public bool Price2;
			public bool FieldPointLimit1;
			public bool FieldPointLimit2;
			public bool Slot1;
			public bool Slot2;
			public bool Slot3;
			public bool Slot4;
			public bool Slot5;
			public bool Slot6;
			public bool Slot7;
			public bool BundleNumber;
		}

		/// <summary>
		/// Loops over incoming fields until the Stop marker, dispatching on field ID. A known ID
		/// whose wire type differs from the expected one is skipped, which leaves both the property
		/// and its flag untouched. For example, field 8 arriving as I16 leaves Price1 at 0 and
		/// unflagged, so Write would later omit it. If an ID appears twice, the later value
		/// overwrites the earlier one.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// The recursion-depth counter is raised on entry and lowered in finally. That keeps it
			// balanced even when decoding throws partway through a field.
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
								// The I32 is cast straight to FactoryType with no range check. A
								// C# enum cast keeps numbers that match no named member, so such
								// values survive a read and write round trip unchanged.
								Type = (FactoryType)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								// The new GrSize is assigned through the setter before its Read
								// runs, so the flag is already raised. If the nested Read throws,
								// Area keeps a partly filled object.
								Area = new GrSize();
								Area.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								// PivotOffset follows the same order as Area: assign, then let the
								// nested struct consume its own fields up to its stop marker.
								PivotOffset = new Vector2f();
								PivotOffset.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							if (field.Type == Thrift.Protocol.TType.I16) {
								DefaultSlot = ip.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 7:
							if (field.Type == Thrift.Protocol.TType.I16) {
								LevLimit1 = ip.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 8:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Price1 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 9:
							if (field.Type == Thrift.Protocol.TType.I16) {
								LevLimit2 = ip.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 10:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Price2 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 11:
							if (field.Type == Thrift.Protocol.TType.I32) {
								FieldPointLimit1 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 12:
							if (field.Type == Thrift.Protocol.TType.I32) {
								FieldPointLimit2 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 13:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Slot1 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 14:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Slot2 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 15:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Slot3 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 16:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Slot4 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 17:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Slot5 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 18:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Slot6 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 19:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Slot7 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 20:
							if (field.Type == Thrift.Protocol.TType.I32) {
								BundleNumber = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						// Unknown field IDs are skipped by wire type, so data with extra fields
						// still decodes. Their values are dropped, and a later Write does not
						// reproduce them.
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							break;
					}
					// ReadFieldEnd runs after every field, whether it was decoded or skipped,
					// keeping the protocol's field framing in step.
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
		/// Writes the struct header named "Factory", then each eligible field with its name, wire
		/// type and ID. One TField instance is reused for every field, and each block overwrites
		/// all three of its properties before WriteFieldBegin.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Factory");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				// Value-type fields are gated only by their flag, because they cannot be null.
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				// Reference-typed fields need both a non-null value and a raised flag. Null Name,
				// Area or PivotOffset values are silently left out rather than written as empty.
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
					// The enum goes out as its underlying int, mirroring the cast in Read.
					op.WriteI32((int)Type);
					op.WriteFieldEnd();
				}
				if (Area != null && __isset.Area) {
					field.Name = "Area";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 4;
					op.WriteFieldBegin(field);
					// Area writes its own nested struct, including its own stop marker, between
					// this field's begin and end calls.
					Area.Write(op);
					op.WriteFieldEnd();
				}
				if (PivotOffset != null && __isset.PivotOffset) {
					field.Name = "PivotOffset";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 5;
					op.WriteFieldBegin(field);
					PivotOffset.Write(op);
					op.WriteFieldEnd();
				}
				if (__isset.DefaultSlot) {
					field.Name = "DefaultSlot";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 6;
					op.WriteFieldBegin(field);
					op.WriteI16(DefaultSlot);
					op.WriteFieldEnd();
				}
				if (__isset.LevLimit1) {
					field.Name = "LevLimit1";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 7;
					op.WriteFieldBegin(field);
					op.WriteI16(LevLimit1);
					op.WriteFieldEnd();
				}
				if (__isset.Price1) {
					field.Name = "Price1";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 8;
					op.WriteFieldBegin(field);
					op.WriteI32(Price1);
					op.WriteFieldEnd();
				}
				if (__isset.LevLimit2) {
					field.Name = "LevLimit2";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 9;
					op.WriteFieldBegin(field);
					op.WriteI16(LevLimit2);
					op.WriteFieldEnd();
				}
				if (__isset.Price2) {
					field.Name = "Price2";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 10;
					op.WriteFieldBegin(field);
					op.WriteI32(Price2);
					op.WriteFieldEnd();
				}
				if (__isset.FieldPointLimit1) {
					field.Name = "FieldPointLimit1";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 11;
					op.WriteFieldBegin(field);
					op.WriteI32(FieldPointLimit1);
					op.WriteFieldEnd();
				}
				if (__isset.FieldPointLimit2) {
					field.Name = "FieldPointLimit2";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 12;
					op.WriteFieldBegin(field);
					op.WriteI32(FieldPointLimit2);
					op.WriteFieldEnd();
				}
				if (__isset.Slot1) {
					field.Name = "Slot1";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 13;
					op.WriteFieldBegin(field);
					op.WriteI32(Slot1);
					op.WriteFieldEnd();
				}
				if (__isset.Slot2) {
					field.Name = "Slot2";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 14;
					op.WriteFieldBegin(field);
					op.WriteI32(Slot2);
					op.WriteFieldEnd();
				}
				if (__isset.Slot3) {
					field.Name = "Slot3";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 15;
					op.WriteFieldBegin(field);
					op.WriteI32(Slot3);
					op.WriteFieldEnd();
				}
				if (__isset.Slot4) {
					field.Name = "Slot4";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 16;
					op.WriteFieldBegin(field);
					op.WriteI32(Slot4);
					op.WriteFieldEnd();
				}
				if (__isset.Slot5) {
					field.Name = "Slot5";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 17;
					op.WriteFieldBegin(field);
					op.WriteI32(Slot5);
					op.WriteFieldEnd();
				}
				if (__isset.Slot6) {
					field.Name = "Slot6";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 18;
					op.WriteFieldBegin(field);
					op.WriteI32(Slot6);
					op.WriteFieldEnd();
				}
				if (__isset.Slot7) {
					field.Name = "Slot7";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 19;
					op.WriteFieldBegin(field);
					op.WriteI32(Slot7);
					op.WriteFieldEnd();
				}
				if (__isset.BundleNumber) {
					field.Name = "BundleNumber";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 20;
					op.WriteFieldBegin(field);
					op.WriteI32(BundleNumber);
					op.WriteFieldEnd();
				}
				// The field stop is written unconditionally. The reading side's loop ends only
				// when it meets this marker, so omitting it would make Read run into whatever
				// follows in the stream.
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				// Mirrors Read: the depth counter is lowered in finally so a failed write leaves
				// it balanced.
				op.DecrementRecursionDepth();
			}
		}

	}

}
