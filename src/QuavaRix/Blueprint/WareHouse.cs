/*
 * Describes one warehouse record and reads and writes it through Thrift. It holds an ID, an enum
 * type, two 16-bit sizes, an exterior string, nested area and offset structs, three material
 * structs and a bundle count. Setters raise per-field flags in Isset, and Read assigns through
 * them. Write emits only flagged fields and also skips null references. Nested values are read and
 * written by calling their own Read and Write on the same protocol, inside this struct's
 * recursion-depth bracket.
 */
namespace QuavaRix.Blueprint
{
	public class WareHouse : Thrift.Protocol.TBase
	{
		private int _ID;
		private StuffType _Type;
		private short _Grade;
		private short _Capacity;
		private string _Exterior;
		private GrSize _Area;
		private Vector2f _PivotOffset;
		private MaterialItem _Material1;
		private MaterialItem _Material2;
		private MaterialItem _Material3;
		private int _BundleNumber;

		public WareHouse() {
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

		public StuffType Type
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

		public short Capacity
		{
			get
			{
				return _Capacity;
			}
			set
			{
				__isset.Capacity = true;
				this._Capacity = value;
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
		/// Flags start false and nothing here clears them, so once a field is assigned it is
		/// written on every later Write.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool Type;
			public bool Grade;
			public bool Capacity;
			public bool Exterior;
			public bool Area;
			public bool PivotOffset;
			public bool Material1;
			public bool Material2;
			public bool Material3;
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
					// Dispatches by field ID. A mismatched wire type or an unknown ID is skipped
					// whole, leaving that property and its flag as they were.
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
							if (field.Type == Thrift.Protocol.TType.I32) {
								// The enum travels as a plain I32 and is cast with no range check.
								// A number with no named StuffType member is kept as is and
								// written back unchanged.
								Type = (StuffType)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.I16) {
								// Grade and Capacity are 16-bit on the wire. A field 3 sent as I32
								// fails the I16 test and is skipped, so Grade stays 0 and unset.
								Grade = ip.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.I16) {
								Capacity = ip.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.String) {
								Exterior = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								// A new instance is assigned before reading, so a repeated field
								// replaces the earlier value rather than merging with it. The flag
								// is raised even if the nested read then throws.
								Area = new GrSize();
								Area.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 7:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								PivotOffset = new Vector2f();
								PivotOffset.Read(ip);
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
				// Runs even when a nested read throws, so the depth count is always restored.
				ip.DecrementRecursionDepth();
			}
		}

		public void Write(Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("WareHouse");
				op.WriteStructBegin(struc);
				// One TField is reused for all fields, and each block overwrites Name, Type and ID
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
				if (__isset.Type) {
					field.Name = "Type";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					// Written as its underlying int, matching the cast in Read.
					op.WriteI32((int)Type);
					op.WriteFieldEnd();
				}
				if (__isset.Grade) {
					field.Name = "Grade";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI16(Grade);
					op.WriteFieldEnd();
				}
				if (__isset.Capacity) {
					field.Name = "Capacity";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteI16(Capacity);
					op.WriteFieldEnd();
				}
				// Reference fields need both the flag and a non-null value, so setting Exterior or
				// a nested struct to null raises the flag but omits the field. With only ID = 5
				// and Capacity = 20 set, Write emits field 1 as I32 5, field 4 as I16 20, then
				// Stop.
				if (Exterior != null && __isset.Exterior) {
					field.Name = "Exterior";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 5;
					op.WriteFieldBegin(field);
					op.WriteString(Exterior);
					op.WriteFieldEnd();
				}
				if (Area != null && __isset.Area) {
					field.Name = "Area";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 6;
					op.WriteFieldBegin(field);
					Area.Write(op);
					op.WriteFieldEnd();
				}
				if (PivotOffset != null && __isset.PivotOffset) {
					field.Name = "PivotOffset";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 7;
					op.WriteFieldBegin(field);
					PivotOffset.Write(op);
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
				if (__isset.BundleNumber) {
					field.Name = "BundleNumber";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 11;
					op.WriteFieldBegin(field);
					op.WriteI32(BundleNumber);
					op.WriteFieldEnd();
				}
				// The Stop marker ends the field list, and Read's loop depends on it to stop.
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
