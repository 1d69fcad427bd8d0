/*
 * Holds an ID plus up to five separate MaterialItem slots and moves them through a Thrift
 * protocol. Items 1 to 5 are individual fields with IDs 2 to 6 rather than a list, so unused slots
 * can simply stay unset or null. Setters record each assignment in a flag set. Read creates a new
 * MaterialItem for each struct-typed slot it meets and lets that item parse itself. Write asks
 * each present item to serialise itself between field markers.
 */
namespace QuavaRix.Blueprint
{
	/// <summary>
	/// 船订单
	/// </summary>
	public class EarlyBoatOrder : Thrift.Protocol.TBase
	{
		private int _ID;
		private MaterialItem _Item1;
		private MaterialItem _Item2;
		private MaterialItem _Item3;
		private MaterialItem _Item4;
		private MaterialItem _Item5;

		public EarlyBoatOrder() {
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

		/// <summary>
		/// 食材1
		/// 
		/// <seealso cref="MaterialItem"/>
		/// </summary>
		public MaterialItem Item1
		{
			get
			{
				return _Item1;
			}
			set
			{
				__isset.Item1 = true;
				this._Item1 = value;
			}
		}

		/// <summary>
		/// 食材2
		/// 
		/// <seealso cref="MaterialItem"/>
		/// </summary>
		public MaterialItem Item2
		{
			get
			{
				return _Item2;
			}
			set
			{
				__isset.Item2 = true;
				this._Item2 = value;
			}
		}

		/// <summary>
		/// 食材3
		/// 
		/// <seealso cref="MaterialItem"/>
		/// </summary>
		public MaterialItem Item3
		{
			get
			{
				return _Item3;
			}
			set
			{
				__isset.Item3 = true;
				this._Item3 = value;
			}
		}

		/// <summary>
		/// 食材4
		/// 
		/// <seealso cref="MaterialItem"/>
		/// </summary>
		public MaterialItem Item4
		{
			get
			{
				return _Item4;
			}
			set
			{
				__isset.Item4 = true;
				this._Item4 = value;
			}
		}

		/// <summary>
		/// 食材5
		/// 
		/// <seealso cref="MaterialItem"/>
		/// </summary>
		public MaterialItem Item5
		{
			get
			{
				return _Item5;
			}
			set
			{
				__isset.Item5 = true;
				this._Item5 = value;
			}
		}


		/// <summary>
		/// No flag is ever cleared, so assigning a slot and later setting it to null keeps its flag
		/// true while Write leaves the slot out.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool Item1;
			public bool Item2;
			public bool Item3;
			public bool Item4;
			public bool Item5;
		}

		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// Depth stays raised while the nested MaterialItem reads run, and the finally block
			// lowers it again even if one of them throws.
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
							// Only a Struct wire type is accepted; a slot sent as any other type
							// is skipped and keeps its previous value.
							if (field.Type == Thrift.Protocol.TType.Struct) {
								// The fresh MaterialItem is assigned before its own read, so the
								// slot is already flagged and non-null if that nested read fails
								// part way.
								Item1 = new MaterialItem();
								Item1.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								Item2 = new MaterialItem();
								Item2.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								Item3 = new MaterialItem();
								Item3.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								Item4 = new MaterialItem();
								Item4.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								Item5 = new MaterialItem();
								Item5.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						// IDs outside 1 to 6 are skipped whole, including any nested data they
						// carry.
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("EarlyBoatOrder");
				op.WriteStructBegin(struc);
				// The single TField is refilled for each slot, so every block must set all three
				// of its properties before writing the header.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				// The null check guards the call to Item1.Write, because the setter flags the slot
				// even when it is handed null.
				if (Item1 != null && __isset.Item1) {
					field.Name = "Item1";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 2;
					op.WriteFieldBegin(field);
					Item1.Write(op);
					op.WriteFieldEnd();
				}
				if (Item2 != null && __isset.Item2) {
					field.Name = "Item2";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 3;
					op.WriteFieldBegin(field);
					Item2.Write(op);
					op.WriteFieldEnd();
				}
				if (Item3 != null && __isset.Item3) {
					field.Name = "Item3";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 4;
					op.WriteFieldBegin(field);
					Item3.Write(op);
					op.WriteFieldEnd();
				}
				if (Item4 != null && __isset.Item4) {
					field.Name = "Item4";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 5;
					op.WriteFieldBegin(field);
					Item4.Write(op);
					op.WriteFieldEnd();
				}
				if (Item5 != null && __isset.Item5) {
					field.Name = "Item5";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 6;
					op.WriteFieldBegin(field);
					Item5.Write(op);
					op.WriteFieldEnd();
				}
				// The stop marker follows the last present slot; with every slot missing, the
				// output is just the ID (if set) and the marker.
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
