/*
 * Tutorial carries one record of seven optional fields and converts it to and from the Thrift wire
 * format. Every property setter marks a flag in the private Isset struct, and Read fills fields
 * through those setters, so a field counts as present exactly when it was assigned or decoded.
 * Write emits only flagged fields, skipping reference fields that are null, in ascending ID order,
 * and ends with a stop marker. Both Read and Write raise the protocol's recursion depth around
 * their work and restore it in a finally block, so the nested RewardItem and Vector2f reads and
 * writes are counted on the same protocol.
 */
namespace QuavaRix.Blueprint
{
	public class Tutorial : Thrift.Protocol.TBase
	{
		private int _ID;
		private string _Name;
		private bool _Activation;
		private Vector2f _Position;
		private System.Collections.Generic.List<RewardItem> _Stuff;
		private short _LevLimit;
		private System.Collections.Generic.List<RewardItem> _Ticket;

		/// <summary>
		/// Leaves every Isset flag false, so writing a fresh instance produces only the stop
		/// marker.
		/// </summary>
		public Tutorial() {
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
			set
			{
				__isset.Name = true;
				this._Name = value;
			}
		}

		public bool Activation
		{
			get
			{
				return _Activation;
			}
			set
			{
				__isset.Activation = true;
				this._Activation = value;
			}
		}

		public Vector2f Position
		{
			get
			{
				return _Position;
			}
			set
			{
				__isset.Position = true;
				this._Position = value;
			}
		}

		public System.Collections.Generic.List<RewardItem> Stuff
		{
			get
			{
				return _Stuff;
			}
			set
			{
				__isset.Stuff = true;
				this._Stuff = value;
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

		public System.Collections.Generic.List<RewardItem> Ticket
		{
			get
			{
				return _Ticket;
			}
			set
			{
				__isset.Ticket = true;
				this._Ticket = value;
			}
		}


		/// <summary>
		/// One flag per field; a value-type field such as ID is written whenever its flag is set,
		/// even when it still holds zero or false.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool Name;
			public bool Activation;
			public bool Position;
			public bool Stuff;
			public bool LevLimit;
			public bool Ticket;
		}

		/// <summary>
		/// Decodes fields in whatever order they arrive until the stop marker; a field that repeats
		/// overwrites its earlier value, and fields absent from the input keep their previous
		/// values and flags.
		/// </summary>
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
						case 1:
							// A known ID with an unexpected wire type is skipped rather than read,
							// leaving that field unchanged.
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
							if (field.Type == Thrift.Protocol.TType.Bool) {
								Activation = ip.ReadBool();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								// Assigning the new Vector2f sets the Position flag before its
								// contents are read.
								Position = new Vector2f();
								Position.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									// A fresh list replaces any existing Stuff, and exactly the
									// count from the list header is read, so a header of 0 yields
									// an empty but flagged list.
									Stuff = new System.Collections.Generic.List<RewardItem>();
									Thrift.Protocol.TList _list1 = ip.ReadListBegin();
									for( int _i2 = 0; _i2 < _list1.Count; ++_i2)
									{
										RewardItem _elem3;
										_elem3 = new RewardItem();
										_elem3.Read(ip);
										Stuff.Add(_elem3);
									}
									ip.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							if (field.Type == Thrift.Protocol.TType.I16) {
								LevLimit = ip.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 7:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									Ticket = new System.Collections.Generic.List<RewardItem>();
									Thrift.Protocol.TList _list4 = ip.ReadListBegin();
									for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
									{
										RewardItem _elem6;
										_elem6 = new RewardItem();
										_elem6.Read(ip);
										Ticket.Add(_elem6);
									}
									ip.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						// Unknown field IDs are skipped, which lets newer senders add fields
						// without breaking this reader.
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Tutorial");
				op.WriteStructBegin(struc);
				// A single TField is reused for every field; each block overwrites its name, type
				// and ID before WriteFieldBegin.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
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
				if (__isset.Activation) {
					field.Name = "Activation";
					field.Type = Thrift.Protocol.TType.Bool;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteBool(Activation);
					op.WriteFieldEnd();
				}
				if (Position != null && __isset.Position) {
					field.Name = "Position";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 4;
					op.WriteFieldBegin(field);
					Position.Write(op);
					op.WriteFieldEnd();
				}
				// An empty list that is flagged is still written, as a header with count 0, unlike
				// the table classes in this namespace, which omit an empty map.
				if (Stuff != null && __isset.Stuff) {
					field.Name = "Stuff";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 5;
					op.WriteFieldBegin(field);
					{
						op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Stuff.Count));
						foreach (RewardItem _iter7 in Stuff)
						{
							_iter7.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (__isset.LevLimit) {
					field.Name = "LevLimit";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 6;
					op.WriteFieldBegin(field);
					op.WriteI16(LevLimit);
					op.WriteFieldEnd();
				}
				if (Ticket != null && __isset.Ticket) {
					field.Name = "Ticket";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 7;
					op.WriteFieldBegin(field);
					{
						op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Ticket.Count));
						foreach (RewardItem _iter8 in Ticket)
						{
							_iter8.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				// The stop marker is what ends the field loop in Read, so it must follow the last
				// field.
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
