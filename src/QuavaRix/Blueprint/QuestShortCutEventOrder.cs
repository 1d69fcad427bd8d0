/*
 * Holds three slots, each a QuestShortCutType paired with a string parameter, and moves them to
 * and from a Thrift protocol stream. Every property setter raises a matching flag in __isset.
 * Write emits only the fields whose flag is up, so values that were read or assigned survive a
 * round trip while untouched slots stay absent. Read and Write bracket their work with the
 * protocol's recursion-depth counter, which the finally block releases even when a call throws.
 */
namespace QuavaRix.Blueprint
{
	public class QuestShortCutEventOrder : Thrift.Protocol.TBase
	{
		private QuestShortCutType _ShortCut1;
		private string _ShortCutParam1;
		private QuestShortCutType _ShortCut2;
		private string _ShortCutParam2;
		private QuestShortCutType _ShortCut3;
		private string _ShortCutParam3;

		public QuestShortCutEventOrder() {
		}

		public QuestShortCutType ShortCut1
		{
			get
			{
				return _ShortCut1;
			}
			set
			{
				// Assigning any value, including the enum's zero value, marks the field present,
				// and nothing shown here clears the flag once it is set.
				__isset.ShortCut1 = true;
				this._ShortCut1 = value;
			}
		}

		public string ShortCutParam1
		{
			get
			{
				return _ShortCutParam1;
			}
			set
			{
				__isset.ShortCutParam1 = true;
				this._ShortCutParam1 = value;
			}
		}

		public QuestShortCutType ShortCut2
		{
			get
			{
				return _ShortCut2;
			}
			set
			{
				__isset.ShortCut2 = true;
				this._ShortCut2 = value;
			}
		}

		public string ShortCutParam2
		{
			get
			{
				return _ShortCutParam2;
			}
			set
			{
				__isset.ShortCutParam2 = true;
				this._ShortCutParam2 = value;
			}
		}

		public QuestShortCutType ShortCut3
		{
			get
			{
				return _ShortCut3;
			}
			set
			{
				__isset.ShortCut3 = true;
				this._ShortCut3 = value;
			}
		}

		public string ShortCutParam3
		{
			get
			{
				return _ShortCutParam3;
			}
			set
			{
				__isset.ShortCutParam3 = true;
				this._ShortCutParam3 = value;
			}
		}


		/// <summary>
		/// Presence flags start all false on construction; Write consults them, so a field left at
		/// its default is omitted rather than written as 0 or null.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool ShortCut1;
			public bool ShortCutParam1;
			public bool ShortCut2;
			public bool ShortCutParam2;
			public bool ShortCut3;
			public bool ShortCutParam3;
		}

		public void Read (Thrift.Protocol.TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				ip.ReadStructBegin();
				// Fields may arrive in any order and the loop ends only at a Stop marker; if a
				// field ID appears twice, the later value overwrites the earlier one.
				while (true)
				{
					field = ip.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							// The wire type must match what this slot expects; a mismatched type
							// is skipped, leaving the property and its flag untouched rather than
							// failing the read.
							if (field.Type == Thrift.Protocol.TType.I32) {
								// The raw int is cast to the enum without a range check, so an
								// unknown number is stored as is and written back unchanged.
								ShortCut1 = (QuestShortCutType)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.String) {
								ShortCutParam1 = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.I32) {
								ShortCut2 = (QuestShortCutType)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.String) {
								ShortCutParam2 = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.I32) {
								ShortCut3 = (QuestShortCutType)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							if (field.Type == Thrift.Protocol.TType.String) {
								ShortCutParam3 = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						// Unknown field IDs are consumed and discarded so streams with extra
						// fields can still be read, but those fields are not kept for the next
						// Write.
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("QuestShortCutEventOrder");
				op.WriteStructBegin(struc);
				// One TField instance is reused for every field; each block sets its name, type
				// and ID before WriteFieldBegin, so nothing carries over from the previous field.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.ShortCut1) {
					field.Name = "ShortCut1";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32((int)ShortCut1);
					op.WriteFieldEnd();
				}
				// String fields need both the flag and a non-null value, so setting ShortCutParam1
				// to null raises the flag but writes nothing.
				if (ShortCutParam1 != null && __isset.ShortCutParam1) {
					field.Name = "ShortCutParam1";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteString(ShortCutParam1);
					op.WriteFieldEnd();
				}
				if (__isset.ShortCut2) {
					field.Name = "ShortCut2";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI32((int)ShortCut2);
					op.WriteFieldEnd();
				}
				if (ShortCutParam2 != null && __isset.ShortCutParam2) {
					field.Name = "ShortCutParam2";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteString(ShortCutParam2);
					op.WriteFieldEnd();
				}
				if (__isset.ShortCut3) {
					field.Name = "ShortCut3";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 5;
					op.WriteFieldBegin(field);
					op.WriteI32((int)ShortCut3);
					op.WriteFieldEnd();
				}
				if (ShortCutParam3 != null && __isset.ShortCutParam3) {
					field.Name = "ShortCutParam3";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 6;
					op.WriteFieldBegin(field);
					op.WriteString(ShortCutParam3);
					op.WriteFieldEnd();
				}
				// The Stop marker is written even when no field was emitted; Read turns that empty
				// struct back into an instance with all flags false.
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
