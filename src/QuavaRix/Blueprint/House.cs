/*
 * Holds one record of seventeen values and moves it to and from a Thrift protocol stream. Each
 * property setter raises a matching flag in the private Isset struct. Read assigns through those
 * setters, so every decoded field marks itself as set. Write emits only flagged fields; reference
 * fields must also be non-null. Both sides match fields by the numeric IDs 1 to 17, so those IDs,
 * not the declaration order, are the wire contract. Read and Write each bracket their work with a
 * recursion-depth increment and a decrement in finally, which counts nested struct reads and
 * writes.
 */
namespace QuavaRix.Blueprint
{
	public class House : Thrift.Protocol.TBase
	{
		/// <summary>
		/// Backing fields start as zero or null, and a default value can't be told apart from an
		/// assigned one except through the matching Isset flag.
		/// </summary>
		private int _ID;
		private string _Name;
		private string _InteriorName;
		private GrSize _Area;
		private Vector2f _PivotOffset;
		private short _Grade;
		private short _LevLimit;
		private MaterialItem _Material1;
		private MaterialItem _Material2;
		private MaterialItem _Material3;
		private string _BGM;
		private int _LinoleumID;
		private int _WallPaperID;
		private int _LinoleumSlotCount;
		private int _WallPaperSlotCount;
		private int _BundleNumber;
		private int _GroupID;

		public House() {
		}

		public int ID
		{
			get
			{
				return _ID;
			}
			set
			{
				// The flag is raised for any assignment, including 0, so Write will then emit ID;
				// nothing in this class clears a flag once it is raised.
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
				// Assigning null still raises the flag, but Write also checks Name != null, so a
				// null Name is left off the wire.
				__isset.Name = true;
				this._Name = value;
			}
		}

		public string InteriorName
		{
			get
			{
				return _InteriorName;
			}
			set
			{
				__isset.InteriorName = true;
				this._InteriorName = value;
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

		public MaterialItem Material1
		{
			get
			{
				return _Material1;
			}
			set
			{
				__isset.Material1 = true;
				this._Material1 = value;
			}
		}

		public MaterialItem Material2
		{
			get
			{
				return _Material2;
			}
			set
			{
				__isset.Material2 = true;
				this._Material2 = value;
			}
		}

		public MaterialItem Material3
		{
			get
			{
				return _Material3;
			}
			set
			{
				__isset.Material3 = true;
				this._Material3 = value;
			}
		}

		public string BGM
		{
			get
			{
				return _BGM;
			}
			set
			{
				__isset.BGM = true;
				this._BGM = value;
			}
		}

		public int LinoleumID
		{
			get
			{
				return _LinoleumID;
			}
			set
			{
				__isset.LinoleumID = true;
				this._LinoleumID = value;
			}
		}

		public int WallPaperID
		{
			get
			{
				return _WallPaperID;
			}
			set
			{
				__isset.WallPaperID = true;
				this._WallPaperID = value;
			}
		}

		public int LinoleumSlotCount
		{
			get
			{
				return _LinoleumSlotCount;
			}
			set
			{
				__isset.LinoleumSlotCount = true;
				this._LinoleumSlotCount = value;
			}
		}

		public int WallPaperSlotCount
		{
			get
			{
				return _WallPaperSlotCount;
			}
			set
			{
				__isset.WallPaperSlotCount = true;
				this._WallPaperSlotCount = value;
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


		/// <summary>
		/// One flag per field, all false on construction. For value-type fields such as ID, Grade
		/// and the slot counts, the flag alone decides whether Write emits them, because zero can't
		/// signal absence.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool Name;
			public bool InteriorName;
			public bool Area;
			public bool PivotOffset;
			public bool Grade;
			public bool LevLimit;
			public bool Material1;
			public bool Material2;
			public bool Material3;
			public bool BGM;
			public bool LinoleumID;
			public bool WallPaperID;
			public bool LinoleumSlotCount;
			public bool WallPaperSlotCount;
			public bool BundleNumber;
			public bool GroupID;
		}

		/// <summary>
		/// Decodes fields until the Stop marker, dispatching on field ID. A field whose wire type
		/// doesn't match the expected type, or whose ID is unknown, is skipped whole so the stream
		/// stays aligned. Fields absent from the stream keep their previous values and flags,
		/// because nothing is reset first.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// Paired with the decrement in finally, so the depth returns to its prior value even
			// if a nested read throws partway.
			ip.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				ip.ReadStructBegin();
				while (true)
				{
					field = ip.ReadFieldBegin();
					// Stop ends the struct, and ReadFieldEnd is not called for it.
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							// For example, field 1 arriving as I32 with value 42 sets ID to 42 and
							// raises its flag; the same ID arriving as a String is skipped, and ID
							// keeps its old value.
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
							if (field.Type == Thrift.Protocol.TType.String) {
								InteriorName = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								// A fresh GrSize is created on every occurrence, replacing any
								// earlier Area object rather than merging into it; its own Read
								// consumes the nested struct through its Stop.
								Area = new GrSize();
								Area.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								PivotOffset = new Vector2f();
								PivotOffset.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							// Grade and LevLimit travel as 16-bit values; a field with these IDs
							// sent as I32 is skipped, not narrowed.
							if (field.Type == Thrift.Protocol.TType.I16) {
								Grade = ip.ReadI16();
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
							if (field.Type == Thrift.Protocol.TType.Struct) {
								Material1 = new MaterialItem();
								Material1.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 9:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								Material2 = new MaterialItem();
								Material2.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 10:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								Material3 = new MaterialItem();
								Material3.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 11:
							if (field.Type == Thrift.Protocol.TType.String) {
								BGM = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 12:
							if (field.Type == Thrift.Protocol.TType.I32) {
								LinoleumID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 13:
							if (field.Type == Thrift.Protocol.TType.I32) {
								WallPaperID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 14:
							if (field.Type == Thrift.Protocol.TType.I32) {
								LinoleumSlotCount = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 15:
							if (field.Type == Thrift.Protocol.TType.I32) {
								WallPaperSlotCount = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 16:
							if (field.Type == Thrift.Protocol.TType.I32) {
								BundleNumber = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 17:
							if (field.Type == Thrift.Protocol.TType.I32) {
								GroupID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						// Unknown IDs are skipped, so data carrying extra fields still loads, and
						// those fields are lost on a later Write.
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							break;
					}
					// Runs after every handled or skipped field to keep the protocol's field
					// framing balanced.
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
		/// Writes the set fields in ascending ID order and then a Stop marker; a House with nothing
		/// assigned writes just an empty struct.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				// Read never checks this name; the reading side matches fields by ID only.
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("House");
				op.WriteStructBegin(struc);
				// One TField is reused for every field, and its Name, Type and ID are all
				// overwritten before each WriteFieldBegin.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				// Value-type fields need only their flag, so an ID explicitly set to 0 is still
				// written.
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				// Reference fields need both the flag and a non-null value, so reading this output
				// back leaves an omitted Name unset.
				if (Name != null && __isset.Name) {
					field.Name = "Name";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteString(Name);
					op.WriteFieldEnd();
				}
				if (InteriorName != null && __isset.InteriorName) {
					field.Name = "InteriorName";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteString(InteriorName);
					op.WriteFieldEnd();
				}
				if (Area != null && __isset.Area) {
					field.Name = "Area";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 4;
					op.WriteFieldBegin(field);
					// Area writes its own nested struct, including its own Stop, between this
					// field's begin and end.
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
				if (__isset.Grade) {
					field.Name = "Grade";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 6;
					op.WriteFieldBegin(field);
					op.WriteI16(Grade);
					op.WriteFieldEnd();
				}
				if (__isset.LevLimit) {
					field.Name = "LevLimit";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 7;
					op.WriteFieldBegin(field);
					op.WriteI16(LevLimit);
					op.WriteFieldEnd();
				}
				if (Material1 != null && __isset.Material1) {
					field.Name = "Material1";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 8;
					op.WriteFieldBegin(field);
					Material1.Write(op);
					op.WriteFieldEnd();
				}
				if (Material2 != null && __isset.Material2) {
					field.Name = "Material2";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 9;
					op.WriteFieldBegin(field);
					Material2.Write(op);
					op.WriteFieldEnd();
				}
				if (Material3 != null && __isset.Material3) {
					field.Name = "Material3";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 10;
					op.WriteFieldBegin(field);
					Material3.Write(op);
					op.WriteFieldEnd();
				}
				if (BGM != null && __isset.BGM) {
					field.Name = "BGM";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 11;
					op.WriteFieldBegin(field);
					op.WriteString(BGM);
					op.WriteFieldEnd();
				}
				if (__isset.LinoleumID) {
					field.Name = "LinoleumID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 12;
					op.WriteFieldBegin(field);
					op.WriteI32(LinoleumID);
					op.WriteFieldEnd();
				}
				if (__isset.WallPaperID) {
					field.Name = "WallPaperID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 13;
					op.WriteFieldBegin(field);
					op.WriteI32(WallPaperID);
					op.WriteFieldEnd();
				}
				if (__isset.LinoleumSlotCount) {
					field.Name = "LinoleumSlotCount";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 14;
					op.WriteFieldBegin(field);
					op.WriteI32(LinoleumSlotCount);
					op.WriteFieldEnd();
				}
				if (__isset.WallPaperSlotCount) {
					field.Name = "WallPaperSlotCount";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 15;
					op.WriteFieldBegin(field);
					op.WriteI32(WallPaperSlotCount);
					op.WriteFieldEnd();
				}
				if (__isset.BundleNumber) {
					field.Name = "BundleNumber";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 16;
					op.WriteFieldBegin(field);
					op.WriteI32(BundleNumber);
					op.WriteFieldEnd();
				}
				if (__isset.GroupID) {
					field.Name = "GroupID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 17;
					op.WriteFieldBegin(field);
					op.WriteI32(GroupID);
					op.WriteFieldEnd();
				}
				// The Stop marker is what ends Read's loop on the other side.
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
