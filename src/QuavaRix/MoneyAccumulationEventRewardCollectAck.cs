/*
 * Carries a reply made of one int-coded result and ten lists of change records, and moves it to
 * and from a Thrift protocol stream. Each property setter marks a flag in the private Isset
 * struct, and Write checks those flags to decide which fields go on the wire, so a value counts as
 * present only after it was assigned, either by caller code or by Read. Read walks fields by ID
 * until the Stop marker, rebuilding each list from scratch and handing every element to the
 * element's own Read. Write emits fields in ID order 1 to 11, then the Stop marker, and each
 * element writes itself.
 */
namespace QuavaRix
{
	public class MoneyAccumulationEventRewardCollectAck : AckBase, Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
		/// <summary>
		/// Holds the result code. It stays at the enum's zero value until assigned, and Write sends
		/// it only after the setter has run, even when the assigned value is zero.
		/// </summary>
		private MoneyAccumulationEventResult _Result;
		/// <summary>
		/// Each list field from here on stays null until assigned. Write leaves out a null or empty
		/// list, so a list that was empty when sent comes back null on the reading side rather than
		/// empty.
		/// </summary>
		private global::System.Collections.Generic.List<AvatarMoneyChangeBase> _MoneyChangeList;
		private global::System.Collections.Generic.List<BarnChangeBase> _BarnChangeList;
		private global::System.Collections.Generic.List<SiloChangeBase> _SiloChangeList;
		private global::System.Collections.Generic.List<FurnitureChangeBase> _FurnitureChangeList;
		private global::System.Collections.Generic.List<ArtifactChangeBase> _ArtifactChangeList;
		private global::System.Collections.Generic.List<TicketChangeBase> _TicketChangeList;
		private global::System.Collections.Generic.List<MoneyAccumulationEventChangeBase> _MoneyAccumulationEventChangeList;
		private global::System.Collections.Generic.List<SpecialtyChangeBase> _SpecialtyChangeList;
		private global::System.Collections.Generic.List<ClothBagChangeBase> _ClothBagChangeList;
		private global::System.Collections.Generic.List<MailChangeBase> _MailChangeList;

		public MoneyAccumulationEventResult Result
		{
			get { return _Result; }
			// Setting the property, even to null for the list properties below, turns on the
			// matching presence flag. No code here clears a flag again, so a later null only makes
			// Write skip the field through its null check.
			set {
				__isset.Result = true;
				this._Result = value;
			}
		}

		public global::System.Collections.Generic.List<AvatarMoneyChangeBase> MoneyChangeList
		{
			get { return _MoneyChangeList; }
			set {
				__isset.MoneyChangeList = true;
				this._MoneyChangeList = value;
			}
		}

		public global::System.Collections.Generic.List<BarnChangeBase> BarnChangeList
		{
			get { return _BarnChangeList; }
			set {
				__isset.BarnChangeList = true;
				this._BarnChangeList = value;
			}
		}

		public global::System.Collections.Generic.List<SiloChangeBase> SiloChangeList
		{
			get { return _SiloChangeList; }
			set {
				__isset.SiloChangeList = true;
				this._SiloChangeList = value;
			}
		}

		public global::System.Collections.Generic.List<FurnitureChangeBase> FurnitureChangeList
		{
			get { return _FurnitureChangeList; }
			set {
				__isset.FurnitureChangeList = true;
				this._FurnitureChangeList = value;
			}
		}

		public global::System.Collections.Generic.List<ArtifactChangeBase> ArtifactChangeList
		{
			get { return _ArtifactChangeList; }
			set {
				__isset.ArtifactChangeList = true;
				this._ArtifactChangeList = value;
			}
		}

		public global::System.Collections.Generic.List<TicketChangeBase> TicketChangeList
		{
			get { return _TicketChangeList; }
			set {
				__isset.TicketChangeList = true;
				this._TicketChangeList = value;
			}
		}

		public global::System.Collections.Generic.List<MoneyAccumulationEventChangeBase> MoneyAccumulationEventChangeList
		{
			get { return _MoneyAccumulationEventChangeList; }
			set {
				__isset.MoneyAccumulationEventChangeList = true;
				this._MoneyAccumulationEventChangeList = value;
			}
		}

		public global::System.Collections.Generic.List<SpecialtyChangeBase> SpecialtyChangeList
		{
			get { return _SpecialtyChangeList; }
			set {
				__isset.SpecialtyChangeList = true;
				this._SpecialtyChangeList = value;
			}
		}

		public global::System.Collections.Generic.List<ClothBagChangeBase> ClothBagChangeList
		{
			get { return _ClothBagChangeList; }
			set {
				__isset.ClothBagChangeList = true;
				this._ClothBagChangeList = value;
			}
		}

		public global::System.Collections.Generic.List<MailChangeBase> MailChangeList
		{
			get { return _MailChangeList; }
			set {
				__isset.MailChangeList = true;
				this._MailChangeList = value;
			}
		}


		/// <summary>
		/// Presence flags, one per property. As a struct field they all start false with the
		/// object, and only the property setters turn them on.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool Result;
			public bool MoneyChangeList;
			public bool BarnChangeList;
			public bool SiloChangeList;
			public bool FurnitureChangeList;
			public bool ArtifactChangeList;
			public bool TicketChangeList;
			public bool MoneyAccumulationEventChangeList;
			public bool SpecialtyChangeList;
			public bool ClothBagChangeList;
			public bool MailChangeList;
		}


		/// <summary>
		/// Leaves every field null or zero and every presence flag false, so an instance written
		/// straight away produces an empty struct holding only the Stop marker.
		/// </summary>
		public MoneyAccumulationEventRewardCollectAck() {
		}

		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			// Counts one level of struct nesting. Element Read calls below add their own levels,
			// and the finally block undoes this one even when reading throws.
			iprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				iprot.ReadStructBegin();
				// Handles one field per pass. The input decides the field order, so fields may
				// arrive in any order, and the last occurrence of a repeated ID wins.
				while (true)
				{
					field = iprot.ReadFieldBegin();
					// The Stop marker ends the struct; without it the loop keeps reading fields.
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					// The field ID, not the name, selects the target, and field names are not
					// consulted when reading.
					switch (field.ID)
					{
						case 1:
							// A field whose wire type does not match the expected one is skipped
							// rather than failing, which leaves the property and its flag as they
							// were.
							if (field.Type == Thrift.Protocol.TType.I32) {
								// Any 32-bit value is cast straight to the enum, so numbers with
								// no named member are kept as they are.
								Result = (MoneyAccumulationEventResult)iprot.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									// A new list replaces any earlier one, so a second field 2 in
									// the same input discards the entries of the first.
									MoneyChangeList = new global::System.Collections.Generic.List<AvatarMoneyChangeBase>();
									Thrift.Protocol.TList _list7 = iprot.ReadListBegin();
									// The element count comes from the list header. For a count of
									// 3 this reads three structs in a row, each consuming its own
									// bytes through Read.
									for( int _i8 = 0; _i8 < _list7.Count; ++_i8)
									{
										AvatarMoneyChangeBase _elem9 = new AvatarMoneyChangeBase();
										_elem9 = new AvatarMoneyChangeBase();
										_elem9.Read(iprot);
										// Entries keep their wire order in the list.
										MoneyChangeList.Add(_elem9);
									}
									// Closes the list header opened above. It must follow the last
									// element so that the protocol is positioned at the next
									// field.
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									// Fields 3 to 11 repeat the pattern of field 2 with their own
									// element types, so the same replace and skip rules apply to
									// each.
									BarnChangeList = new global::System.Collections.Generic.List<BarnChangeBase>();
									Thrift.Protocol.TList _list10 = iprot.ReadListBegin();
									for( int _i11 = 0; _i11 < _list10.Count; ++_i11)
									{
										BarnChangeBase _elem12 = new BarnChangeBase();
										_elem12 = new BarnChangeBase();
										_elem12.Read(iprot);
										BarnChangeList.Add(_elem12);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									SiloChangeList = new global::System.Collections.Generic.List<SiloChangeBase>();
									Thrift.Protocol.TList _list13 = iprot.ReadListBegin();
									for( int _i14 = 0; _i14 < _list13.Count; ++_i14)
									{
										SiloChangeBase _elem15 = new SiloChangeBase();
										_elem15 = new SiloChangeBase();
										_elem15.Read(iprot);
										SiloChangeList.Add(_elem15);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									FurnitureChangeList = new global::System.Collections.Generic.List<FurnitureChangeBase>();
									Thrift.Protocol.TList _list16 = iprot.ReadListBegin();
									for( int _i17 = 0; _i17 < _list16.Count; ++_i17)
									{
										FurnitureChangeBase _elem18 = new FurnitureChangeBase();
										_elem18 = new FurnitureChangeBase();
										_elem18.Read(iprot);
										FurnitureChangeList.Add(_elem18);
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
									ArtifactChangeList = new global::System.Collections.Generic.List<ArtifactChangeBase>();
									Thrift.Protocol.TList _list19 = iprot.ReadListBegin();
									for( int _i20 = 0; _i20 < _list19.Count; ++_i20)
									{
										ArtifactChangeBase _elem21 = new ArtifactChangeBase();
										_elem21 = new ArtifactChangeBase();
										_elem21.Read(iprot);
										ArtifactChangeList.Add(_elem21);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 7:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									TicketChangeList = new global::System.Collections.Generic.List<TicketChangeBase>();
									Thrift.Protocol.TList _list22 = iprot.ReadListBegin();
									for( int _i23 = 0; _i23 < _list22.Count; ++_i23)
									{
										TicketChangeBase _elem24 = new TicketChangeBase();
										_elem24 = new TicketChangeBase();
										_elem24.Read(iprot);
										TicketChangeList.Add(_elem24);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 8:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									MoneyAccumulationEventChangeList = new global::System.Collections.Generic.List<MoneyAccumulationEventChangeBase>();
									Thrift.Protocol.TList _list25 = iprot.ReadListBegin();
									for( int _i26 = 0; _i26 < _list25.Count; ++_i26)
									{
										MoneyAccumulationEventChangeBase _elem27 = new MoneyAccumulationEventChangeBase();
										_elem27 = new MoneyAccumulationEventChangeBase();
										_elem27.Read(iprot);
										MoneyAccumulationEventChangeList.Add(_elem27);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 9:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									SpecialtyChangeList = new global::System.Collections.Generic.List<SpecialtyChangeBase>();
									Thrift.Protocol.TList _list28 = iprot.ReadListBegin();
									for( int _i29 = 0; _i29 < _list28.Count; ++_i29)
									{
										SpecialtyChangeBase _elem30 = new SpecialtyChangeBase();
										_elem30 = new SpecialtyChangeBase();
										_elem30.Read(iprot);
										SpecialtyChangeList.Add(_elem30);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 10:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									ClothBagChangeList = new global::System.Collections.Generic.List<ClothBagChangeBase>();
									Thrift.Protocol.TList _list31 = iprot.ReadListBegin();
									for( int _i32 = 0; _i32 < _list31.Count; ++_i32)
									{
										ClothBagChangeBase _elem33 = new ClothBagChangeBase();
										_elem33 = new ClothBagChangeBase();
										_elem33.Read(iprot);
										ClothBagChangeList.Add(_elem33);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 11:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									MailChangeList = new global::System.Collections.Generic.List<MailChangeBase>();
									Thrift.Protocol.TList _list34 = iprot.ReadListBegin();
									for( int _i35 = 0; _i35 < _list34.Count; ++_i35)
									{
										MailChangeBase _elem36 = new MailChangeBase();
										_elem36 = new MailChangeBase();
										_elem36.Read(iprot);
										MailChangeList.Add(_elem36);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						// Unknown IDs are skipped whole, so this reader accepts input that carries
						// fields it does not define.
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							break;
					}
					// Called for every field, including skipped ones, to match ReadFieldBegin.
					iprot.ReadFieldEnd();
				}
				iprot.ReadStructEnd();
			}
			finally
			{
				// Runs on both normal exit and exceptions, which keeps the depth counter balanced
				// for the caller.
				iprot.DecrementRecursionDepth();
			}
		}

		/// <summary>
		/// Serialises this instance without changing the object. The flags, together with the null
		/// and count checks, choose which fields are written.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol oprot) {
			oprot.IncrementRecursionDepth();
			try
			{
				// The struct name given here is what the protocol receives for the struct header,
				// while field IDs still identify the fields on the wire.
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("MoneyAccumulationEventRewardCollectAck");
				oprot.WriteStructBegin(struc);
				// One TField is reused for every field, with its name, type and ID overwritten
				// before each WriteFieldBegin.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				// Result needs only its flag, because as a value type it cannot be null.
				if (__isset.Result) {
					field.Name = "Result";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					// The enum is written as its underlying int, matching the I32 cast on the read
					// side.
					oprot.WriteI32((int)Result);
					oprot.WriteFieldEnd();
				}
				// All three conditions must hold. For example, a list assigned with zero entries
				// passes the flag and null checks but fails the count check, so field 2 is absent
				// from the output.
				if (MoneyChangeList != null && __isset.MoneyChangeList && MoneyChangeList.Count != 0) {
					field.Name = "MoneyChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 2;
					oprot.WriteFieldBegin(field);
					{
						// The header records element type Struct and the current count, so the
						// list must not change between here and the loop. With 2 entries the
						// header says 2, and exactly two element Writes follow.
						oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, MoneyChangeList.Count));
						foreach (AvatarMoneyChangeBase _iter37 in MoneyChangeList)
						{
							// Each element writes itself as a nested struct and adds its own
							// recursion level.
							_iter37.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				if (BarnChangeList != null && __isset.BarnChangeList && BarnChangeList.Count != 0) {
					field.Name = "BarnChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 3;
					oprot.WriteFieldBegin(field);
					{
						oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, BarnChangeList.Count));
						foreach (BarnChangeBase _iter38 in BarnChangeList)
						{
							_iter38.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				if (SiloChangeList != null && __isset.SiloChangeList && SiloChangeList.Count != 0) {
					field.Name = "SiloChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 4;
					oprot.WriteFieldBegin(field);
					{
						oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, SiloChangeList.Count));
						foreach (SiloChangeBase _iter39 in SiloChangeList)
						{
							_iter39.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				if (FurnitureChangeList != null && __isset.FurnitureChangeList && FurnitureChangeList.Count != 0) {
					field.Name = "FurnitureChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 5;
					oprot.WriteFieldBegin(field);
					{
						oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, FurnitureChangeList.Count));
						foreach (FurnitureChangeBase _iter40 in FurnitureChangeList)
						{
							_iter40.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				if (ArtifactChangeList != null && __isset.ArtifactChangeList && ArtifactChangeList.Count != 0) {
					field.Name = "ArtifactChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 6;
					oprot.WriteFieldBegin(field);
					{
						oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, ArtifactChangeList.Count));
						foreach (ArtifactChangeBase _iter41 in ArtifactChangeList)
						{
							_iter41.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				if (TicketChangeList != null && __isset.TicketChangeList && TicketChangeList.Count != 0) {
					field.Name = "TicketChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 7;
					oprot.WriteFieldBegin(field);
					{
						oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, TicketChangeList.Count));
						foreach (TicketChangeBase _iter42 in TicketChangeList)
						{
							_iter42.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				if (MoneyAccumulationEventChangeList != null && __isset.MoneyAccumulationEventChangeList && MoneyAccumulationEventChangeList.Count != 0) {
					field.Name = "MoneyAccumulationEventChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 8;
					oprot.WriteFieldBegin(field);
					{
						oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, MoneyAccumulationEventChangeList.Count));
						foreach (MoneyAccumulationEventChangeBase _iter43 in MoneyAccumulationEventChangeList)
						{
							_iter43.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				if (SpecialtyChangeList != null && __isset.SpecialtyChangeList && SpecialtyChangeList.Count != 0) {
					field.Name = "SpecialtyChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 9;
					oprot.WriteFieldBegin(field);
					{
						oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, SpecialtyChangeList.Count));
						foreach (SpecialtyChangeBase _iter44 in SpecialtyChangeList)
						{
							_iter44.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				if (ClothBagChangeList != null && __isset.ClothBagChangeList && ClothBagChangeList.Count != 0) {
					field.Name = "ClothBagChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 10;
					oprot.WriteFieldBegin(field);
					{
						oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, ClothBagChangeList.Count));
						foreach (ClothBagChangeBase _iter45 in ClothBagChangeList)
						{
							_iter45.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				// The last field, ID 11, follows the same rule as the other lists. Fields are
				// written in ascending ID order, although Read accepts any order.
				if (MailChangeList != null && __isset.MailChangeList && MailChangeList.Count != 0) {
					field.Name = "MailChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 11;
					oprot.WriteFieldBegin(field);
					{
						oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, MailChangeList.Count));
						foreach (MailChangeBase _iter46 in MailChangeList)
						{
							_iter46.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				// The Stop marker must come after all fields, because Read on the other side
				// relies on it to end its field loop.
				oprot.WriteFieldStop();
				oprot.WriteStructEnd();
			}
			finally
			{
				// Balances the increment at the start, even if an element Write throws.
				oprot.DecrementRecursionDepth();
			}
		}

	}

}
