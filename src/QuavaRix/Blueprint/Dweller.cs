/*
 * Holds one dweller record of eleven scalar values and a list of integers, and moves it to and
 * from a Thrift protocol stream. Every setter raises a flag in __isset, Read assigns through the
 * setters, and Write emits only flagged values in ascending field ID order, ending with a Stop
 * marker. Enum values travel as I32 and the list as a list of I32, so the record round-trips field
 * by field.
 */
namespace QuavaRix.Blueprint
{
	public class Dweller : Thrift.Protocol.TBase
	{
		private int _ID;
		private int _GroupID;
		private DwellerGradeType _Grade;
		private int _TicketID;
		private int _TicketAmount;
		private DwellerBoostType _BoostType;
		private int _BoostPml;
		private int _MissionID1;
		private int _MissionID2;
		private int _MissionID3;
		private int _DwellerOrderSlotCount;
		/// <summary>
		/// Stays null until assigned; Read replaces it with a new list whenever field 12 arrives as
		/// a list.
		/// </summary>
		private System.Collections.Generic.List<int> _DwellerOrderStuff;

		public Dweller() {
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

		public int GroupID
		{
			get
			{
				return _GroupID;
			}
			set
			{
				__isset.GroupID = true;
				this._GroupID = value;
			}
		}

		public DwellerGradeType Grade
		{
			get
			{
				return _Grade;
			}
			set
			{
				__isset.Grade = true;
				this._Grade = value;
			}
		}

		public int TicketID
		{
			get
			{
				return _TicketID;
			}
			set
			{
				__isset.TicketID = true;
				this._TicketID = value;
			}
		}

		public int TicketAmount
		{
			get
			{
				return _TicketAmount;
			}
			set
			{
				__isset.TicketAmount = true;
				this._TicketAmount = value;
			}
		}

		public DwellerBoostType BoostType
		{
			get
			{
				return _BoostType;
			}
			set
			{
				__isset.BoostType = true;
				this._BoostType = value;
			}
		}

		public int BoostPml
		{
			get
			{
				return _BoostPml;
			}
			set
			{
				__isset.BoostPml = true;
				this._BoostPml = value;
			}
		}

		public int MissionID1
		{
			get
			{
				return _MissionID1;
			}
			set
			{
				__isset.MissionID1 = true;
				this._MissionID1 = value;
			}
		}

		public int MissionID2
		{
			get
			{
				return _MissionID2;
			}
			set
			{
				__isset.MissionID2 = true;
				this._MissionID2 = value;
			}
		}

		public int MissionID3
		{
			get
			{
				return _MissionID3;
			}
			set
			{
				__isset.MissionID3 = true;
				this._MissionID3 = value;
			}
		}

		public int DwellerOrderSlotCount
		{
			get
			{
				return _DwellerOrderSlotCount;
			}
			set
			{
				__isset.DwellerOrderSlotCount = true;
				this._DwellerOrderSlotCount = value;
			}
		}

		/// <summary>
		/// The setter stores the given list by reference, so later changes the caller makes to that
		/// list show up in what Write emits.
		/// </summary>
		public System.Collections.Generic.List<int> DwellerOrderStuff
		{
			get
			{
				return _DwellerOrderStuff;
			}
			set
			{
				__isset.DwellerOrderStuff = true;
				this._DwellerOrderStuff = value;
			}
		}


		/// <summary>
		/// Presence flags, all false on a new instance. Only the setters touch them and none is
		/// ever cleared, so a zero assigned to, say, MissionID2 is still written as field 9 with
		/// value 0.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool GroupID;
			public bool Grade;
			public bool TicketID;
			public bool TicketAmount;
			public bool BoostType;
			public bool BoostPml;
			public bool MissionID1;
			public bool MissionID2;
			public bool MissionID3;
			public bool DwellerOrderSlotCount;
			public bool DwellerOrderStuff;
		}

		/// <summary>
		/// Loops over fields until Stop, dispatching on field ID. The order on the wire does not
		/// matter, and when an ID appears twice, the later value wins through the setter.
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
							if (field.Type == Thrift.Protocol.TType.I32) {
								ID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.I32) {
								GroupID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.I32) {
								// Casting the read int to DwellerGradeType keeps any number,
								// including ones that match no named member.
								Grade = (DwellerGradeType)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.I32) {
								TicketID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.I32) {
								TicketAmount = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							if (field.Type == Thrift.Protocol.TType.I32) {
								BoostType = (DwellerBoostType)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 7:
							if (field.Type == Thrift.Protocol.TType.I32) {
								BoostPml = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 8:
							if (field.Type == Thrift.Protocol.TType.I32) {
								MissionID1 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 9:
							if (field.Type == Thrift.Protocol.TType.I32) {
								MissionID2 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 10:
							if (field.Type == Thrift.Protocol.TType.I32) {
								MissionID3 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 11:
							if (field.Type == Thrift.Protocol.TType.I32) {
								DwellerOrderSlotCount = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 12:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									// A fresh list is made before the header is read, so a
									// repeated field 12 replaces the list rather than appending to
									// it. A list with count 0 yields an empty, flagged list
									// instead of null.
									DwellerOrderStuff = new System.Collections.Generic.List<int>();
									Thrift.Protocol.TList _list1 = ip.ReadListBegin();
									// Reads exactly the count given in the list header; for a
									// header of count 3 followed by 10, 20, 30, the list becomes
									// [10, 20, 30] in wire order.
									for( int _i2 = 0; _i2 < _list1.Count; ++_i2)
									{
										int _elem3;
										_elem3 = ip.ReadI32();
										DwellerOrderStuff.Add(_elem3);
									}
									ip.ReadListEnd();
								}
							} else { 
								// A field 12 of any other type is skipped, leaving
								// DwellerOrderStuff as it was, which is null on a new instance.
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							break;
					}
					// Called for every field, including skipped ones, so the protocol's field
					// framing stays in step.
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
		/// Emits flagged values in field ID order 1 to 12. For example, with only ID = 5 and Grade
		/// set, the stream holds field 1 as I32 5, field 3 as the grade's int, then Stop.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Dweller");
				op.WriteStructBegin(struc);
				// One TField instance is reused for every field; each block sets Name, Type and ID
				// before WriteFieldBegin.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				if (__isset.GroupID) {
					field.Name = "GroupID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32(GroupID);
					op.WriteFieldEnd();
				}
				if (__isset.Grade) {
					field.Name = "Grade";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI32((int)Grade);
					op.WriteFieldEnd();
				}
				if (__isset.TicketID) {
					field.Name = "TicketID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteI32(TicketID);
					op.WriteFieldEnd();
				}
				if (__isset.TicketAmount) {
					field.Name = "TicketAmount";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 5;
					op.WriteFieldBegin(field);
					op.WriteI32(TicketAmount);
					op.WriteFieldEnd();
				}
				if (__isset.BoostType) {
					field.Name = "BoostType";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 6;
					op.WriteFieldBegin(field);
					op.WriteI32((int)BoostType);
					op.WriteFieldEnd();
				}
				if (__isset.BoostPml) {
					field.Name = "BoostPml";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 7;
					op.WriteFieldBegin(field);
					op.WriteI32(BoostPml);
					op.WriteFieldEnd();
				}
				if (__isset.MissionID1) {
					field.Name = "MissionID1";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 8;
					op.WriteFieldBegin(field);
					op.WriteI32(MissionID1);
					op.WriteFieldEnd();
				}
				if (__isset.MissionID2) {
					field.Name = "MissionID2";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 9;
					op.WriteFieldBegin(field);
					op.WriteI32(MissionID2);
					op.WriteFieldEnd();
				}
				if (__isset.MissionID3) {
					field.Name = "MissionID3";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 10;
					op.WriteFieldBegin(field);
					op.WriteI32(MissionID3);
					op.WriteFieldEnd();
				}
				if (__isset.DwellerOrderSlotCount) {
					field.Name = "DwellerOrderSlotCount";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 11;
					op.WriteFieldBegin(field);
					op.WriteI32(DwellerOrderSlotCount);
					op.WriteFieldEnd();
				}
				// The list needs a non-null value as well as the flag. An empty list is still
				// written, as a header with count 0 and no elements.
				if (DwellerOrderStuff != null && __isset.DwellerOrderStuff) {
					field.Name = "DwellerOrderStuff";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 12;
					op.WriteFieldBegin(field);
					{
						// The header takes Count before the loop writes the elements, so the
						// number written and the number Read expects agree only if the list is not
						// changed in the meantime.
						op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.I32, DwellerOrderStuff.Count));
						foreach (int _iter4 in DwellerOrderStuff)
						{
							op.WriteI32(_iter4);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				// The Stop marker ends the reader's loop; without it, Read would keep reading
				// field headers past this struct.
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				// Released in finally so that the depth count taken at the start stays balanced
				// even when a write throws.
				op.DecrementRecursionDepth();
			}
		}

	}

}
