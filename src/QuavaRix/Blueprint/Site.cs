/*
 * Holds one record of nine values and moves it to and from a Thrift protocol stream. Every
 * property setter raises a matching flag in __isset. Write emits only flagged fields, and Read
 * assigns through the same setters, so a record that is read and then written again carries
 * exactly the fields that arrived. Area, PivotOffset and the three MaterialItem values are nested
 * structs that read and write themselves on the same protocol, inside the depth count opened here.
 */
namespace QuavaRix.Blueprint
{
	public class Site : Thrift.Protocol.TBase
	{
		/// <summary>
		/// Backing fields start at their type defaults (0 or null), and a default value alone is
		/// never serialized, because only the setters raise the presence flags.
		/// </summary>
		private int _ID;
		private string _Name;
		private GrSize _Area;
		private Vector2f _PivotOffset;
		private short _LevLimit;
		private int _FieldPointLimit;
		private MaterialItem _Material1;
		private MaterialItem _Material2;
		private MaterialItem _Material3;

		public Site() {
		}

		public int ID
		{
			get
			{
				return _ID;
			}
			set
			{
				// Assigning any value, 0 included, marks the field present: after ID = 0, Write
				// emits field 1 with value 0, while a never-assigned ID emits nothing.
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


		/// <summary>
		/// Presence flags, one per property; setters and Read raise them, and nothing here ever
		/// clears them.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool Name;
			public bool Area;
			public bool PivotOffset;
			public bool LevLimit;
			public bool FieldPointLimit;
			public bool Material1;
			public bool Material2;
			public bool Material3;
		}

		/// <summary>
		/// Read does not reset anything first, so fields absent from the stream keep whatever value
		/// and flag this instance already had.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// Counting depth lets the protocol bound how deeply nested structs recurse, and the
			// finally block lowers it again even when a read throws.
			ip.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				ip.ReadStructBegin();
				// Fields may arrive in any order and any subset, and the loop ends only at the
				// Stop marker that Write appends.
				while (true)
				{
					field = ip.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							// When an ID is known but its wire type differs, the field is skipped
							// and the property and its flag stay as they were.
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
							if (field.Type == Thrift.Protocol.TType.Struct) {
								// A fresh GrSize is created before reading, so an object held from
								// an earlier Read is replaced rather than changed.
								Area = new GrSize();
								Area.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								PivotOffset = new Vector2f();
								PivotOffset.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.I16) {
								LevLimit = ip.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							if (field.Type == Thrift.Protocol.TType.I32) {
								FieldPointLimit = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 7:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								Material1 = new MaterialItem();
								Material1.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 8:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								Material2 = new MaterialItem();
								Material2.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 9:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								Material3 = new MaterialItem();
								Material3.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						default: 
							// Unknown field IDs are consumed and dropped, so a stream with extra
							// fields still reads.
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Site");
				op.WriteStructBegin(struc);
				// One TField is reused for every field, and each block sets its name, type and ID
				// before WriteFieldBegin.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				// Reference fields need both the flag and a non-null value, so setting Name = null
				// raises the flag, yet field 2 is still left out.
				if (Name != null && __isset.Name) {
					field.Name = "Name";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteString(Name);
					op.WriteFieldEnd();
				}
				if (Area != null && __isset.Area) {
					field.Name = "Area";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 3;
					op.WriteFieldBegin(field);
					Area.Write(op);
					op.WriteFieldEnd();
				}
				if (PivotOffset != null && __isset.PivotOffset) {
					field.Name = "PivotOffset";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 4;
					op.WriteFieldBegin(field);
					PivotOffset.Write(op);
					op.WriteFieldEnd();
				}
				// LevLimit travels as I16, matching the short read back at field 5.
				if (__isset.LevLimit) {
					field.Name = "LevLimit";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 5;
					op.WriteFieldBegin(field);
					op.WriteI16(LevLimit);
					op.WriteFieldEnd();
				}
				if (__isset.FieldPointLimit) {
					field.Name = "FieldPointLimit";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 6;
					op.WriteFieldBegin(field);
					op.WriteI32(FieldPointLimit);
					op.WriteFieldEnd();
				}
				if (Material1 != null && __isset.Material1) {
					field.Name = "Material1";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 7;
					op.WriteFieldBegin(field);
					Material1.Write(op);
					op.WriteFieldEnd();
				}
				if (Material2 != null && __isset.Material2) {
					field.Name = "Material2";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 8;
					op.WriteFieldBegin(field);
					Material2.Write(op);
					op.WriteFieldEnd();
				}
				if (Material3 != null && __isset.Material3) {
					field.Name = "Material3";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 9;
					op.WriteFieldBegin(field);
					Material3.Write(op);
					op.WriteFieldEnd();
				}
				// This Stop marker is what ends the field loop in Read.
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
