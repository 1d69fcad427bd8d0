/*
 * Holds a result code followed by eight optional lists of change records, and serializes the whole
 * set over a Thrift protocol. The result is an enum carried as I32 under ID 1. IDs 2 to 9 each
 * hold a list of structs whose element type supplies its own Read and Write. Read fills whichever
 * fields arrive, building each list afresh and reading its elements one by one. Write emits the
 * result when flagged, and each list only when it is flagged, non-null and non-empty, in ID order.
 * A sender's empty list therefore reaches the receiver as a null list with its flag unset.
 */
namespace QuavaRix {
	using System;
	using System.Collections.Generic;
	using Thrift;
	using Thrift.Collections;
	using Thrift.Protocol;
	using Thrift.Transport;
	
	
	public class DwellerOrderCollectAck : AckBase, TBase
	{

		/// <summary>
		/// Result is kept as the enum type but travels as its int value.
		/// </summary>
		private DwellerOrderResult _Result;

		public DwellerOrderResult Result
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

		/// <summary>
		/// Each list getter returns the stored reference itself, so a caller who adds to it after
		/// assignment changes what Write will send. Only the setter raises the flag.
		/// </summary>
		private List<DwellerOrderChangeBase> _DwellerOrderChangeList;

		public List<DwellerOrderChangeBase> DwellerOrderChangeList
		{
			get
			{
				return _DwellerOrderChangeList;
			}
			set
			{
				__isset.DwellerOrderChangeList = true;
				this._DwellerOrderChangeList = value;
			}
		}

		private List<BarnChangeBase> _BarnChangeList;

		public List<BarnChangeBase> BarnChangeList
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

		private List<SiloChangeBase> _SiloChangeList;

		public List<SiloChangeBase> SiloChangeList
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

		private List<FurnitureChangeBase> _FurnitureChangeList;

		public List<FurnitureChangeBase> FurnitureChangeList
		{
			get
			{
				return _FurnitureChangeList;
			}
			set
			{
				__isset.FurnitureChangeList = true;
				this._FurnitureChangeList = value;
			}
		}

		private List<TicketChangeBase> _TicketChangeList;

		public List<TicketChangeBase> TicketChangeList
		{
			get
			{
				return _TicketChangeList;
			}
			set
			{
				__isset.TicketChangeList = true;
				this._TicketChangeList = value;
			}
		}

		private List<ArtifactChangeBase> _ArtifactChangeList;

		public List<ArtifactChangeBase> ArtifactChangeList
		{
			get
			{
				return _ArtifactChangeList;
			}
			set
			{
				__isset.ArtifactChangeList = true;
				this._ArtifactChangeList = value;
			}
		}

		private List<ClothBagChangeBase> _ClothBagChangeList;

		public List<ClothBagChangeBase> ClothBagChangeList
		{
			get
			{
				return _ClothBagChangeList;
			}
			set
			{
				__isset.ClothBagChangeList = true;
				this._ClothBagChangeList = value;
			}
		}

		private List<MailChangeBase> _MailChangeList;

		public List<MailChangeBase> MailChangeList
		{
			get
			{
				return _MailChangeList;
			}
			set
			{
				__isset.MailChangeList = true;
				this._MailChangeList = value;
			}
		}


		/// <summary>
		/// Reads fields in whatever order the stream gives them. For each ID the expected wire type
		/// is checked first. A mismatch, or any ID outside 1 to 9, is skipped whole with
		/// TProtocolUtil.Skip so the stream stays aligned for the next field. Members missing from
		/// the input keep their prior state.
		/// </summary>
		public void Read (TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				TField field;
				ip.ReadStructBegin();
				while (true)
				{
					field = ip.ReadFieldBegin();
					if (field.Type == TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == TType.I32) {
								// The cast accepts any int, including one with no named member in
								// DwellerOrderResult, so an unfamiliar code is stored as it is
								// rather than rejected.
								Result = (DwellerOrderResult)ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.List) {
								{
									// The list header gives the element count. With a count of 3,
									// the loop creates, reads and appends three
									// DwellerOrderChangeBase objects, each reading its own nested
									// struct up to that struct's stop marker. A new list replaces
									// any previous one, even when this field appears twice.
									DwellerOrderChangeList = new List<DwellerOrderChangeBase>();
									TList _list243 = ip.ReadListBegin();
									for( int _i244 = 0; _i244 < _list243.Count; ++_i244)
									{
										DwellerOrderChangeBase _elem245 = new DwellerOrderChangeBase();
										_elem245.Read(ip);
										DwellerOrderChangeList.Add(_elem245);
									}
									ip.ReadListEnd();
								}
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == TType.List) {
								{
									// This follows the same pattern as field 2, with each
									// element's layout defined by BarnChangeBase.Read.
									BarnChangeList = new List<BarnChangeBase>();
									TList _list246 = ip.ReadListBegin();
									for( int _i247 = 0; _i247 < _list246.Count; ++_i247)
									{
										BarnChangeBase _elem248 = new BarnChangeBase();
										_elem248.Read(ip);
										BarnChangeList.Add(_elem248);
									}
									ip.ReadListEnd();
								}
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == TType.List) {
								{
									SiloChangeList = new List<SiloChangeBase>();
									TList _list249 = ip.ReadListBegin();
									for( int _i250 = 0; _i250 < _list249.Count; ++_i250)
									{
										SiloChangeBase _elem251 = new SiloChangeBase();
										_elem251.Read(ip);
										SiloChangeList.Add(_elem251);
									}
									ip.ReadListEnd();
								}
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == TType.List) {
								{
									FurnitureChangeList = new List<FurnitureChangeBase>();
									TList _list252 = ip.ReadListBegin();
									for( int _i253 = 0; _i253 < _list252.Count; ++_i253)
									{
										FurnitureChangeBase _elem254 = new FurnitureChangeBase();
										_elem254.Read(ip);
										FurnitureChangeList.Add(_elem254);
									}
									ip.ReadListEnd();
								}
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							if (field.Type == TType.List) {
								{
									TicketChangeList = new List<TicketChangeBase>();
									TList _list255 = ip.ReadListBegin();
									for( int _i256 = 0; _i256 < _list255.Count; ++_i256)
									{
										TicketChangeBase _elem257 = new TicketChangeBase();
										_elem257.Read(ip);
										TicketChangeList.Add(_elem257);
									}
									ip.ReadListEnd();
								}
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 7:
							if (field.Type == TType.List) {
								{
									ArtifactChangeList = new List<ArtifactChangeBase>();
									TList _list258 = ip.ReadListBegin();
									for( int _i259 = 0; _i259 < _list258.Count; ++_i259)
									{
										ArtifactChangeBase _elem260 = new ArtifactChangeBase();
										_elem260.Read(ip);
										ArtifactChangeList.Add(_elem260);
									}
									ip.ReadListEnd();
								}
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 8:
							if (field.Type == TType.List) {
								{
									ClothBagChangeList = new List<ClothBagChangeBase>();
									TList _list261 = ip.ReadListBegin();
									for( int _i262 = 0; _i262 < _list261.Count; ++_i262)
									{
										ClothBagChangeBase _elem263 = new ClothBagChangeBase();
										_elem263.Read(ip);
										ClothBagChangeList.Add(_elem263);
									}
									ip.ReadListEnd();
								}
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 9:
							if (field.Type == TType.List) {
								{
									// ID 9 is the last known ID; anything higher goes to the
									// default branch below.
									MailChangeList = new List<MailChangeBase>();
									TList _list264 = ip.ReadListBegin();
									for( int _i265 = 0; _i265 < _list264.Count; ++_i265)
									{
										MailChangeBase _elem266 = new MailChangeBase();
										_elem266.Read(ip);
										MailChangeList.Add(_elem266);
									}
									ip.ReadListEnd();
								}
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						default: 
							// Skipping reads past the whole value, including nested structs or
							// lists, so extra fields from a peer do not break parsing.
							TProtocolUtil.Skip(ip, field.Type);
							break;
					}
					// ReadFieldEnd closes each field, whether it was read or skipped, before the
					// next header is read.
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
		/// Writes fields strictly in ID order 1 to 9. The same protocol object is passed to every
		/// nested element Write, so each element's output lands inline inside its list.
		/// </summary>
		public void Write(TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("DwellerOrderCollectAck");
				op.WriteStructBegin(struc);
				TField field = new TField();
				// Result is guarded only by its flag, since an enum cannot be null. An instance
				// whose Result was never set sends no field 1 at all.
				if (__isset.Result) {
					field.Name = "Result";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32((int)Result);
					op.WriteFieldEnd();
				}
				// All three conditions matter: a null list cannot give a Count, an unset flag
				// means the caller never assigned it, and an empty list is dropped. For example, a
				// list of 2 changes writes a header with type Struct and count 2, then two nested
				// structs.
				if (DwellerOrderChangeList != null && __isset.DwellerOrderChangeList && DwellerOrderChangeList.Count != 0) {
					field.Name = "DwellerOrderChangeList";
					field.Type = TType.List;
					field.ID = 2;
					op.WriteFieldBegin(field);
					{
						// The header count is taken before the loop, so the list must not change
						// size during Write. Otherwise the count and the elements written would
						// disagree.
						op.WriteListBegin(new TList(TType.Struct, DwellerOrderChangeList.Count));
						foreach (DwellerOrderChangeBase _iter267 in DwellerOrderChangeList)
						{
							_iter267.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				// Fields 3 to 9 repeat the same guard and header-then-elements layout, each with
				// its own element type.
				if (BarnChangeList != null && __isset.BarnChangeList && BarnChangeList.Count != 0) {
					field.Name = "BarnChangeList";
					field.Type = TType.List;
					field.ID = 3;
					op.WriteFieldBegin(field);
					{
						op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
						foreach (BarnChangeBase _iter268 in BarnChangeList)
						{
							_iter268.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (SiloChangeList != null && __isset.SiloChangeList && SiloChangeList.Count != 0) {
					field.Name = "SiloChangeList";
					field.Type = TType.List;
					field.ID = 4;
					op.WriteFieldBegin(field);
					{
						op.WriteListBegin(new TList(TType.Struct, SiloChangeList.Count));
						foreach (SiloChangeBase _iter269 in SiloChangeList)
						{
							_iter269.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (FurnitureChangeList != null && __isset.FurnitureChangeList && FurnitureChangeList.Count != 0) {
					field.Name = "FurnitureChangeList";
					field.Type = TType.List;
					field.ID = 5;
					op.WriteFieldBegin(field);
					{
						op.WriteListBegin(new TList(TType.Struct, FurnitureChangeList.Count));
						foreach (FurnitureChangeBase _iter270 in FurnitureChangeList)
						{
							_iter270.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (TicketChangeList != null && __isset.TicketChangeList && TicketChangeList.Count != 0) {
					field.Name = "TicketChangeList";
					field.Type = TType.List;
					field.ID = 6;
					op.WriteFieldBegin(field);
					{
						op.WriteListBegin(new TList(TType.Struct, TicketChangeList.Count));
						foreach (TicketChangeBase _iter271 in TicketChangeList)
						{
							_iter271.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (ArtifactChangeList != null && __isset.ArtifactChangeList && ArtifactChangeList.Count != 0) {
					field.Name = "ArtifactChangeList";
					field.Type = TType.List;
					field.ID = 7;
					op.WriteFieldBegin(field);
					{
						op.WriteListBegin(new TList(TType.Struct, ArtifactChangeList.Count));
						foreach (ArtifactChangeBase _iter272 in ArtifactChangeList)
						{
							_iter272.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (ClothBagChangeList != null && __isset.ClothBagChangeList && ClothBagChangeList.Count != 0) {
					field.Name = "ClothBagChangeList";
					field.Type = TType.List;
					field.ID = 8;
					op.WriteFieldBegin(field);
					{
						op.WriteListBegin(new TList(TType.Struct, ClothBagChangeList.Count));
						foreach (ClothBagChangeBase _iter273 in ClothBagChangeList)
						{
							_iter273.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (MailChangeList != null && __isset.MailChangeList && MailChangeList.Count != 0) {
					field.Name = "MailChangeList";
					field.Type = TType.List;
					field.ID = 9;
					op.WriteFieldBegin(field);
					{
						op.WriteListBegin(new TList(TType.Struct, MailChangeList.Count));
						foreach (MailChangeBase _iter274 in MailChangeList)
						{
							_iter274.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				// The stop marker ends the struct, and Read relies on it to leave its field loop.
				// It is written even when every field was left out.
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}

		/// <summary>
		/// There is one flag per member, all false on construction. Only the setters raise them,
		/// and nothing here lowers them again.
		/// </summary>
		struct Isset {
			public bool Result;
			public bool DwellerOrderChangeList;
			public bool BarnChangeList;
			public bool SiloChangeList;
			public bool FurnitureChangeList;
			public bool TicketChangeList;
			public bool ArtifactChangeList;
			public bool ClothBagChangeList;
			public bool MailChangeList;
		}
		Isset __isset;

	}

}
