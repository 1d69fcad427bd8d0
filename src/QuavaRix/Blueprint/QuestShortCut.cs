/*
 * Holds one quest shortcut record and converts it to and from the Thrift wire format. The record
 * has three groups (A1, A2, A3) of three slots, each a QuestShortCutType value paired with a
 * string parameter, plus three standalone strings. Every property setter raises a matching flag in
 * the private Isset struct. Write emits only fields whose flag is raised, and string fields only
 * when they are also non-null. Read assigns through those same setters, so whatever it decodes is
 * flagged and will be written again. Field IDs run 1 to 21 in declaration order, and enums travel
 * as I32.
 */
namespace QuavaRix.Blueprint
{
	/// <summary>
	/// Implements the TBase contract of Read and Write. Callers pass a protocol already attached to
	/// a transport; this class never opens or closes it.
	/// </summary>
	public class QuestShortCut : Thrift.Protocol.TBase
	{
		/// <summary>
		/// Backing fields. Until set, the enum fields keep their default value (numeric 0) and the
		/// strings stay null. Neither default is written out unless its setter ran.
		/// </summary>
		private QuestShortCutType _A1ShortCut1;
		private string _A1ShortCutParam1;
		private QuestShortCutType _A1ShortCut2;
		private string _A1ShortCutParam2;
		private QuestShortCutType _A1ShortCut3;
		private string _A1ShortCutParam3;
		private QuestShortCutType _A2ShortCut1;
		private string _A2ShortCutParam1;
		private QuestShortCutType _A2ShortCut2;
		private string _A2ShortCutParam2;
		private QuestShortCutType _A2ShortCut3;
		private string _A2ShortCutParam3;
		private QuestShortCutType _A3ShortCut1;
		private string _A3ShortCutParam1;
		private QuestShortCutType _A3ShortCut2;
		private string _A3ShortCutParam2;
		private QuestShortCutType _A3ShortCut3;
		private string _A3ShortCutParam3;
		private string _AlertMessage;
		private string _MovieName;
		private string _NpcSetting;

		/// <summary>
		/// Leaves every flag false. Writing a fresh instance therefore produces a struct that holds
		/// only the stop marker.
		/// </summary>
		public QuestShortCut() {
		}

		public QuestShortCutType A1ShortCut1
		{
			get
			{
				return _A1ShortCut1;
			}
			// The flag is raised even when the assigned value equals the default. Assigning
			// (QuestShortCutType)0 still makes Write emit field 1 with the integer 0.
			set
			{
				__isset.A1ShortCut1 = true;
				this._A1ShortCut1 = value;
			}
		}

		public string A1ShortCutParam1
		{
			get
			{
				return _A1ShortCutParam1;
			}
			// Assigning null still raises the flag, but Write also checks for null, so a null
			// parameter is never emitted.
			set
			{
				__isset.A1ShortCutParam1 = true;
				this._A1ShortCutParam1 = value;
			}
		}

		public QuestShortCutType A1ShortCut2
		{
			get
			{
				return _A1ShortCut2;
			}
			set
			{
				__isset.A1ShortCut2 = true;
				this._A1ShortCut2 = value;
			}
		}

		public string A1ShortCutParam2
		{
			get
			{
				return _A1ShortCutParam2;
			}
			set
			{
				__isset.A1ShortCutParam2 = true;
				this._A1ShortCutParam2 = value;
			}
		}

		public QuestShortCutType A1ShortCut3
		{
			get
			{
				return _A1ShortCut3;
			}
			set
			{
				__isset.A1ShortCut3 = true;
				this._A1ShortCut3 = value;
			}
		}

		public string A1ShortCutParam3
		{
			get
			{
				return _A1ShortCutParam3;
			}
			set
			{
				__isset.A1ShortCutParam3 = true;
				this._A1ShortCutParam3 = value;
			}
		}

		/// <summary>
		/// The A2 group maps to wire IDs 7 to 12, alternating enum and string exactly as the A1
		/// group does with IDs 1 to 6.
		/// </summary>
		public QuestShortCutType A2ShortCut1
		{
			get
			{
				return _A2ShortCut1;
			}
			set
			{
				__isset.A2ShortCut1 = true;
				this._A2ShortCut1 = value;
			}
		}

		public string A2ShortCutParam1
		{
			get
			{
				return _A2ShortCutParam1;
			}
			set
			{
				__isset.A2ShortCutParam1 = true;
				this._A2ShortCutParam1 = value;
			}
		}

		public QuestShortCutType A2ShortCut2
		{
			get
			{
				return _A2ShortCut2;
			}
			set
			{
				__isset.A2ShortCut2 = true;
				this._A2ShortCut2 = value;
			}
		}

		public string A2ShortCutParam2
		{
			get
			{
				return _A2ShortCutParam2;
			}
			set
			{
				__isset.A2ShortCutParam2 = true;
				this._A2ShortCutParam2 = value;
			}
		}

		public QuestShortCutType A2ShortCut3
		{
			get
			{
				return _A2ShortCut3;
			}
			set
			{
				__isset.A2ShortCut3 = true;
				this._A2ShortCut3 = value;
			}
		}

		public string A2ShortCutParam3
		{
			get
			{
				return _A2ShortCutParam3;
			}
			set
			{
				__isset.A2ShortCutParam3 = true;
				this._A2ShortCutParam3 = value;
			}
		}

		/// <summary>
		/// The A3 group maps to wire IDs 13 to 18 with the same enum and string alternation.
		/// </summary>
		public QuestShortCutType A3ShortCut1
		{
			get
			{
				return _A3ShortCut1;
			}
			set
			{
				__isset.A3ShortCut1 = true;
				this._A3ShortCut1 = value;
			}
		}

		public string A3ShortCutParam1
		{
			get
			{
				return _A3ShortCutParam1;
			}
			set
			{
				__isset.A3ShortCutParam1 = true;
				this._A3ShortCutParam1 = value;
			}
		}

		public QuestShortCutType A3ShortCut2
		{
			get
			{
				return _A3ShortCut2;
			}
			set
			{
				__isset.A3ShortCut2 = true;
				this._A3ShortCut2 = value;
			}
		}

		public string A3ShortCutParam2
		{
			get
			{
				return _A3ShortCutParam2;
			}
			set
			{
				__isset.A3ShortCutParam2 = true;
				this._A3ShortCutParam2 = value;
			}
		}

		public QuestShortCutType A3ShortCut3
		{
			get
			{
				return _A3ShortCut3;
			}
			set
			{
				__isset.A3ShortCut3 = true;
				this._A3ShortCut3 = value;
			}
		}

		public string A3ShortCutParam3
		{
			get
			{
				return _A3ShortCutParam3;
			}
			set
			{
				__isset.A3ShortCutParam3 = true;
				this._A3ShortCutParam3 = value;
			}
		}

		/// <summary>
		/// Wire ID 19. Like the other strings, it is written only when set and non-null.
		/// </summary>
		public string AlertMessage
		{
			get
			{
				return _AlertMessage;
			}
			set
			{
				__isset.AlertMessage = true;
				this._AlertMessage = value;
			}
		}

		/// <summary>
		/// Wire ID 20.
		/// </summary>
		public string MovieName
		{
			get
			{
				return _MovieName;
			}
			set
			{
				__isset.MovieName = true;
				this._MovieName = value;
			}
		}

		/// <summary>
		/// Wire ID 21, the last field that Read and Write know about.
		/// </summary>
		public string NpcSetting
		{
			get
			{
				return _NpcSetting;
			}
			set
			{
				__isset.NpcSetting = true;
				this._NpcSetting = value;
			}
		}


		/// <summary>
		/// Records which properties were explicitly assigned. No shown code ever lowers a flag, so
		/// once a field is set through its property it stays eligible for writing for the life of
		/// the instance.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool A1ShortCut1;
			public bool A1ShortCutParam1;
			public bool A1ShortCut2;
			public bool A1ShortCutParam2;
			public bool A1ShortCut3;
			public bool A1ShortCutParam3;
			public bool A2ShortCut1;
			public bool A2ShortCutParam1;
			public bool A2ShortCut2;
			public bool A2ShortCutParam2;
			public bool A2ShortCut3;
			public bool A2ShortCutParam3;
			public bool A3ShortCut1;
			public bool A3ShortCutParam1;
			public bool A3ShortCut2;
			public bool A3ShortCutParam2;
			public bool A3ShortCut3;
			public bool A3ShortCutParam3;
			public bool AlertMessage;
			public bool MovieName;
			public bool NpcSetting;
		}

		/// <summary>
		/// Decodes fields in whatever order they arrive until the stop marker, dispatching on field
		/// ID. It never resets existing state. Reading into a reused instance overwrites only the
		/// fields present on the wire; the others keep their earlier values and flags.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// Raises the protocol's nesting counter for this struct. The finally block lowers it
			// again even when a read throws, so the counter stays balanced.
			ip.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				ip.ReadStructBegin();
				while (true)
				{
					field = ip.ReadFieldBegin();
					// The stop marker ends the struct. Without it the loop would keep reading into
					// whatever follows.
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							// The wire type is checked before decoding. A field 1 that arrives as
							// some other type is skipped whole and A1ShortCut1 is left untouched,
							// so a mismatched payload cannot misalign the stream.
							if (field.Type == Thrift.Protocol.TType.I32) {
								// The C# cast performs no range check. Any 32-bit integer becomes
								// a QuestShortCutType value, including numbers with no named
								// member.
								A1ShortCut1 = (QuestShortCutType)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.String) {
								// Goes through the property setter, so the flag is raised. An
								// empty string on the wire becomes a non-null string and will be
								// written back.
								A1ShortCutParam1 = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.I32) {
								A1ShortCut2 = (QuestShortCutType)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.String) {
								A1ShortCutParam2 = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.I32) {
								A1ShortCut3 = (QuestShortCutType)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							if (field.Type == Thrift.Protocol.TType.String) {
								A1ShortCutParam3 = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 7:
							if (field.Type == Thrift.Protocol.TType.I32) {
								A2ShortCut1 = (QuestShortCutType)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 8:
							if (field.Type == Thrift.Protocol.TType.String) {
								A2ShortCutParam1 = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 9:
							if (field.Type == Thrift.Protocol.TType.I32) {
								A2ShortCut2 = (QuestShortCutType)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 10:
							if (field.Type == Thrift.Protocol.TType.String) {
								A2ShortCutParam2 = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 11:
							if (field.Type == Thrift.Protocol.TType.I32) {
								A2ShortCut3 = (QuestShortCutType)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 12:
							if (field.Type == Thrift.Protocol.TType.String) {
								A2ShortCutParam3 = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 13:
							if (field.Type == Thrift.Protocol.TType.I32) {
								A3ShortCut1 = (QuestShortCutType)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 14:
							if (field.Type == Thrift.Protocol.TType.String) {
								A3ShortCutParam1 = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 15:
							if (field.Type == Thrift.Protocol.TType.I32) {
								A3ShortCut2 = (QuestShortCutType)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 16:
							if (field.Type == Thrift.Protocol.TType.String) {
								A3ShortCutParam2 = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 17:
							if (field.Type == Thrift.Protocol.TType.I32) {
								A3ShortCut3 = (QuestShortCutType)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 18:
							if (field.Type == Thrift.Protocol.TType.String) {
								A3ShortCutParam3 = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 19:
							if (field.Type == Thrift.Protocol.TType.String) {
								AlertMessage = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 20:
							if (field.Type == Thrift.Protocol.TType.String) {
								MovieName = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 21:
							if (field.Type == Thrift.Protocol.TType.String) {
								NpcSetting = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						// IDs outside 1 to 21 are consumed with Skip, which steps over the whole
						// value including nested structures. Fields this class does not know
						// therefore pass without breaking the read.
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							break;
					}
					// Called for every field, whether it was decoded or skipped, to keep the
					// protocol's field framing paired with ReadFieldBegin.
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
		/// Emits the flagged fields in ascending ID order and then the stop marker. It mirrors
		/// Read, so an instance read from the wire writes back the same set of fields it received,
		/// except for any unknown IDs, which Read discarded.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol op)
		{
			// Raises the nesting counter just as Read does. The finally block lowers it again if a
			// write throws.
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("QuestShortCut");
				op.WriteStructBegin(struc);
				// A single TField is reused for every field. Each block overwrites Name, Type and
				// ID before calling WriteFieldBegin, so none of the three may be left out when
				// adding a field.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				// Enum fields are value types and cannot be null, so the flag alone decides
				// whether they are written.
				if (__isset.A1ShortCut1) {
					field.Name = "A1ShortCut1";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					// The enum is written as its underlying integer, which Read casts back to the
					// enum.
					op.WriteI32((int)A1ShortCut1);
					op.WriteFieldEnd();
				}
				// String fields need both a non-null value and a raised flag. A flagged null is
				// silently omitted, and Read then finds no field 2 at all.
				if (A1ShortCutParam1 != null && __isset.A1ShortCutParam1) {
					field.Name = "A1ShortCutParam1";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteString(A1ShortCutParam1);
					op.WriteFieldEnd();
				}
				if (__isset.A1ShortCut2) {
					field.Name = "A1ShortCut2";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI32((int)A1ShortCut2);
					op.WriteFieldEnd();
				}
				if (A1ShortCutParam2 != null && __isset.A1ShortCutParam2) {
					field.Name = "A1ShortCutParam2";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteString(A1ShortCutParam2);
					op.WriteFieldEnd();
				}
				if (__isset.A1ShortCut3) {
					field.Name = "A1ShortCut3";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 5;
					op.WriteFieldBegin(field);
					op.WriteI32((int)A1ShortCut3);
					op.WriteFieldEnd();
				}
				if (A1ShortCutParam3 != null && __isset.A1ShortCutParam3) {
					field.Name = "A1ShortCutParam3";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 6;
					op.WriteFieldBegin(field);
					op.WriteString(A1ShortCutParam3);
					op.WriteFieldEnd();
				}
				if (__isset.A2ShortCut1) {
					field.Name = "A2ShortCut1";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 7;
					op.WriteFieldBegin(field);
					op.WriteI32((int)A2ShortCut1);
					op.WriteFieldEnd();
				}
				if (A2ShortCutParam1 != null && __isset.A2ShortCutParam1) {
					field.Name = "A2ShortCutParam1";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 8;
					op.WriteFieldBegin(field);
					op.WriteString(A2ShortCutParam1);
					op.WriteFieldEnd();
				}
				if (__isset.A2ShortCut2) {
					field.Name = "A2ShortCut2";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 9;
					op.WriteFieldBegin(field);
					op.WriteI32((int)A2ShortCut2);
					op.WriteFieldEnd();
				}
				if (A2ShortCutParam2 != null && __isset.A2ShortCutParam2) {
					field.Name = "A2ShortCutParam2";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 10;
					op.WriteFieldBegin(field);
					op.WriteString(A2ShortCutParam2);
					op.WriteFieldEnd();
				}
				if (__isset.A2ShortCut3) {
					field.Name = "A2ShortCut3";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 11;
					op.WriteFieldBegin(field);
					op.WriteI32((int)A2ShortCut3);
					op.WriteFieldEnd();
				}
				if (A2ShortCutParam3 != null && __isset.A2ShortCutParam3) {
					field.Name = "A2ShortCutParam3";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 12;
					op.WriteFieldBegin(field);
					op.WriteString(A2ShortCutParam3);
					op.WriteFieldEnd();
				}
				if (__isset.A3ShortCut1) {
					field.Name = "A3ShortCut1";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 13;
					op.WriteFieldBegin(field);
					op.WriteI32((int)A3ShortCut1);
					op.WriteFieldEnd();
				}
				if (A3ShortCutParam1 != null && __isset.A3ShortCutParam1) {
					field.Name = "A3ShortCutParam1";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 14;
					op.WriteFieldBegin(field);
					op.WriteString(A3ShortCutParam1);
					op.WriteFieldEnd();
				}
				if (__isset.A3ShortCut2) {
					field.Name = "A3ShortCut2";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 15;
					op.WriteFieldBegin(field);
					op.WriteI32((int)A3ShortCut2);
					op.WriteFieldEnd();
				}
				if (A3ShortCutParam2 != null && __isset.A3ShortCutParam2) {
					field.Name = "A3ShortCutParam2";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 16;
					op.WriteFieldBegin(field);
					op.WriteString(A3ShortCutParam2);
					op.WriteFieldEnd();
				}
				if (__isset.A3ShortCut3) {
					field.Name = "A3ShortCut3";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 17;
					op.WriteFieldBegin(field);
					op.WriteI32((int)A3ShortCut3);
					op.WriteFieldEnd();
				}
				if (A3ShortCutParam3 != null && __isset.A3ShortCutParam3) {
					field.Name = "A3ShortCutParam3";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 18;
					op.WriteFieldBegin(field);
					op.WriteString(A3ShortCutParam3);
					op.WriteFieldEnd();
				}
				// Follows the same null-and-flag rule as the slot parameters.
				if (AlertMessage != null && __isset.AlertMessage) {
					field.Name = "AlertMessage";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 19;
					op.WriteFieldBegin(field);
					op.WriteString(AlertMessage);
					op.WriteFieldEnd();
				}
				if (MovieName != null && __isset.MovieName) {
					field.Name = "MovieName";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 20;
					op.WriteFieldBegin(field);
					op.WriteString(MovieName);
					op.WriteFieldEnd();
				}
				if (NpcSetting != null && __isset.NpcSetting) {
					field.Name = "NpcSetting";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 21;
					op.WriteFieldBegin(field);
					op.WriteString(NpcSetting);
					op.WriteFieldEnd();
				}
				// Terminates the struct. Read's loop depends on this marker to stop, even when no
				// field was written.
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				// Runs on both success and failure, so the recursion counter on the protocol is
				// restored.
				op.DecrementRecursionDepth();
			}
		}

	}

}
