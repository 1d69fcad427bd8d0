/*
 * Defines the Thrift wire messages for two road shop operations, buying an item and collecting
 * item income. Each operation has a request carrying one 16-bit slot number and an acknowledgement
 * carrying a result code plus lists of change records. Every class tracks which fields were
 * assigned through a private Isset struct: property setters raise a flag, Read assigns through
 * those setters, and Write emits only flagged fields. Read and Write both bracket their work with
 * the protocol's recursion-depth counter and hand nested list elements to each element type's own
 * Read and Write. Field IDs, not names or order, decide how a value is decoded, so the IDs in each
 * class's Read and Write must stay paired.
 */
namespace QuavaRix
{
    /// <summary>
    /// Acknowledgement for an item purchase. Field 1 is the result code, and fields 2 through 7 are
    /// lists of change records in this order: road shop, money, bingo, main quest, barn, silo.
    /// </summary>
    public class RoadShopItemBuyAck : AckBase, Thrift.Protocol.TBase
	{
		private QuavaRix.RoadShopResult _Result;
		private System.Collections.Generic.List<QuavaRix.RoadShopChangeBase> _RoadShopChangeList;
		private System.Collections.Generic.List<QuavaRix.AvatarMoneyChangeBase> _MoneyChangeList;
		private System.Collections.Generic.List<QuavaRix.BingoChangeBase> _BingoChangeList;
		private System.Collections.Generic.List<QuavaRix.MainQuestChangeBase> _MainQuestChangeList;
		private System.Collections.Generic.List<QuavaRix.BarnChangeBase> _BarnChangeList;
		private System.Collections.Generic.List<QuavaRix.SiloChangeBase> _SiloChangeList;
		/// <summary>
		/// Flags start false because the struct is default-initialised. Only the property setters
		/// turn them on, and nothing in this class turns them off again, so a new instance writes
		/// only the stop marker.
		/// </summary>
		private Isset __isset;

		public QuavaRix.RoadShopResult Result
		{
			get
			{
				return _Result;
			}
			set
			{
				// Result has no emptiness test in Write, so once assigned, even the enum's zero
				// value is sent.
				__isset.Result = true;
				this._Result = value;
			}
		}
		public System.Collections.Generic.List<QuavaRix.RoadShopChangeBase> RoadShopChangeList
		{
			get
			{
				return _RoadShopChangeList;
			}
			set
			{
				// Assigning null still raises the flag; Write tolerates this through its separate
				// null check.
				__isset.RoadShopChangeList = true;
				this._RoadShopChangeList = value;
			}
		}
		public System.Collections.Generic.List<QuavaRix.AvatarMoneyChangeBase> MoneyChangeList
		{
			get
			{
				return _MoneyChangeList;
			}
			set
			{
				__isset.MoneyChangeList = true;
				this._MoneyChangeList = value;
			}
		}
		public System.Collections.Generic.List<QuavaRix.BingoChangeBase> BingoChangeList
		{
			get
			{
				return _BingoChangeList;
			}
			set
			{
				__isset.BingoChangeList = true;
				this._BingoChangeList = value;
			}
		}
		public System.Collections.Generic.List<QuavaRix.MainQuestChangeBase> MainQuestChangeList
		{
			get
			{
				return _MainQuestChangeList;
			}
			set
			{
				__isset.MainQuestChangeList = true;
				this._MainQuestChangeList = value;
			}
		}
		public System.Collections.Generic.List<QuavaRix.BarnChangeBase> BarnChangeList
		{
			get
			{
				return _BarnChangeList;
			}
			set
			{
				__isset.BarnChangeList = true;
				this._BarnChangeList = value;
			}
		}
		public System.Collections.Generic.List<QuavaRix.SiloChangeBase> SiloChangeList
		{
			get
			{
				return _SiloChangeList;
			}
			set
			{
				__isset.SiloChangeList = true;
				this._SiloChangeList = value;
			}
		}

		public RoadShopItemBuyAck() {
		}

		/// <summary>
		/// Decodes fields until the stop marker, dispatching on field ID and requiring the expected
		/// wire type for each ID. A field with an unknown ID or a mismatched type is skipped, not
		/// rejected. Only fields found in the stream are assigned, so reading into a reused
		/// instance keeps earlier values and flags for any absent fields.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			// Depth is raised before any nested element is read and lowered in finally, so an
			// exception from a malformed element still restores the counter.
			iprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				iprot.ReadStructBegin();
				while (true)
				{
					field = iprot.ReadFieldBegin();
					// Stop is tested before the switch because a stop header carries no ID or
					// payload to dispatch on.
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32) {
								// The 32-bit value is cast straight to RoadShopResult, so a number
								// with no named member is kept as that raw value rather than
								// failing.
								Result = (QuavaRix.RoadShopResult)iprot.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									// A fresh list replaces any previous one before elements are
									// read. If an element's Read throws, the partly filled list
									// has already been assigned and flagged.
									RoadShopChangeList = new System.Collections.Generic.List<QuavaRix.RoadShopChangeBase>();
									Thrift.Protocol.TList _list16 = iprot.ReadListBegin();
									// The loop follows the count in the list header. For example,
									// a count of 3 reads exactly three RoadShopChangeBase structs
									// back to back, each decoding itself from the same protocol.
									for( int _i17 = 0; _i17 < _list16.Count; ++_i17)
									{
										QuavaRix.RoadShopChangeBase _elem18 = new QuavaRix.RoadShopChangeBase();
										_elem18 = new QuavaRix.RoadShopChangeBase();
										_elem18.Read(iprot);
										RoadShopChangeList.Add(_elem18);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						// Same list pattern as field 2, for money change records under ID 3.
						case 3:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									MoneyChangeList = new System.Collections.Generic.List<QuavaRix.AvatarMoneyChangeBase>();
									Thrift.Protocol.TList _list19 = iprot.ReadListBegin();
									for( int _i20 = 0; _i20 < _list19.Count; ++_i20)
									{
										QuavaRix.AvatarMoneyChangeBase _elem21 = new QuavaRix.AvatarMoneyChangeBase();
										_elem21 = new QuavaRix.AvatarMoneyChangeBase();
										_elem21.Read(iprot);
										MoneyChangeList.Add(_elem21);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						// Bingo change records under ID 4.
						case 4:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									BingoChangeList = new System.Collections.Generic.List<QuavaRix.BingoChangeBase>();
									Thrift.Protocol.TList _list22 = iprot.ReadListBegin();
									for( int _i23 = 0; _i23 < _list22.Count; ++_i23)
									{
										QuavaRix.BingoChangeBase _elem24 = new QuavaRix.BingoChangeBase();
										_elem24 = new QuavaRix.BingoChangeBase();
										_elem24.Read(iprot);
										BingoChangeList.Add(_elem24);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						// Main quest change records under ID 5.
						case 5:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									MainQuestChangeList = new System.Collections.Generic.List<QuavaRix.MainQuestChangeBase>();
									Thrift.Protocol.TList _list25 = iprot.ReadListBegin();
									for( int _i26 = 0; _i26 < _list25.Count; ++_i26)
									{
										QuavaRix.MainQuestChangeBase _elem27 = new QuavaRix.MainQuestChangeBase();
										_elem27 = new QuavaRix.MainQuestChangeBase();
										_elem27.Read(iprot);
										MainQuestChangeList.Add(_elem27);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						// Barn change records under ID 6.
						case 6:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									BarnChangeList = new System.Collections.Generic.List<QuavaRix.BarnChangeBase>();
									Thrift.Protocol.TList _list28 = iprot.ReadListBegin();
									for( int _i29 = 0; _i29 < _list28.Count; ++_i29)
									{
										QuavaRix.BarnChangeBase _elem30 = new QuavaRix.BarnChangeBase();
										_elem30 = new QuavaRix.BarnChangeBase();
										_elem30.Read(iprot);
										BarnChangeList.Add(_elem30);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						// Silo change records under ID 7, the highest ID this type reads.
						case 7:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									SiloChangeList = new System.Collections.Generic.List<QuavaRix.SiloChangeBase>();
									Thrift.Protocol.TList _list31 = iprot.ReadListBegin();
									for( int _i32 = 0; _i32 < _list31.Count; ++_i32)
									{
										QuavaRix.SiloChangeBase _elem33 = new QuavaRix.SiloChangeBase();
										_elem33 = new QuavaRix.SiloChangeBase();
										_elem33.Read(iprot);
										SiloChangeList.Add(_elem33);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						// Skipping consumes the whole unknown value, which keeps the reader
						// aligned on the next field header, so messages carrying extra fields
						// still decode.
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							break;
					}
					// Runs for every non-stop field, skipped ones included, to match the
					// ReadFieldBegin above.
					iprot.ReadFieldEnd();
				}
				iprot.ReadStructEnd();
			}
			finally
			{
				iprot.DecrementRecursionDepth();
			}
		}

		/// <summary>
		/// Encodes fields in ascending ID order, writing each one only when its flag is set; lists
		/// are also omitted when null or empty. As a result, an empty list does not survive a round
		/// trip: Write drops it, and Read on the receiving side leaves that property null and
		/// unset.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol oprot) {
			oprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("RoadShopItemBuyAck");
				oprot.WriteStructBegin(struc);
				// One TField instance is reused for every header. Each branch overwrites Name,
				// Type and ID before WriteFieldBegin, so any new branch must set all three.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.Result) {
					field.Name = "Result";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					oprot.WriteI32((int)Result);
					oprot.WriteFieldEnd();
				}
				// The null test guards the Count access below, because assigning null through the
				// setter still raises the flag.
				if (RoadShopChangeList != null && __isset.RoadShopChangeList) {
					// An empty list writes nothing, not a zero-length list. For example, Count 0
					// skips field 2 entirely, while Count 2 writes the field header, a list header
					// for two structs, and both elements.
					if (RoadShopChangeList.Count > 0) {
						field.Name = "RoadShopChangeList";
						field.Type = Thrift.Protocol.TType.List;
						field.ID = 2;
						oprot.WriteFieldBegin(field);
						{
							// The list header declares element type Struct and the current Count,
							// and the foreach then writes exactly that many elements. Changing the
							// list during the loop would make the foreach throw.
							oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, RoadShopChangeList.Count));
							foreach (QuavaRix.RoadShopChangeBase _iter34 in RoadShopChangeList)
							{
								_iter34.Write(oprot);
							}
							oprot.WriteListEnd();
						}
						oprot.WriteFieldEnd();
					}
				}
				if (MoneyChangeList != null && __isset.MoneyChangeList) {
					if (MoneyChangeList.Count > 0) {
						field.Name = "MoneyChangeList";
						field.Type = Thrift.Protocol.TType.List;
						field.ID = 3;
						oprot.WriteFieldBegin(field);
						{
							oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, MoneyChangeList.Count));
							foreach (QuavaRix.AvatarMoneyChangeBase _iter35 in MoneyChangeList)
							{
								_iter35.Write(oprot);
							}
							oprot.WriteListEnd();
						}
						oprot.WriteFieldEnd();
					}
				}
				// Fields 4 through 7 follow the same rules: flagged, non-null and non-empty, or
				// omitted.
				if (BingoChangeList != null && __isset.BingoChangeList) {
					if (BingoChangeList.Count > 0) {
						field.Name = "BingoChangeList";
						field.Type = Thrift.Protocol.TType.List;
						field.ID = 4;
						oprot.WriteFieldBegin(field);
						{
							oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, BingoChangeList.Count));
							foreach (QuavaRix.BingoChangeBase _iter36 in BingoChangeList)
							{
								_iter36.Write(oprot);
							}
							oprot.WriteListEnd();
						}
						oprot.WriteFieldEnd();
					}
				}
				if (MainQuestChangeList != null && __isset.MainQuestChangeList) {
					if (MainQuestChangeList.Count > 0) {
						field.Name = "MainQuestChangeList";
						field.Type = Thrift.Protocol.TType.List;
						field.ID = 5;
						oprot.WriteFieldBegin(field);
						{
							oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, MainQuestChangeList.Count));
							foreach (QuavaRix.MainQuestChangeBase _iter37 in MainQuestChangeList)
							{
								_iter37.Write(oprot);
							}
							oprot.WriteListEnd();
						}
						oprot.WriteFieldEnd();
					}
				}
				if (BarnChangeList != null && __isset.BarnChangeList) {
					if (BarnChangeList.Count > 0) {
						field.Name = "BarnChangeList";
						field.Type = Thrift.Protocol.TType.List;
						field.ID = 6;
						oprot.WriteFieldBegin(field);
						{
							oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, BarnChangeList.Count));
							foreach (QuavaRix.BarnChangeBase _iter38 in BarnChangeList)
							{
								_iter38.Write(oprot);
							}
							oprot.WriteListEnd();
						}
						oprot.WriteFieldEnd();
					}
				}
				if (SiloChangeList != null && __isset.SiloChangeList) {
					if (SiloChangeList.Count > 0) {
						field.Name = "SiloChangeList";
						field.Type = Thrift.Protocol.TType.List;
						field.ID = 7;
						oprot.WriteFieldBegin(field);
						{
							oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, SiloChangeList.Count));
							foreach (QuavaRix.SiloChangeBase _iter39 in SiloChangeList)
							{
								_iter39.Write(oprot);
							}
							oprot.WriteListEnd();
						}
						oprot.WriteFieldEnd();
					}
				}
				// The stop marker is written even when no field was, so an unset instance still
				// encodes as an empty struct that Read accepts.
				oprot.WriteFieldStop();
				oprot.WriteStructEnd();
			}
			finally
			{
				oprot.DecrementRecursionDepth();
			}
		}

		/// <summary>
		/// Holds one flag per serialised field. Adding a field means adding a flag here, a setter
		/// that raises it, a Read case and a Write branch, with the same ID in both.
		/// </summary>
		private struct Isset {
			public bool Result;
			public bool RoadShopChangeList;
			public bool MoneyChangeList;
			public bool BingoChangeList;
			public bool MainQuestChangeList;
			public bool BarnChangeList;
			public bool SiloChangeList;
        }
    }
}
namespace QuavaRix
{
    /// <summary>
    /// Purchase request carrying only the 16-bit slot number as field 1.
    /// </summary>
    public class RoadShopItemBuyReq : ReqBase, Thrift.Protocol.TBase
	{
		private short _SlotNo;
		private Isset __isset;

		public short SlotNo
		{
			get
			{
				return _SlotNo;
			}
			set
			{
				// Assigning SlotNo marks it for Write even when the value is 0, so an assigned
				// slot 0 and no slot at all encode differently.
				__isset.SlotNo = true;
				this._SlotNo = value;
			}
		}

		public RoadShopItemBuyReq() {
		}

		/// <summary>
		/// Accepts field 1 only as I16. Any other type for that ID, and any other ID, is skipped,
		/// which leaves SlotNo at 0 and unflagged if nothing matched.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			iprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				iprot.ReadStructBegin();
				while (true)
				{
					field = iprot.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.I16) {
								SlotNo = iprot.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							break;
					}
					// Called for skipped fields as well, keeping each ReadFieldBegin paired.
					iprot.ReadFieldEnd();
				}
				iprot.ReadStructEnd();
			}
			finally
			{
				iprot.DecrementRecursionDepth();
			}
		}

		/// <summary>
		/// Writes field 1 only when flagged. A receiver of the resulting empty struct leaves its
		/// own SlotNo at 0 with the flag false.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol oprot) {
			oprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("RoadShopItemBuyReq");
				oprot.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.SlotNo) {
					field.Name = "SlotNo";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					oprot.WriteI16(SlotNo);
					oprot.WriteFieldEnd();
				}
				oprot.WriteFieldStop();
				oprot.WriteStructEnd();
			}
			finally
			{
				oprot.DecrementRecursionDepth();
			}
		}

		private struct Isset {
			public bool SlotNo;
        }
    }
}
namespace QuavaRix
{
    /// <summary>
    /// Acknowledgement for collecting income. It shares result, road shop and money fields with the
    /// purchase acknowledgement, but carries achievement changes at ID 4 and barn and silo changes
    /// at IDs 5 and 6. Those IDs are one lower than in RoadShopItemBuyAck, so the ID map of one
    /// type cannot be reused for the other.
    /// </summary>
    public class RoadShopItemIncomeCollectAck : AckBase, Thrift.Protocol.TBase
	{
		private QuavaRix.RoadShopResult _Result;
		private System.Collections.Generic.List<QuavaRix.RoadShopChangeBase> _RoadShopChangeList;
		private System.Collections.Generic.List<QuavaRix.AvatarMoneyChangeBase> _MoneyChangeList;
		private System.Collections.Generic.List<QuavaRix.AchievementChangeBase> _AchievementChangeList;
		private System.Collections.Generic.List<QuavaRix.BarnChangeBase> _BarnChangeList;
		private System.Collections.Generic.List<QuavaRix.SiloChangeBase> _SiloChangeList;
		/// <summary>
		/// Same flag rules as in the purchase acknowledgement: raised only by setters and never
		/// cleared here.
		/// </summary>
		private Isset __isset;

		public QuavaRix.RoadShopResult Result
		{
			get
			{
				return _Result;
			}
			set
			{
				__isset.Result = true;
				this._Result = value;
			}
		}
		public System.Collections.Generic.List<QuavaRix.RoadShopChangeBase> RoadShopChangeList
		{
			get
			{
				return _RoadShopChangeList;
			}
			set
			{
				__isset.RoadShopChangeList = true;
				this._RoadShopChangeList = value;
			}
		}
		public System.Collections.Generic.List<QuavaRix.AvatarMoneyChangeBase> MoneyChangeList
		{
			get
			{
				return _MoneyChangeList;
			}
			set
			{
				__isset.MoneyChangeList = true;
				this._MoneyChangeList = value;
			}
		}
		public System.Collections.Generic.List<QuavaRix.AchievementChangeBase> AchievementChangeList
		{
			get
			{
				return _AchievementChangeList;
			}
			set
			{
				__isset.AchievementChangeList = true;
				this._AchievementChangeList = value;
			}
		}
		public System.Collections.Generic.List<QuavaRix.BarnChangeBase> BarnChangeList
		{
			get
			{
				return _BarnChangeList;
			}
			set
			{
				__isset.BarnChangeList = true;
				this._BarnChangeList = value;
			}
		}
		public System.Collections.Generic.List<QuavaRix.SiloChangeBase> SiloChangeList
		{
			get
			{
				return _SiloChangeList;
			}
			set
			{
				__isset.SiloChangeList = true;
				this._SiloChangeList = value;
			}
		}

		public RoadShopItemIncomeCollectAck() {
		}

		/// <summary>
		/// Same decoding loop as the purchase acknowledgement, with this type's ID map: 1 result, 2
		/// road shop, 3 money, 4 achievement, 5 barn, 6 silo.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			iprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				iprot.ReadStructBegin();
				while (true)
				{
					field = iprot.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32) {
								// Cast without range checking, as in the purchase acknowledgement.
								Result = (QuavaRix.RoadShopResult)iprot.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									RoadShopChangeList = new System.Collections.Generic.List<QuavaRix.RoadShopChangeBase>();
									Thrift.Protocol.TList _list40 = iprot.ReadListBegin();
									for( int _i41 = 0; _i41 < _list40.Count; ++_i41)
									{
										QuavaRix.RoadShopChangeBase _elem42 = new QuavaRix.RoadShopChangeBase();
										_elem42 = new QuavaRix.RoadShopChangeBase();
										_elem42.Read(iprot);
										RoadShopChangeList.Add(_elem42);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									MoneyChangeList = new System.Collections.Generic.List<QuavaRix.AvatarMoneyChangeBase>();
									Thrift.Protocol.TList _list43 = iprot.ReadListBegin();
									for( int _i44 = 0; _i44 < _list43.Count; ++_i44)
									{
										QuavaRix.AvatarMoneyChangeBase _elem45 = new QuavaRix.AvatarMoneyChangeBase();
										_elem45 = new QuavaRix.AvatarMoneyChangeBase();
										_elem45.Read(iprot);
										MoneyChangeList.Add(_elem45);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						// ID 4 holds achievement records here, where the purchase acknowledgement
						// has bingo records.
						case 4:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									AchievementChangeList = new System.Collections.Generic.List<QuavaRix.AchievementChangeBase>();
									Thrift.Protocol.TList _list46 = iprot.ReadListBegin();
									for( int _i47 = 0; _i47 < _list46.Count; ++_i47)
									{
										QuavaRix.AchievementChangeBase _elem48 = new QuavaRix.AchievementChangeBase();
										_elem48 = new QuavaRix.AchievementChangeBase();
										_elem48.Read(iprot);
										AchievementChangeList.Add(_elem48);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						// Barn is ID 5 in this type; Write must use the same number.
						case 5:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									BarnChangeList = new System.Collections.Generic.List<QuavaRix.BarnChangeBase>();
									Thrift.Protocol.TList _list49 = iprot.ReadListBegin();
									for( int _i50 = 0; _i50 < _list49.Count; ++_i50)
									{
										QuavaRix.BarnChangeBase _elem51 = new QuavaRix.BarnChangeBase();
										_elem51 = new QuavaRix.BarnChangeBase();
										_elem51.Read(iprot);
										BarnChangeList.Add(_elem51);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 6:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									SiloChangeList = new System.Collections.Generic.List<QuavaRix.SiloChangeBase>();
									Thrift.Protocol.TList _list52 = iprot.ReadListBegin();
									for( int _i53 = 0; _i53 < _list52.Count; ++_i53)
									{
										QuavaRix.SiloChangeBase _elem54 = new QuavaRix.SiloChangeBase();
										_elem54 = new QuavaRix.SiloChangeBase();
										_elem54.Read(iprot);
										SiloChangeList.Add(_elem54);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						// Any ID above 6, including 7, is skipped here, because this type has no
						// field with that ID.
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							break;
					}
					iprot.ReadFieldEnd();
				}
				iprot.ReadStructEnd();
			}
			finally
			{
				iprot.DecrementRecursionDepth();
			}
		}

		/// <summary>
		/// Writes fields in ascending ID order; empty or null lists are omitted, just as in the
		/// purchase acknowledgement.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol oprot) {
			oprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("RoadShopItemIncomeCollectAck");
				oprot.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				// Written whenever flagged, whatever the result value.
				if (__isset.Result) {
					field.Name = "Result";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					oprot.WriteI32((int)Result);
					oprot.WriteFieldEnd();
				}
				if (RoadShopChangeList != null && __isset.RoadShopChangeList) {
					if (RoadShopChangeList.Count > 0) {
						field.Name = "RoadShopChangeList";
						field.Type = Thrift.Protocol.TType.List;
						field.ID = 2;
						oprot.WriteFieldBegin(field);
						{
							oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, RoadShopChangeList.Count));
							foreach (QuavaRix.RoadShopChangeBase _iter55 in RoadShopChangeList)
							{
								_iter55.Write(oprot);
							}
							oprot.WriteListEnd();
						}
						oprot.WriteFieldEnd();
					}
				}
				if (MoneyChangeList != null && __isset.MoneyChangeList) {
					if (MoneyChangeList.Count > 0) {
						field.Name = "MoneyChangeList";
						field.Type = Thrift.Protocol.TType.List;
						field.ID = 3;
						oprot.WriteFieldBegin(field);
						{
							oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, MoneyChangeList.Count));
							foreach (QuavaRix.AvatarMoneyChangeBase _iter56 in MoneyChangeList)
							{
								_iter56.Write(oprot);
							}
							oprot.WriteListEnd();
						}
						oprot.WriteFieldEnd();
					}
				}
				// Achievement records use ID 4 to match case 4 in Read above.
				if (AchievementChangeList != null && __isset.AchievementChangeList) {
					if (AchievementChangeList.Count > 0) {
						field.Name = "AchievementChangeList";
						field.Type = Thrift.Protocol.TType.List;
						field.ID = 4;
						oprot.WriteFieldBegin(field);
						{
							oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, AchievementChangeList.Count));
							foreach (QuavaRix.AchievementChangeBase _iter57 in AchievementChangeList)
							{
								_iter57.Write(oprot);
							}
							oprot.WriteListEnd();
						}
						oprot.WriteFieldEnd();
					}
				}
				// Barn uses ID 5 here, one lower than in RoadShopItemBuyAck.
				if (BarnChangeList != null && __isset.BarnChangeList) {
					if (BarnChangeList.Count > 0) {
						field.Name = "BarnChangeList";
						field.Type = Thrift.Protocol.TType.List;
						field.ID = 5;
						oprot.WriteFieldBegin(field);
						{
							oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, BarnChangeList.Count));
							foreach (QuavaRix.BarnChangeBase _iter58 in BarnChangeList)
							{
								_iter58.Write(oprot);
							}
							oprot.WriteListEnd();
						}
						oprot.WriteFieldEnd();
					}
				}
				// Silo uses ID 6 here, the last field of this type.
				if (SiloChangeList != null && __isset.SiloChangeList) {
					if (SiloChangeList.Count > 0) {
						field.Name = "SiloChangeList";
						field.Type = Thrift.Protocol.TType.List;
						field.ID = 6;
						oprot.WriteFieldBegin(field);
						{
							oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, SiloChangeList.Count));
							foreach (QuavaRix.SiloChangeBase _iter59 in SiloChangeList)
							{
								_iter59.Write(oprot);
							}
							oprot.WriteListEnd();
						}
						oprot.WriteFieldEnd();
					}
				}
				// Ends the struct even when every field was omitted.
				oprot.WriteFieldStop();
				oprot.WriteStructEnd();
			}
			finally
			{
				oprot.DecrementRecursionDepth();
			}
		}

		private struct Isset {
			public bool Result;
			public bool RoadShopChangeList;
			public bool MoneyChangeList;
			public bool AchievementChangeList;
			public bool BarnChangeList;
			public bool SiloChangeList;
        }
    }
}
namespace QuavaRix
{
    /// <summary>
    /// Income collection request with the same single-field layout and encoding rules as
    /// RoadShopItemBuyReq: SlotNo as I16 under ID 1.
    /// </summary>
    public class RoadShopItemIncomeCollectReq : ReqBase, Thrift.Protocol.TBase
	{
		private short _SlotNo;
		private Isset __isset;

		public short SlotNo
		{
			get
			{
				return _SlotNo;
			}
			set
			{
				// Any assignment, including 0, makes Write emit the slot.
				__isset.SlotNo = true;
				this._SlotNo = value;
			}
		}

		public RoadShopItemIncomeCollectReq() {
		}

		/// <summary>
		/// Reads only ID 1 with type I16 and skips everything else, so a mistyped slot leaves
		/// SlotNo unassigned rather than failing.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			iprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				iprot.ReadStructBegin();
				while (true)
				{
					field = iprot.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.I16) {
								SlotNo = iprot.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							break;
					}
					iprot.ReadFieldEnd();
				}
				iprot.ReadStructEnd();
			}
			finally
			{
				iprot.DecrementRecursionDepth();
			}
		}

		/// <summary>
		/// Sends the slot only when flagged, then always the stop marker, so an unset request still
		/// decodes as an empty struct.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol oprot) {
			oprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("RoadShopItemIncomeCollectReq");
				oprot.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.SlotNo) {
					field.Name = "SlotNo";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					oprot.WriteI16(SlotNo);
					oprot.WriteFieldEnd();
				}
				oprot.WriteFieldStop();
				oprot.WriteStructEnd();
			}
			finally
			{
				oprot.DecrementRecursionDepth();
			}
		}

		/// <summary>
		/// Single flag, raised only by the SlotNo setter.
		/// </summary>
		private struct Isset {
			public bool SlotNo;
        }
    }
}
