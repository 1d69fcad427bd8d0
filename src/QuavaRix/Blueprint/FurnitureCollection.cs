/*
 * Holds one record of fourteen 32-bit integers, an ID, twelve item slots and a crystal reward, and
 * converts it to and from a Thrift protocol stream. Every property setter raises a matching flag
 * in the private Isset struct. Write emits only flagged fields, so a field that was never assigned
 * is left out of the output rather than sent as zero. Read walks field headers until the Stop
 * marker and dispatches on field ids 1 through 14. It assigns through the setters, so every value
 * it reads is also flagged for a later Write. Fields with an unknown id or an unexpected wire type
 * are skipped, so a stream carrying other fields still parses.
 */
namespace QuavaRix.Blueprint
{
	public class FurnitureCollection : Thrift.Protocol.TBase
	{
		/// <summary>
		/// Backing values default to 0; a 0 here is only written if the matching Isset flag was
		/// raised by a setter or by Read.
		/// </summary>
		private int _ID;
		private int _Item1;
		private int _Item2;
		private int _Item3;
		private int _Item4;
		private int _Item5;
		private int _Item6;
		private int _Item7;
		private int _Item8;
		private int _Item9;
		private int _Item10;
		private int _Item11;
		private int _Item12;
		private int _RewardCrystal;

		public FurnitureCollection() {
		}

		/// <summary>
		/// Any assignment, even of 0 or of the current value, marks ID present, so Write will then
		/// emit it as field 1.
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

		/// <summary>
		/// Item1 through Item12 follow the same pattern and go on the wire as field ids 2 through
		/// 13, one above their number: Item1 is field 2 and Item12 is field 13.
		/// </summary>
		public int Item1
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

		public int Item2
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

		public int Item3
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

		public int Item4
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

		public int Item5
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

		public int Item6
		{
			get
			{
				return _Item6;
			}
			set
			{
				__isset.Item6 = true;
				this._Item6 = value;
			}
		}

		public int Item7
		{
			get
			{
				return _Item7;
			}
			set
			{
				__isset.Item7 = true;
				this._Item7 = value;
			}
		}

		public int Item8
		{
			get
			{
				return _Item8;
			}
			set
			{
				__isset.Item8 = true;
				this._Item8 = value;
			}
		}

		public int Item9
		{
			get
			{
				return _Item9;
			}
			set
			{
				__isset.Item9 = true;
				this._Item9 = value;
			}
		}

		public int Item10
		{
			get
			{
				return _Item10;
			}
			set
			{
				__isset.Item10 = true;
				this._Item10 = value;
			}
		}

		public int Item11
		{
			get
			{
				return _Item11;
			}
			set
			{
				__isset.Item11 = true;
				this._Item11 = value;
			}
		}

		public int Item12
		{
			get
			{
				return _Item12;
			}
			set
			{
				__isset.Item12 = true;
				this._Item12 = value;
			}
		}

		/// <summary>
		/// RewardCrystal is wire field 14, the last id Read recognises.
		/// </summary>
		public int RewardCrystal
		{
			get
			{
				return _RewardCrystal;
			}
			set
			{
				__isset.RewardCrystal = true;
				this._RewardCrystal = value;
			}
		}


		/// <summary>
		/// Presence flags for Write. As a struct field, all of them start false on construction,
		/// and nothing in this class clears a flag once it is set.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool Item1;
			public bool Item2;
			public bool Item3;
			public bool Item4;
			public bool Item5;
			public bool Item6;
			public bool Item7;
			public bool Item8;
			public bool Item9;
			public bool Item10;
			public bool Item11;
			public bool Item12;
			public bool RewardCrystal;
		}

		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// The nesting count is raised before parsing and lowered in the finally block, so it
			// is restored even when a read throws part way.
			ip.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				ip.ReadStructBegin();
				while (true)
				{
					field = ip.ReadFieldBegin();
					// Stop marks the end of this struct's fields; without this break the loop
					// would go on reading the bytes that follow the struct.
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					// The field id, not its position, picks the target, so fields may arrive in
					// any order. If an id repeats, the later value overwrites the earlier one.
					switch (field.ID)
					{
						case 1:
							// A known id with a wire type other than I32 is skipped rather than
							// read, so ID keeps its old value and its flag is not raised.
							if (field.Type == Thrift.Protocol.TType.I32) {
								ID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Item1 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Item2 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Item3 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Item4 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Item5 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 7:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Item6 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 8:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Item7 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 9:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Item8 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 10:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Item9 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 11:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Item10 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 12:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Item11 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 13:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Item12 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 14:
							if (field.Type == Thrift.Protocol.TType.I32) {
								RewardCrystal = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						// Unknown ids are consumed with Skip, which reads past a value of the
						// given type, so the next ReadFieldBegin lands on a field header.
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							break;
					}
					// Each field is closed before the next header is read, which keeps the
					// protocol's read state in step with the stream.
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
				// The struct name is passed to WriteStructBegin.
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("FurnitureCollection");
				op.WriteStructBegin(struc);
				// One TField is reused for every field; its name, type and id are reassigned
				// before each WriteFieldBegin, so all three must be set in each block.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				// Fields are written in ascending id order. For an object with only ID = 5 and
				// RewardCrystal = 100 set, only fields 1 and 14 are written, and Read on the other
				// side leaves Item1 to Item12 at 0 and unflagged.
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				if (__isset.Item1) {
					field.Name = "Item1";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32(Item1);
					op.WriteFieldEnd();
				}
				if (__isset.Item2) {
					field.Name = "Item2";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI32(Item2);
					op.WriteFieldEnd();
				}
				if (__isset.Item3) {
					field.Name = "Item3";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteI32(Item3);
					op.WriteFieldEnd();
				}
				if (__isset.Item4) {
					field.Name = "Item4";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 5;
					op.WriteFieldBegin(field);
					op.WriteI32(Item4);
					op.WriteFieldEnd();
				}
				if (__isset.Item5) {
					field.Name = "Item5";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 6;
					op.WriteFieldBegin(field);
					op.WriteI32(Item5);
					op.WriteFieldEnd();
				}
				if (__isset.Item6) {
					field.Name = "Item6";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 7;
					op.WriteFieldBegin(field);
					op.WriteI32(Item6);
					op.WriteFieldEnd();
				}
				if (__isset.Item7) {
					field.Name = "Item7";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 8;
					op.WriteFieldBegin(field);
					op.WriteI32(Item7);
					op.WriteFieldEnd();
				}
				if (__isset.Item8) {
					field.Name = "Item8";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 9;
					op.WriteFieldBegin(field);
					op.WriteI32(Item8);
					op.WriteFieldEnd();
				}
				if (__isset.Item9) {
					field.Name = "Item9";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 10;
					op.WriteFieldBegin(field);
					op.WriteI32(Item9);
					op.WriteFieldEnd();
				}
				if (__isset.Item10) {
					field.Name = "Item10";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 11;
					op.WriteFieldBegin(field);
					op.WriteI32(Item10);
					op.WriteFieldEnd();
				}
				if (__isset.Item11) {
					field.Name = "Item11";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 12;
					op.WriteFieldBegin(field);
					op.WriteI32(Item11);
					op.WriteFieldEnd();
				}
				if (__isset.Item12) {
					field.Name = "Item12";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 13;
					op.WriteFieldBegin(field);
					op.WriteI32(Item12);
					op.WriteFieldEnd();
				}
				if (__isset.RewardCrystal) {
					field.Name = "RewardCrystal";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 14;
					op.WriteFieldBegin(field);
					op.WriteI32(RewardCrystal);
					op.WriteFieldEnd();
				}
				// The stop marker is what ends Read's loop, so it must follow the last field even
				// when no field is set.
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				// Balances the increment above, whether or not a write failed.
				op.DecrementRecursionDepth();
			}
		}

	}

}
