/*
 * Carries the answer to a road shop purchase: a result code plus ten lists of change records, each
 * list holding its own element type. Read fills the object from a Thrift protocol, and Write emits
 * it to one. Every property setter raises a matching flag in __isset, and Write checks those
 * flags, so a value is only sent if it was assigned through its property, either by caller code or
 * by Read. Read matches fields by ID until the stop marker and hands each list element to that
 * element's own Read. Write emits fields in ascending ID order, and an empty or null list is never
 * written, so a receiver sees that list as null.
 */
using System.Collections.Generic;

namespace QuavaRix
{
	/// <summary>
	/// Field IDs 1 to 11 are fixed in both the Read switch and the Write blocks, so the two must
	/// change together, or the other side will skip the field or place it under the wrong property.
	/// </summary>
	public class NpcTownRoadShopItemBuyAck : AckBase, Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
	{
		/// <summary>
		/// Stored as the enum but carried on the wire as a 32-bit integer; a C# enum cast does not
		/// check that the number matches a named member, so any value the sender writes is kept.
		/// </summary>
		private NpcTownRoadShopResult _Result;
		/// <summary>
		/// Each list starts null and stays null unless it is assigned or read; Write treats null
		/// and empty alike by writing nothing for the field.
		/// </summary>
		private List<NpcTownRoadShopChangeBase> _NpcTownRoadShopChangeList;
		private List<AvatarMoneyChangeBase> _MoneyChangeList;
		private List<FurnitureChangeBase> _FurnitureChangeList;
		private List<ArtifactChangeBase> _ArtifactChangeList;
		private List<BingoChangeBase> _BingoChangeList;
		private List<BarnChangeBase> _BarnChangeList;
		private List<SiloChangeBase> _SiloChangeList;
		private List<SpecialtyChangeBase> _SpecialtyChangeList;
		private List<TicketChangeBase> _TicketChangeList;
		private List<ClothBagChangeBase> _ClothBagChangeList;

		/// <summary>
		/// One flag per field, all false on construction. A flag is raised by its property setter
		/// and no code here clears it, so assigning null still leaves the flag true.
		/// </summary>
		private NpcTownRoadShopItemBuyAck.Isset __isset;
		private struct Isset
		{
			public bool Result;
			public bool NpcTownRoadShopChangeList;
			public bool MoneyChangeList;
			public bool FurnitureChangeList;
			public bool ArtifactChangeList;
			public bool BingoChangeList;
			public bool BarnChangeList;
			public bool SiloChangeList;
			public bool SpecialtyChangeList;
			public bool TicketChangeList;
			public bool ClothBagChangeList;
		}
		
		public NpcTownRoadShopItemBuyAck() {
		}
		
		/// <summary>
		/// Unlike the list fields, Result is written whenever its flag is set, even when it holds
		/// the enum's zero value.
		/// </summary>
		public NpcTownRoadShopResult Result
		{
			get
			{
				return _Result;
			}
			set
			{
				// Any assignment, including one made by Read, marks Result for output on the next
				// Write.
				__isset.Result = true;
				this._Result = value;
			}
		}
		
		/// <summary>
		/// The list properties below all follow this pattern: the getter returns the stored
		/// reference, so elements added to the returned list appear in the next Write without
		/// touching the flag again.
		/// </summary>
		public List<NpcTownRoadShopChangeBase> NpcTownRoadShopChangeList
		{
			get
			{
				return this._NpcTownRoadShopChangeList;
			}
			set
			{
				__isset.NpcTownRoadShopChangeList = true;
				this._NpcTownRoadShopChangeList = value;
			}
		}
		
		public List<AvatarMoneyChangeBase> MoneyChangeList
		{
			get
			{
				return this._MoneyChangeList;
			}
			set
			{
				__isset.MoneyChangeList = true;
				this._MoneyChangeList = value;
			}
		}
		
		public List<FurnitureChangeBase> FurnitureChangeList
		{
			get
			{
				return this._FurnitureChangeList;
			}
			set
			{
				__isset.FurnitureChangeList = true;
				this._FurnitureChangeList = value;
			}
		}
		
		public List<ArtifactChangeBase> ArtifactChangeList
		{
			get
			{
				return this._ArtifactChangeList;
			}
			set
			{
				__isset.ArtifactChangeList = true;
				this._ArtifactChangeList = value;
			}
		}
		
		public List<BingoChangeBase> BingoChangeList
		{
			get
			{
				return this._BingoChangeList;
			}
			set
			{
				__isset.BingoChangeList = true;
				this._BingoChangeList = value;
			}
		}
		
		public List<BarnChangeBase> BarnChangeList
		{
			get
			{
				return this._BarnChangeList;
			}
			set
			{
				__isset.BarnChangeList = true;
				this._BarnChangeList = value;
			}
		}
		
		public List<SiloChangeBase> SiloChangeList
		{
			get
			{
				return this._SiloChangeList;
			}
			set
			{
				__isset.SiloChangeList = true;
				this._SiloChangeList = value;
			}
		}
		
		public List<SpecialtyChangeBase> SpecialtyChangeList
		{
			get
			{
				return this._SpecialtyChangeList;
			}
			set
			{
				__isset.SpecialtyChangeList = true;
				this._SpecialtyChangeList = value;
			}
		}
		
		public List<TicketChangeBase> TicketChangeList
		{
			get
			{
				return this._TicketChangeList;
			}
			set
			{
				__isset.TicketChangeList = true;
				this._TicketChangeList = value;
			}
		}
		
		public List<ClothBagChangeBase> ClothBagChangeList
		{
			get
			{
				return this._ClothBagChangeList;
			}
			set
			{
				__isset.ClothBagChangeList = true;
				this._ClothBagChangeList = value;
			}
		}
		
		/// <summary>
		/// Fills this instance from iprot. Fields absent from the stream keep whatever value and
		/// flag they already had, so reading into a reused instance can mix earlier data with new
		/// data.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			// Raises the protocol's nesting count, which lets the Thrift library bound how deeply
			// structs may nest; the finally block lowers it again even when reading throws.
			iprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				iprot.ReadStructBegin();
				// Runs once per field header until the stop marker; fields may arrive in any order
				// because each is matched by ID, not by position.
				while (true)
				{
					field = iprot.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) {
						break;
					}
					switch (field.ID)
					{
						case 1:
							// A field with ID 1 but another wire type is skipped rather than read,
							// so Result keeps its earlier value and flag.
							if (field.Type == Thrift.Protocol.TType.I32) {
								Result = (NpcTownRoadShopResult)iprot.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									// Each list field gets a new list that replaces any earlier
									// one; if ID 2 appears twice in a stream, only the last
									// occurrence survives.
									NpcTownRoadShopChangeList = new List<NpcTownRoadShopChangeBase>();
									// The count in the list header drives the loop; for example, a
									// count of 3 reads exactly three elements, each consuming one
									// nested struct from the stream.
									Thrift.Protocol.TList _list2 = iprot.ReadListBegin();
									for( int _i3 = 0; _i3 < _list2.Count; ++_i3)
									{
										// Each element's Read consumes that element's fields up to
										// its own stop marker, which leaves the stream positioned
										// at the next element.
										NpcTownRoadShopChangeBase _elem4 = new NpcTownRoadShopChangeBase();
										_elem4.Read(iprot);
										NpcTownRoadShopChangeList.Add(_elem4);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						// Fields 3 through 11 repeat the pattern of field 2 with their own element
						// types. For example, an ID 4 field that arrives as I32 instead of List is
						// skipped, and FurnitureChangeList stays null if it was never set before.
						case 3:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									MoneyChangeList = new List<AvatarMoneyChangeBase>();
									Thrift.Protocol.TList _list5 = iprot.ReadListBegin();
									for( int _i6 = 0; _i6 < _list5.Count; ++_i6)
									{
										AvatarMoneyChangeBase _elem7 = new AvatarMoneyChangeBase();
										_elem7.Read(iprot);
										MoneyChangeList.Add(_elem7);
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
									FurnitureChangeList = new List<FurnitureChangeBase>();
									Thrift.Protocol.TList _list8 = iprot.ReadListBegin();
									for( int _i9 = 0; _i9 < _list8.Count; ++_i9)
									{
										FurnitureChangeBase _elem10 = new FurnitureChangeBase();
										_elem10.Read(iprot);
										FurnitureChangeList.Add(_elem10);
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
									ArtifactChangeList = new List<ArtifactChangeBase>();
									Thrift.Protocol.TList _list11 = iprot.ReadListBegin();
									for( int _i12 = 0; _i12 < _list11.Count; ++_i12)
									{
										ArtifactChangeBase _elem13 = new ArtifactChangeBase();
										_elem13.Read(iprot);
										ArtifactChangeList.Add(_elem13);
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
									BingoChangeList = new List<BingoChangeBase>();
									Thrift.Protocol.TList _list14 = iprot.ReadListBegin();
									for( int _i15 = 0; _i15 < _list14.Count; ++_i15)
									{
										BingoChangeBase _elem16 = new BingoChangeBase();
										_elem16.Read(iprot);
										BingoChangeList.Add(_elem16);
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
									BarnChangeList = new List<BarnChangeBase>();
									Thrift.Protocol.TList _list17 = iprot.ReadListBegin();
									for( int _i18 = 0; _i18 < _list17.Count; ++_i18)
									{
										BarnChangeBase _elem19 = new BarnChangeBase();
										_elem19.Read(iprot);
										BarnChangeList.Add(_elem19);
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
									SiloChangeList = new List<SiloChangeBase>();
									Thrift.Protocol.TList _list20 = iprot.ReadListBegin();
									for( int _i21 = 0; _i21 < _list20.Count; ++_i21)
									{
										SiloChangeBase _elem22 = new SiloChangeBase();
										_elem22.Read(iprot);
										SiloChangeList.Add(_elem22);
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
									SpecialtyChangeList = new List<SpecialtyChangeBase>();
									Thrift.Protocol.TList _list23 = iprot.ReadListBegin();
									for( int _i24 = 0; _i24 < _list23.Count; ++_i24)
									{
										SpecialtyChangeBase _elem25 = new SpecialtyChangeBase();
										_elem25.Read(iprot);
										SpecialtyChangeList.Add(_elem25);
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
									TicketChangeList = new List<TicketChangeBase>();
									Thrift.Protocol.TList _list26 = iprot.ReadListBegin();
									for( int _i27 = 0; _i27 < _list26.Count; ++_i27)
									{
										TicketChangeBase _elem28 = new TicketChangeBase();
										_elem28.Read(iprot);
										TicketChangeList.Add(_elem28);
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
									ClothBagChangeList = new List<ClothBagChangeBase>();
									Thrift.Protocol.TList _list29 = iprot.ReadListBegin();
									for( int _i30 = 0; _i30 < _list29.Count; ++_i30)
									{
										ClothBagChangeBase _elem31 = new ClothBagChangeBase();
										_elem31.Read(iprot);
										ClothBagChangeList.Add(_elem31);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						// Unknown IDs are skipped whole, so a stream carrying extra fields can
						// still be read.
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
		/// Emits the flagged fields in ascending ID order, then a stop marker. The lists must not
		/// be modified while Write enumerates them, because a List enumerator throws when its list
		/// changes during the loop.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol oprot) {
			oprot.IncrementRecursionDepth();
			try
			{
				// Read matches fields by ID, not by name, so this struct name and the field names
				// below do not affect how the other side assigns values.
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("NpcTownRoadShopItemBuyAck");
				oprot.WriteStructBegin(struc);
				// A single TField is reused for every field. Each block overwrites Name, Type and
				// ID before WriteFieldBegin, so any new block must set all three.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				// Only the flag is checked, so an assigned Result of any value, including zero, is
				// written, and an unassigned Result is left out.
				if (__isset.Result) {
					field.Name = "Result";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					oprot.WriteI32((int)Result);
					oprot.WriteFieldEnd();
				}
				// A list is written only if it is non-null, flagged and non-empty. The null check
				// comes first so Count is never read on a null list. Because an empty list is
				// omitted, the receiver's Read never sees ID 2 and its property stays null rather
				// than becoming empty.
				if (NpcTownRoadShopChangeList != null && __isset.NpcTownRoadShopChangeList && NpcTownRoadShopChangeList.Count != 0) {
					field.Name = "NpcTownRoadShopChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 2;
					oprot.WriteFieldBegin(field);
					{
						// The header declares element type Struct and the current count; with two
						// entries, for example, this writes the header (Struct, 2) followed by two
						// nested structs, and the reader's loop runs exactly twice.
						oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, NpcTownRoadShopChangeList.Count));
						foreach (NpcTownRoadShopChangeBase _iter32 in NpcTownRoadShopChangeList)
						{
							// Entries must not be null, because Write is called on each one
							// directly.
							_iter32.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				// Fields 3 to 11 follow the same rule as field 2 (non-null, flagged and
				// non-empty), each with its own ID and element type.
				if (MoneyChangeList != null && __isset.MoneyChangeList && MoneyChangeList.Count != 0) {
					field.Name = "MoneyChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 3;
					oprot.WriteFieldBegin(field);
					{
						oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, MoneyChangeList.Count));
						foreach (AvatarMoneyChangeBase _iter33 in MoneyChangeList)
						{
							_iter33.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				if (FurnitureChangeList != null && __isset.FurnitureChangeList && FurnitureChangeList.Count != 0) {
					field.Name = "FurnitureChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 4;
					oprot.WriteFieldBegin(field);
					{
						oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, FurnitureChangeList.Count));
						foreach (FurnitureChangeBase _iter34 in FurnitureChangeList)
						{
							_iter34.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				if (ArtifactChangeList != null && __isset.ArtifactChangeList && ArtifactChangeList.Count != 0) {
					field.Name = "ArtifactChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 5;
					oprot.WriteFieldBegin(field);
					{
						oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, ArtifactChangeList.Count));
						foreach (ArtifactChangeBase _iter35 in ArtifactChangeList)
						{
							_iter35.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				if (BingoChangeList != null && __isset.BingoChangeList && BingoChangeList.Count != 0) {
					field.Name = "BingoChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 6;
					oprot.WriteFieldBegin(field);
					{
						oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, BingoChangeList.Count));
						foreach (BingoChangeBase _iter36 in BingoChangeList)
						{
							_iter36.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				if (BarnChangeList != null && __isset.BarnChangeList && BarnChangeList.Count != 0) {
					field.Name = "BarnChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 7;
					oprot.WriteFieldBegin(field);
					{
						oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, BarnChangeList.Count));
						foreach (BarnChangeBase _iter37 in BarnChangeList)
						{
							_iter37.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				if (SiloChangeList != null && __isset.SiloChangeList && SiloChangeList.Count != 0) {
					field.Name = "SiloChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 8;
					oprot.WriteFieldBegin(field);
					{
						oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, SiloChangeList.Count));
						foreach (SiloChangeBase _iter38 in SiloChangeList)
						{
							_iter38.Write(oprot);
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
						foreach (SpecialtyChangeBase _iter39 in SpecialtyChangeList)
						{
							_iter39.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				if (TicketChangeList != null && __isset.TicketChangeList && TicketChangeList.Count != 0) {
					field.Name = "TicketChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 10;
					oprot.WriteFieldBegin(field);
					{
						oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, TicketChangeList.Count));
						foreach (TicketChangeBase _iter40 in TicketChangeList)
						{
							_iter40.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				if (ClothBagChangeList != null && __isset.ClothBagChangeList && ClothBagChangeList.Count != 0) {
					field.Name = "ClothBagChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 11;
					oprot.WriteFieldBegin(field);
					{
						oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, ClothBagChangeList.Count));
						foreach (ClothBagChangeBase _iter41 in ClothBagChangeList)
						{
							_iter41.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				// The stop marker is what ends the field loop in the reader's Read.
				oprot.WriteFieldStop();
				oprot.WriteStructEnd();
			}
			finally
			{
				// Runs even if a nested Write throws, which keeps the protocol's depth count
				// balanced.
				oprot.DecrementRecursionDepth();
			}
		}
		
		
	}
}
