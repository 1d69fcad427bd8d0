/*
 * Describes one record with thirteen settings: integers and 16-bit values, a string, two nested
 * structs of types GrSize and Vector2f, and a RanchType enum. Each setting sits behind a setter
 * that raises its flag in __isset. Read walks the Thrift field list in any order, routes IDs 1 to
 * 13 through those setters and skips anything else. Write emits the present fields in ascending ID
 * order, then a Stop marker. Nested structs reuse the same protocol inside this struct's
 * recursion-depth bracket, so their depth counts toward the same limit.
 */
namespace QuavaRix.Blueprint
{
	public class Ranch : Thrift.Protocol.TBase
	{
		private int _ID;
		private int _MaxLivestockQty;
		private string _Exterior;
		private GrSize _Area;
		private Vector2f _PivotOffset;
		/// <summary>
		/// LevLimit1 to LevLimit3 are 16-bit and go over the wire as I16, while the matching Price
		/// fields are I32; changing a C# type here also means changing its TType in both Read and
		/// Write.
		/// </summary>
		private short _LevLimit1;
		private int _Price1;
		private short _LevLimit2;
		private int _Price2;
		private short _LevLimit3;
		private int _Price3;
		private int _BundleNumber;
		private RanchType _Type;

		public Ranch() {
		}

		public int ID
		{
			get
			{
				return _ID;
			}
			set
			{
				// The flag is raised on any assignment, so ID = 0 counts as present and is
				// written, whereas an instance whose ID was never set writes no field 1.
				__isset.ID = true;
				this._ID = value;
			}
		}

		public int MaxLivestockQty
		{
			get
			{
				return _MaxLivestockQty;
			}
			set
			{
				__isset.MaxLivestockQty = true;
				this._MaxLivestockQty = value;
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

		public short LevLimit3
		{
			get
			{
				return _LevLimit3;
			}
			set
			{
				__isset.LevLimit3 = true;
				this._LevLimit3 = value;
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


		/// <summary>
		/// One flag per property; because the struct is a value-type field, every flag starts false
		/// on construction.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool MaxLivestockQty;
			public bool Exterior;
			public bool Area;
			public bool PivotOffset;
			public bool LevLimit1;
			public bool Price1;
			public bool LevLimit2;
			public bool Price2;
			public bool LevLimit3;
			public bool Price3;
			public bool BundleNumber;
			public bool Type;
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
						// Each case checks the wire type before reading; on a mismatch, such as
						// field 1 sent as I64, the field is skipped and the property keeps its
						// prior value.
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32) {
								ID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.I32) {
								MaxLivestockQty = ip.ReadI32();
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
							// A new GrSize is assigned before its Read runs, so Area is replaced
							// rather than merged when field 4 appears again in the stream.
							if (field.Type == Thrift.Protocol.TType.Struct) {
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
							// Field 6 must be I16; a value sent as I32 is skipped rather than
							// narrowed.
							if (field.Type == Thrift.Protocol.TType.I16) {
								LevLimit1 = ip.ReadI16();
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
							if (field.Type == Thrift.Protocol.TType.I16) {
								LevLimit2 = ip.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 9:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Price2 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 10:
							if (field.Type == Thrift.Protocol.TType.I16) {
								LevLimit3 = ip.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 11:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Price3 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 12:
							if (field.Type == Thrift.Protocol.TType.I32) {
								BundleNumber = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 13:
							// The int is cast to RanchType without being checked against the
							// enum's members, so unknown numbers pass through Read and Write
							// unchanged.
							if (field.Type == Thrift.Protocol.TType.I32) {
								Type = (RanchType)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						// Unknown IDs, such as 14, are skipped whole according to their type,
						// including any nested struct or container, which keeps the reader aligned
						// on the next field header.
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Ranch");
				op.WriteStructBegin(struc);
				// The same TField is reused for all thirteen blocks, and each block rewrites its
				// name, type and ID before WriteFieldBegin.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				if (__isset.MaxLivestockQty) {
					field.Name = "MaxLivestockQty";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32(MaxLivestockQty);
					op.WriteFieldEnd();
				}
				// Reference fields (Exterior, Area, PivotOffset) need a non-null value as well as
				// their flag; value fields need only the flag.
				if (Exterior != null && __isset.Exterior) {
					field.Name = "Exterior";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteString(Exterior);
					op.WriteFieldEnd();
				}
				if (Area != null && __isset.Area) {
					field.Name = "Area";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 4;
					op.WriteFieldBegin(field);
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
				if (__isset.LevLimit1) {
					field.Name = "LevLimit1";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 6;
					op.WriteFieldBegin(field);
					op.WriteI16(LevLimit1);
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
				if (__isset.LevLimit2) {
					field.Name = "LevLimit2";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 8;
					op.WriteFieldBegin(field);
					op.WriteI16(LevLimit2);
					op.WriteFieldEnd();
				}
				if (__isset.Price2) {
					field.Name = "Price2";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 9;
					op.WriteFieldBegin(field);
					op.WriteI32(Price2);
					op.WriteFieldEnd();
				}
				if (__isset.LevLimit3) {
					field.Name = "LevLimit3";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 10;
					op.WriteFieldBegin(field);
					op.WriteI16(LevLimit3);
					op.WriteFieldEnd();
				}
				if (__isset.Price3) {
					field.Name = "Price3";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 11;
					op.WriteFieldBegin(field);
					op.WriteI32(Price3);
					op.WriteFieldEnd();
				}
				if (__isset.BundleNumber) {
					field.Name = "BundleNumber";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 12;
					op.WriteFieldBegin(field);
					op.WriteI32(BundleNumber);
					op.WriteFieldEnd();
				}
				if (__isset.Type) {
					field.Name = "Type";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 13;
					op.WriteFieldBegin(field);
					// The enum is written as its underlying int, matching the cast from I32 in
					// Read.
					op.WriteI32((int)Type);
					op.WriteFieldEnd();
				}
				// The Stop marker is written unconditionally, even when no field was present, and
				// Read's loop relies on it to finish.
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				// Runs after both success and failure, so a throw from a nested Write still
				// restores the protocol's depth.
				op.DecrementRecursionDepth();
			}
		}

	}

}
