/*
 * Holds one Fame row, made of integer scores, three string fields and a list of RewardItem
 * entries, and converts it to and from the Thrift wire format. Every setter flags its property in
 * Isset. Read assigns through those setters, and Write emits a field only when it is flagged and,
 * for strings and the list, also non-null. A decoded object therefore writes back the same set of
 * fields it read. Each RewardItem in the list is read and written through its own Read and Write
 * on the same protocol, inside this struct's recursion-depth bracket.
 */
namespace QuavaRix.Blueprint
{
	public class Fame : Thrift.Protocol.TBase
	{
		private int _ID;
		private string _FameIcon;
		private string _IconCount;
		private string _FrameID;
		private int _UpScore;
		private int _DownScore;
		private int _GraphSize;
		/// <summary>
		/// Stays null until it is assigned or until field 8 is read, so callers must check for null
		/// before enumerating it.
		/// </summary>
		private System.Collections.Generic.List<RewardItem> _RewardTicket;

		public Fame() {
		}

		public int ID
		{
			get
			{
				return _ID;
			}
			set
			{
				// Flagging on every assignment means an explicit 0 is written, while a
				// never-assigned ID is left out of Write.
				__isset.ID = true;
				this._ID = value;
			}
		}

		public string FameIcon
		{
			get
			{
				return _FameIcon;
			}
			set
			{
				__isset.FameIcon = true;
				this._FameIcon = value;
			}
		}

		public string IconCount
		{
			get
			{
				return _IconCount;
			}
			set
			{
				__isset.IconCount = true;
				this._IconCount = value;
			}
		}

		public string FrameID
		{
			get
			{
				return _FrameID;
			}
			set
			{
				__isset.FrameID = true;
				this._FrameID = value;
			}
		}

		public int UpScore
		{
			get
			{
				return _UpScore;
			}
			set
			{
				__isset.UpScore = true;
				this._UpScore = value;
			}
		}

		public int DownScore
		{
			get
			{
				return _DownScore;
			}
			set
			{
				__isset.DownScore = true;
				this._DownScore = value;
			}
		}

		public int GraphSize
		{
			get
			{
				return _GraphSize;
			}
			set
			{
				__isset.GraphSize = true;
				this._GraphSize = value;
			}
		}

		public System.Collections.Generic.List<RewardItem> RewardTicket
		{
			get
			{
				return _RewardTicket;
			}
			set
			{
				__isset.RewardTicket = true;
				this._RewardTicket = value;
			}
		}


		/// <summary>
		/// Flags start false and are only ever set to true, so a property once assigned counts as
		/// present for the life of the object.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool FameIcon;
			public bool IconCount;
			public bool FrameID;
			public bool UpScore;
			public bool DownScore;
			public bool GraphSize;
			public bool RewardTicket;
		}

		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// The matching decrement sits in finally, so the depth counter is balanced even when a
			// nested read fails.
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
							// Only a String wire type is accepted for field 2; any other type is
							// skipped, and FameIcon keeps its earlier value.
							if (field.Type == Thrift.Protocol.TType.String) {
								FameIcon = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.String) {
								IconCount = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.String) {
								FrameID = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.I32) {
								UpScore = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							if (field.Type == Thrift.Protocol.TType.I32) {
								DownScore = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 7:
							if (field.Type == Thrift.Protocol.TType.I32) {
								GraphSize = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 8:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									// A new list replaces any earlier one, so a repeated field 8
									// keeps only its last set of items. A count of 0 still leaves
									// a flagged, empty list, which Write then emits as an empty
									// list.
									RewardTicket = new System.Collections.Generic.List<RewardItem>();
									Thrift.Protocol.TList _list1 = ip.ReadListBegin();
									// The loop runs exactly the number of times given by the
									// header count, so the elements must follow that header back
									// to back.
									for( int _i2 = 0; _i2 < _list1.Count; ++_i2)
									{
										RewardItem _elem3;
										_elem3 = new RewardItem();
										_elem3.Read(ip);
										RewardTicket.Add(_elem3);
									}
									ip.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						default: 
							// Any ID outside 1 to 8 is skipped by its wire type, so unknown fields
							// are tolerated.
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Fame");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				// A flagged but null string is omitted, so field 2 appears in the output only when
				// FameIcon holds a value.
				if (FameIcon != null && __isset.FameIcon) {
					field.Name = "FameIcon";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteString(FameIcon);
					op.WriteFieldEnd();
				}
				if (IconCount != null && __isset.IconCount) {
					field.Name = "IconCount";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteString(IconCount);
					op.WriteFieldEnd();
				}
				if (FrameID != null && __isset.FrameID) {
					field.Name = "FrameID";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteString(FrameID);
					op.WriteFieldEnd();
				}
				if (__isset.UpScore) {
					field.Name = "UpScore";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 5;
					op.WriteFieldBegin(field);
					op.WriteI32(UpScore);
					op.WriteFieldEnd();
				}
				if (__isset.DownScore) {
					field.Name = "DownScore";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 6;
					op.WriteFieldBegin(field);
					op.WriteI32(DownScore);
					op.WriteFieldEnd();
				}
				if (__isset.GraphSize) {
					field.Name = "GraphSize";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 7;
					op.WriteFieldBegin(field);
					op.WriteI32(GraphSize);
					op.WriteFieldEnd();
				}
				if (RewardTicket != null && __isset.RewardTicket) {
					field.Name = "RewardTicket";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 8;
					op.WriteFieldBegin(field);
					{
						// The header takes its count from RewardTicket.Count. With three items it
						// announces 3, and then exactly three struct bodies follow.
						op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, RewardTicket.Count));
						foreach (RewardItem _iter4 in RewardTicket)
						{
							// Each element writes itself, so every entry must be non-null when
							// Write is called.
							_iter4.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				// The Stop marker closes the struct so that a reader's field loop can end.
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
