/*
 * Holds one Laboratory record and converts it to and from the Thrift struct encoding. Each
 * property setter marks its field as set in the private Isset flags. Read assigns through those
 * setters, so after decoding, the flags mark exactly the fields that arrived with the expected
 * wire type. Write emits only flagged fields, adding a non-null check for strings and nested
 * structs, in ascending field ID order, and ends with a stop marker. LaboratoryTable reads and
 * writes these records as map values keyed by int.
 */
namespace QuavaRix.Blueprint
{
	public class Laboratory : Thrift.Protocol.TBase
	{
		/// <summary>
		/// Backing fields start at type defaults (0 or null). A default left in place is not
		/// written, because Write tests the matching Isset flag rather than the value.
		/// </summary>
		private int _ID;
		private int _GroupID;
		private string _Exterior;
		private string _Interior;
		private GrSize _Area;
		private Vector2f _PivotOffset;
		private short _LevLimit;
		private int _Price;
		private int _FieldPointLimit;
		private int _BundleNumber;
		private short _Grade;

		public Laboratory() {
		}

		/// <summary>
		/// Assigning any value, including 0, marks the field as set, and no setter ever clears the
		/// flag.
		/// </summary>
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

		public int GroupID
		{
			get
			{
				return _GroupID;
			}
			set
			{
				__isset.GroupID = true;
				this._GroupID = value;
			}
		}

		public string Exterior
		{
			get
			{
				return _Exterior;
			}
			set
			{
				__isset.Exterior = true;
				this._Exterior = value;
			}
		}

		public string Interior
		{
			get
			{
				return _Interior;
			}
			set
			{
				__isset.Interior = true;
				this._Interior = value;
			}
		}

		public GrSize Area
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

		public int Price
		{
			get
			{
				return _Price;
			}
			set
			{
				__isset.Price = true;
				this._Price = value;
			}
		}

		public int FieldPointLimit
		{
			get
			{
				return _FieldPointLimit;
			}
			set
			{
				__isset.FieldPointLimit = true;
				this._FieldPointLimit = value;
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


		/// <summary>
		/// One flag per field, all false until the matching setter runs, so a freshly constructed
		/// instance writes as a struct holding only the stop marker.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool GroupID;
			public bool Exterior;
			public bool Interior;
			public bool Area;
			public bool PivotOffset;
			public bool LevLimit;
			public bool Price;
			public bool FieldPointLimit;
			public bool BundleNumber;
			public bool Grade;
		}

		/// <summary>
		/// Reads fields until the stop marker and dispatches on field ID. Wire order does not
		/// matter, and a repeated ID overwrites the earlier value through the setter.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// Paired with the decrement in the finally block, so the protocol's nesting counter
			// stays balanced even if a read throws, including during the nested GrSize and
			// Vector2f reads.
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
							// A known ID with a different wire type is skipped whole, leaving the
							// property and its flag untouched. For example, ID 1 sent as a string
							// leaves ID at 0 with its flag false.
							if (field.Type == Thrift.Protocol.TType.I32) {
								ID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.I32) {
								GroupID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.String) {
								Exterior = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.String) {
								Interior = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								// A fresh instance is assigned, and therefore flagged, before its
								// own Read runs. If that nested read fails, a partly filled object
								// stays in place marked as set.
								Area = new GrSize();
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
							if (field.Type == Thrift.Protocol.TType.I16) {
								LevLimit = ip.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 8:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Price = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 9:
							if (field.Type == Thrift.Protocol.TType.I32) {
								FieldPointLimit = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 10:
							if (field.Type == Thrift.Protocol.TType.I32) {
								BundleNumber = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 11:
							if (field.Type == Thrift.Protocol.TType.I16) {
								Grade = ip.ReadI16();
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
		/// Writes the header, each flagged field with its ID and wire type, then the stop marker.
		/// Each wire type here must match the type check in Read, or that field is skipped when
		/// read back.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Laboratory");
				op.WriteStructBegin(struc);
				// One TField is reused for every field. Name, Type and ID are all reassigned
				// before each WriteFieldBegin.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				if (__isset.GroupID) {
					field.Name = "GroupID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32(GroupID);
					op.WriteFieldEnd();
				}
				// Assigning null through the setter still sets the flag, so this null test is what
				// keeps such a field out of the output. The same holds for Interior, Area and
				// PivotOffset.
				if (Exterior != null && __isset.Exterior) {
					field.Name = "Exterior";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteString(Exterior);
					op.WriteFieldEnd();
				}
				if (Interior != null && __isset.Interior) {
					field.Name = "Interior";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteString(Interior);
					op.WriteFieldEnd();
				}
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
				// LevLimit and Grade go out as I16, matching the I16 check in Read.
				if (__isset.LevLimit) {
					field.Name = "LevLimit";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 7;
					op.WriteFieldBegin(field);
					op.WriteI16(LevLimit);
					op.WriteFieldEnd();
				}
				if (__isset.Price) {
					field.Name = "Price";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 8;
					op.WriteFieldBegin(field);
					op.WriteI32(Price);
					op.WriteFieldEnd();
				}
				if (__isset.FieldPointLimit) {
					field.Name = "FieldPointLimit";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 9;
					op.WriteFieldBegin(field);
					op.WriteI32(FieldPointLimit);
					op.WriteFieldEnd();
				}
				if (__isset.BundleNumber) {
					field.Name = "BundleNumber";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 10;
					op.WriteFieldBegin(field);
					op.WriteI32(BundleNumber);
					op.WriteFieldEnd();
				}
				if (__isset.Grade) {
					field.Name = "Grade";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 11;
					op.WriteFieldBegin(field);
					op.WriteI16(Grade);
					op.WriteFieldEnd();
				}
				// Written even when no field is set, since Read loops until it sees this marker.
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
