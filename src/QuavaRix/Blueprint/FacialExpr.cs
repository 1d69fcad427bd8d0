/*
 * Holds one facial expression record and converts it to and from the Thrift wire format. Each
 * property setter raises a private flag saying its field was assigned. Read fills fields through
 * those setters, so a decoded record remembers which fields were present. Write then emits only
 * flagged fields, in ascending ID order from 1 to 12, and skips null strings and lists. Read
 * accepts fields in any order. The two float lists travel as 32-bit integer bit patterns, so Read
 * and Write must keep the same conversion for values to round-trip.
 */
namespace QuavaRix.Blueprint
{
	public class FacialExpr : Thrift.Protocol.TBase
	{
		/// <summary>
		/// Backing fields hold only the values; whether Write sends each one depends on the
		/// matching flag in __isset, not on the value itself.
		/// </summary>
		private string _ExprID;
		private string _Name;
		private int _ReferenceID;
		private string _NextExprID;
		private bool _EyeLoop;
		private int _EyeIdleIndex;
		private System.Collections.Generic.List<int> _EyeIndexes;
		private System.Collections.Generic.List<float> _EyeDeltas;
		private bool _MouthLoop;
		private int _MouthIdleIndex;
		private System.Collections.Generic.List<int> _MouthIndexes;
		private System.Collections.Generic.List<float> _MouthDeltas;

		/// <summary>
		/// All flags start false, so writing a fresh instance produces a struct holding nothing but
		/// the stop marker.
		/// </summary>
		public FacialExpr() {
		}

		public string ExprID
		{
			get
			{
				return _ExprID;
			}
			set
			{
				// The flag is raised even when the value is null; Write still skips a null ExprID,
				// so assigning null drops the field from output.
				__isset.ExprID = true;
				this._ExprID = value;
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

		public int ReferenceID
		{
			get
			{
				return _ReferenceID;
			}
			set
			{
				__isset.ReferenceID = true;
				this._ReferenceID = value;
			}
		}

		public string NextExprID
		{
			get
			{
				return _NextExprID;
			}
			set
			{
				__isset.NextExprID = true;
				this._NextExprID = value;
			}
		}

		public bool EyeLoop
		{
			get
			{
				return _EyeLoop;
			}
			set
			{
				// For value fields the flag alone decides output: EyeLoop assigned false is still
				// written, while an EyeLoop never assigned is omitted although it reads as false.
				__isset.EyeLoop = true;
				this._EyeLoop = value;
			}
		}

		public int EyeIdleIndex
		{
			get
			{
				return _EyeIdleIndex;
			}
			set
			{
				__isset.EyeIdleIndex = true;
				this._EyeIdleIndex = value;
			}
		}

		public System.Collections.Generic.List<int> EyeIndexes
		{
			get
			{
				return _EyeIndexes;
			}
			set
			{
				__isset.EyeIndexes = true;
				this._EyeIndexes = value;
			}
		}

		public System.Collections.Generic.List<float> EyeDeltas
		{
			get
			{
				return _EyeDeltas;
			}
			set
			{
				__isset.EyeDeltas = true;
				this._EyeDeltas = value;
			}
		}

		public bool MouthLoop
		{
			get
			{
				return _MouthLoop;
			}
			set
			{
				__isset.MouthLoop = true;
				this._MouthLoop = value;
			}
		}

		public int MouthIdleIndex
		{
			get
			{
				return _MouthIdleIndex;
			}
			set
			{
				__isset.MouthIdleIndex = true;
				this._MouthIdleIndex = value;
			}
		}

		public System.Collections.Generic.List<int> MouthIndexes
		{
			get
			{
				return _MouthIndexes;
			}
			set
			{
				__isset.MouthIndexes = true;
				this._MouthIndexes = value;
			}
		}

		public System.Collections.Generic.List<float> MouthDeltas
		{
			get
			{
				return _MouthDeltas;
			}
			set
			{
				__isset.MouthDeltas = true;
				this._MouthDeltas = value;
			}
		}


		/// <summary>
		/// One flag per field, all false at construction; only the property setters raise them, and
		/// nothing in this class lowers them again.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool ExprID;
			public bool Name;
			public bool ReferenceID;
			public bool NextExprID;
			public bool EyeLoop;
			public bool EyeIdleIndex;
			public bool EyeIndexes;
			public bool EyeDeltas;
			public bool MouthLoop;
			public bool MouthIdleIndex;
			public bool MouthIndexes;
			public bool MouthDeltas;
		}

		/// <summary>
		/// Decodes fields until the Stop marker, dispatching on field ID. A field with an unknown
		/// ID, or with a wire type other than the expected one, is skipped so the stream stays
		/// aligned, and its property keeps its earlier value. Fields absent from the input are left
		/// untouched, so a reused instance can carry values over from a previous read.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// Depth is raised before decoding and lowered in the finally block, so the protocol's
			// nesting count is restored even when a read throws.
			ip.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				ip.ReadStructBegin();
				while (true)
				{
					field = ip.ReadFieldBegin();
					// The Stop marker ends the struct, and no ReadFieldEnd is issued for it.
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							// For example, if field 1 arrives typed as I32, it is skipped, and
							// ExprID and its flag stay as they were.
							if (field.Type == Thrift.Protocol.TType.String) {
								ExprID = ip.ReadString();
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
								ReferenceID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.String) {
								NextExprID = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.Bool) {
								EyeLoop = ip.ReadBool();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							if (field.Type == Thrift.Protocol.TType.I32) {
								EyeIdleIndex = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 7:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									// A new list replaces any earlier one, so if field 7 repeats,
									// only its last occurrence survives. A count of 0 yields an
									// empty, non-null list, which Write will emit again.
									EyeIndexes = new System.Collections.Generic.List<int>();
									Thrift.Protocol.TList _list1 = ip.ReadListBegin();
									for( int _i2 = 0; _i2 < _list1.Count; ++_i2)
									{
										int _elem3;
										_elem3 = ip.ReadI32();
										EyeIndexes.Add(_elem3);
									}
									ip.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 8:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									EyeDeltas = new System.Collections.Generic.List<float>();
									Thrift.Protocol.TList _list4 = ip.ReadListBegin();
									for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
									{
										float _elem6;
										// The I32's bits are reinterpreted, not converted
										// numerically: the integer 1065353216 (0x3F800000) becomes
										// 1.0f. Both BitConverter calls use the machine's byte
										// order, so the two steps cancel out.
										byte[] _tmp7 = System.BitConverter.GetBytes(ip.ReadI32());
										_elem6 = System.BitConverter.ToSingle(_tmp7, 0);
										EyeDeltas.Add(_elem6);
									}
									ip.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 9:
							if (field.Type == Thrift.Protocol.TType.Bool) {
								MouthLoop = ip.ReadBool();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 10:
							if (field.Type == Thrift.Protocol.TType.I32) {
								MouthIdleIndex = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 11:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									MouthIndexes = new System.Collections.Generic.List<int>();
									Thrift.Protocol.TList _list8 = ip.ReadListBegin();
									for( int _i9 = 0; _i9 < _list8.Count; ++_i9)
									{
										int _elem10;
										_elem10 = ip.ReadI32();
										MouthIndexes.Add(_elem10);
									}
									ip.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 12:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									MouthDeltas = new System.Collections.Generic.List<float>();
									Thrift.Protocol.TList _list11 = ip.ReadListBegin();
									for( int _i12 = 0; _i12 < _list11.Count; ++_i12)
									{
										float _elem13;
										byte[] _tmp14 = System.BitConverter.GetBytes(ip.ReadI32());
										_elem13 = System.BitConverter.ToSingle(_tmp14, 0);
										MouthDeltas.Add(_elem13);
									}
									ip.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						// Unknown field IDs are skipped by their declared wire type, so input
						// carrying extra fields still decodes.
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							break;
					}
					// Called for every field consumed, whether it was stored or skipped.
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
		/// Emits flagged fields in ID order and then the stop marker. A single TField is reused,
		/// with Name, Type and ID overwritten before each WriteFieldBegin.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("FacialExpr");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				// Reference fields need both a non-null value and the flag; value fields below
				// need only the flag.
				if (ExprID != null && __isset.ExprID) {
					field.Name = "ExprID";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteString(ExprID);
					op.WriteFieldEnd();
				}
				if (Name != null && __isset.Name) {
					field.Name = "Name";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteString(Name);
					op.WriteFieldEnd();
				}
				// ReferenceID is written whenever flagged, including when it is 0.
				if (__isset.ReferenceID) {
					field.Name = "ReferenceID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI32(ReferenceID);
					op.WriteFieldEnd();
				}
				if (NextExprID != null && __isset.NextExprID) {
					field.Name = "NextExprID";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteString(NextExprID);
					op.WriteFieldEnd();
				}
				if (__isset.EyeLoop) {
					field.Name = "EyeLoop";
					field.Type = Thrift.Protocol.TType.Bool;
					field.ID = 5;
					op.WriteFieldBegin(field);
					op.WriteBool(EyeLoop);
					op.WriteFieldEnd();
				}
				if (__isset.EyeIdleIndex) {
					field.Name = "EyeIdleIndex";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 6;
					op.WriteFieldBegin(field);
					op.WriteI32(EyeIdleIndex);
					op.WriteFieldEnd();
				}
				// An empty but non-null list is still written, as a header with count 0.
				if (EyeIndexes != null && __isset.EyeIndexes) {
					field.Name = "EyeIndexes";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 7;
					op.WriteFieldBegin(field);
					{
						op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.I32, EyeIndexes.Count));
						foreach (int _iter15 in EyeIndexes)
						{
							op.WriteI32(_iter15);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (EyeDeltas != null && __isset.EyeDeltas) {
					field.Name = "EyeDeltas";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 8;
					op.WriteFieldBegin(field);
					{
						// The header declares I32 elements for the float list, matching Read,
						// which reinterprets each I32 as a float; 1.0f goes out as 1065353216.
						op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.I32, EyeDeltas.Count));
						foreach (float _iter16 in EyeDeltas)
						{
							byte[] _tmp17 = System.BitConverter.GetBytes(_iter16);
							op.WriteI32(System.BitConverter.ToInt32(_tmp17, 0));
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (__isset.MouthLoop) {
					field.Name = "MouthLoop";
					field.Type = Thrift.Protocol.TType.Bool;
					field.ID = 9;
					op.WriteFieldBegin(field);
					op.WriteBool(MouthLoop);
					op.WriteFieldEnd();
				}
				if (__isset.MouthIdleIndex) {
					field.Name = "MouthIdleIndex";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 10;
					op.WriteFieldBegin(field);
					op.WriteI32(MouthIdleIndex);
					op.WriteFieldEnd();
				}
				if (MouthIndexes != null && __isset.MouthIndexes) {
					field.Name = "MouthIndexes";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 11;
					op.WriteFieldBegin(field);
					{
						op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.I32, MouthIndexes.Count));
						foreach (int _iter18 in MouthIndexes)
						{
							op.WriteI32(_iter18);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (MouthDeltas != null && __isset.MouthDeltas) {
					field.Name = "MouthDeltas";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 12;
					op.WriteFieldBegin(field);
					{
						op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.I32, MouthDeltas.Count));
						foreach (float _iter19 in MouthDeltas)
						{
							byte[] _tmp20 = System.BitConverter.GetBytes(_iter19);
							op.WriteI32(System.BitConverter.ToInt32(_tmp20, 0));
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				// The stop marker is what ends Read's loop on the receiving side, so it is written
				// even when no field was.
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
