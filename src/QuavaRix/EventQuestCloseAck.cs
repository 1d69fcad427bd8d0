/*
 * Reply struct for the Thrift protocol, derived from AckBase. It carries a result code in field 1
 * and ten lists of change records in fields 2 to 11, in the order the list fields are declared.
 * Each property setter stores its value and raises the matching flag in __isset. Read fills the
 * object through those same setters, so a decoded instance flags exactly the fields that arrived.
 * Write emits only flagged fields, and for lists only non-null, non-empty ones. Read and Write
 * each bracket their work with the protocol's recursion depth counter.
 */
namespace QuavaRix
{
	// 목적 : 이벤트 임무 보상 받기 요청에 대한 응답 패킷
	public class EventQuestCloseAck : global::QuavaRix.AckBase, Thrift.Protocol.TBase
	{
		/// <summary>
		/// Result code sent as an I32 in field 1. It holds default(EventQuestResult) until it is
		/// assigned or read.
		/// </summary>
		private global::QuavaRix.EventQuestResult _Result;
		/// <summary>
		/// Each list field stays null until its setter runs. The ten lists map, in declaration
		/// order, to field IDs 2 through 11.
		/// </summary>
		private System.Collections.Generic.List<global::QuavaRix.AvatarMoneyChangeBase> _MoneyChangeList;
		private System.Collections.Generic.List<global::QuavaRix.AvatarLevelChangeBase> _LevelChangeList;
		private System.Collections.Generic.List<global::QuavaRix.FurnitureChangeBase> _FurnitureChangeList;
		private System.Collections.Generic.List<global::QuavaRix.ArtifactChangeBase> _ArtifactChangeList;
		private System.Collections.Generic.List<global::QuavaRix.BarnChangeBase> _BarnChangeList;
		private System.Collections.Generic.List<global::QuavaRix.SiloChangeBase> _SiloChangeList;
		private System.Collections.Generic.List<global::QuavaRix.TicketChangeBase> _TicketChangeList;
		private System.Collections.Generic.List<global::QuavaRix.FameChangeBase> _FameChangeList;
		private System.Collections.Generic.List<global::QuavaRix.ClothBagChangeBase> _ClothBagChangeList;
		private System.Collections.Generic.List<global::QuavaRix.MailChangeBase> _MailChangeList;
		/// <summary>
		/// One presence flag per field. Because Isset is a struct, all flags start false. Setters
		/// raise them, and nothing in this class lowers them again.
		/// </summary>
		private Isset __isset;
		
		
		/// <summary>
		/// Assigning marks Result present even when the value equals the default, so Write then
		/// emits field 1 carrying that value.
		/// </summary>
		public global::QuavaRix.EventQuestResult Result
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
		/// Assigning null or an empty list still raises the flag. Write also requires a non-null,
		/// non-empty list, so either assignment leaves field 2 off the wire. The nine list
		/// properties below behave the same way with their own flags.
		/// </summary>
		public System.Collections.Generic.List<global::QuavaRix.AvatarMoneyChangeBase> MoneyChangeList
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
		
		public System.Collections.Generic.List<global::QuavaRix.AvatarLevelChangeBase> LevelChangeList
		{
			get
			{
				return _LevelChangeList;
			}
			set
			{
				__isset.LevelChangeList = true;
				this._LevelChangeList = value;
			}
		}
		
		public System.Collections.Generic.List<global::QuavaRix.FurnitureChangeBase> FurnitureChangeList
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
		
		public System.Collections.Generic.List<global::QuavaRix.ArtifactChangeBase> ArtifactChangeList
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
		
		public System.Collections.Generic.List<global::QuavaRix.BarnChangeBase> BarnChangeList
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
		
		public System.Collections.Generic.List<global::QuavaRix.SiloChangeBase> SiloChangeList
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
		
		public System.Collections.Generic.List<global::QuavaRix.TicketChangeBase> TicketChangeList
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
		
		public System.Collections.Generic.List<global::QuavaRix.FameChangeBase> FameChangeList
		{
			get
			{
				return _FameChangeList;
			}
			set
			{
				__isset.FameChangeList = true;
				this._FameChangeList = value;
			}
		}
		
		public System.Collections.Generic.List<global::QuavaRix.ClothBagChangeBase> ClothBagChangeList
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
		
		public System.Collections.Generic.List<global::QuavaRix.MailChangeBase> MailChangeList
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
		/// Fills this object from the next struct on ip, field by field, in whatever order the
		/// fields arrive. Fields absent from the input keep whatever value and flag they held
		/// before, so a reused instance retains data from an earlier Read for any field the new
		/// message omits.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// Raised before any read so that nested struct reads count against the protocol's
			// depth limit. The finally block lowers it on every exit, including exceptions.
			ip.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				ip.ReadStructBegin();
				// Each pass handles exactly one field header. Only a Stop marker ends the loop.
				while (true)
				{
					field = ip.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					// Dispatch uses the numeric field ID alone. Field names are not consulted.
					switch (field.ID)
					{
						case 1:
							// A field 1 whose wire type is not I32 is skipped instead of being
							// misread, leaving Result and its flag unchanged.
							if (field.Type == Thrift.Protocol.TType.I32) {
								// The cast accepts any 32-bit value, including values with no
								// named EventQuestResult member.
								Result = (global::QuavaRix.EventQuestResult)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									// A fresh list replaces any earlier one, so if field 2 appears
									// twice only the last occurrence's elements remain. A header
									// count of zero still yields an empty list with its flag
									// raised.
									MoneyChangeList = new System.Collections.Generic.List<global::QuavaRix.AvatarMoneyChangeBase>();
									Thrift.Protocol.TList _list169 = ip.ReadListBegin();
									// Reads exactly Count elements. For example, a header count of
									// 3 runs the body for indexes 0, 1 and 2, and each new element
									// decodes its own struct from ip.
									for( int _i170 = 0; _i170 < _list169.Count; ++_i170)
									{
										global::QuavaRix.AvatarMoneyChangeBase _elem171;
										_elem171 = new global::QuavaRix.AvatarMoneyChangeBase();
										_elem171.Read(ip);
										MoneyChangeList.Add(_elem171);
									}
									// Must follow the loop so the list terminator is consumed
									// before ReadFieldEnd.
									ip.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						// Fields 3 through 11 repeat the field 2 pattern: a type check, a fresh
						// list of their own element type, and a count-driven loop.
						case 3:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									LevelChangeList = new System.Collections.Generic.List<global::QuavaRix.AvatarLevelChangeBase>();
									Thrift.Protocol.TList _list172 = ip.ReadListBegin();
									for( int _i173 = 0; _i173 < _list172.Count; ++_i173)
									{
										global::QuavaRix.AvatarLevelChangeBase _elem174;
										_elem174 = new global::QuavaRix.AvatarLevelChangeBase();
										_elem174.Read(ip);
										LevelChangeList.Add(_elem174);
									}
									ip.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									FurnitureChangeList = new System.Collections.Generic.List<global::QuavaRix.FurnitureChangeBase>();
									Thrift.Protocol.TList _list175 = ip.ReadListBegin();
									for( int _i176 = 0; _i176 < _list175.Count; ++_i176)
									{
										global::QuavaRix.FurnitureChangeBase _elem177;
										_elem177 = new global::QuavaRix.FurnitureChangeBase();
										_elem177.Read(ip);
										FurnitureChangeList.Add(_elem177);
									}
									ip.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									ArtifactChangeList = new System.Collections.Generic.List<global::QuavaRix.ArtifactChangeBase>();
									Thrift.Protocol.TList _list178 = ip.ReadListBegin();
									for( int _i179 = 0; _i179 < _list178.Count; ++_i179)
									{
										global::QuavaRix.ArtifactChangeBase _elem180;
										_elem180 = new global::QuavaRix.ArtifactChangeBase();
										_elem180.Read(ip);
										ArtifactChangeList.Add(_elem180);
									}
									ip.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									BarnChangeList = new System.Collections.Generic.List<global::QuavaRix.BarnChangeBase>();
									Thrift.Protocol.TList _list181 = ip.ReadListBegin();
									for( int _i182 = 0; _i182 < _list181.Count; ++_i182)
									{
										global::QuavaRix.BarnChangeBase _elem183;
										_elem183 = new global::QuavaRix.BarnChangeBase();
										_elem183.Read(ip);
										BarnChangeList.Add(_elem183);
									}
									ip.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 7:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									SiloChangeList = new System.Collections.Generic.List<global::QuavaRix.SiloChangeBase>();
									Thrift.Protocol.TList _list184 = ip.ReadListBegin();
									for( int _i185 = 0; _i185 < _list184.Count; ++_i185)
									{
										global::QuavaRix.SiloChangeBase _elem186;
										_elem186 = new global::QuavaRix.SiloChangeBase();
										_elem186.Read(ip);
										SiloChangeList.Add(_elem186);
									}
									ip.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 8:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									TicketChangeList = new System.Collections.Generic.List<global::QuavaRix.TicketChangeBase>();
									Thrift.Protocol.TList _list187 = ip.ReadListBegin();
									for( int _i188 = 0; _i188 < _list187.Count; ++_i188)
									{
										global::QuavaRix.TicketChangeBase _elem189;
										_elem189 = new global::QuavaRix.TicketChangeBase();
										_elem189.Read(ip);
										TicketChangeList.Add(_elem189);
									}
									ip.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 9:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									FameChangeList = new System.Collections.Generic.List<global::QuavaRix.FameChangeBase>();
									Thrift.Protocol.TList _list190 = ip.ReadListBegin();
									for( int _i191 = 0; _i191 < _list190.Count; ++_i191)
									{
										global::QuavaRix.FameChangeBase _elem192;
										_elem192 = new global::QuavaRix.FameChangeBase();
										_elem192.Read(ip);
										FameChangeList.Add(_elem192);
									}
									ip.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 10:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									ClothBagChangeList = new System.Collections.Generic.List<global::QuavaRix.ClothBagChangeBase>();
									Thrift.Protocol.TList _list193 = ip.ReadListBegin();
									for( int _i194 = 0; _i194 < _list193.Count; ++_i194)
									{
										global::QuavaRix.ClothBagChangeBase _elem195;
										_elem195 = new global::QuavaRix.ClothBagChangeBase();
										_elem195.Read(ip);
										ClothBagChangeList.Add(_elem195);
									}
									ip.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 11:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									MailChangeList = new System.Collections.Generic.List<global::QuavaRix.MailChangeBase>();
									Thrift.Protocol.TList _list196 = ip.ReadListBegin();
									for( int _i197 = 0; _i197 < _list196.Count; ++_i197)
									{
										global::QuavaRix.MailChangeBase _elem198;
										_elem198 = new global::QuavaRix.MailChangeBase();
										_elem198.Read(ip);
										MailChangeList.Add(_elem198);
									}
									ip.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						// Any ID outside 1 to 11 is skipped whole according to its wire type, so
						// the stream stays aligned for the next field header.
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							break;
					}
					// Closes every field, whether it was read or skipped, before the next header
					// is read.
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
		/// Emits the flagged fields in ascending ID order, then a Stop marker. It reads the
		/// object's state without changing it, so calling it again produces the same output.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("EventQuestCloseAck");
				op.WriteStructBegin(struc);
				// One TField instance is reused for every field. Name, Type and ID are all
				// overwritten before each WriteFieldBegin.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				// Only the flag is tested. A Result that was never assigned is omitted entirely
				// rather than sent as zero, and a receiver's Read then leaves its own Result
				// untouched.
				if (__isset.Result) {
					field.Name = "Result";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32((int)Result);
					op.WriteFieldEnd();
				}
				// All three tests must pass. A list left null or empty is dropped, so a receiver
				// reading this struct sees null for that field rather than an empty list. The null
				// test comes first so Count is never read on a null list.
				if (MoneyChangeList != null && __isset.MoneyChangeList && MoneyChangeList.Count != 0) {
					field.Name = "MoneyChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 2;
					op.WriteFieldBegin(field);
					
					{
						// The list header records TType.Struct elements and the current count. For
						// example, three money changes produce a header of (Struct, 3) followed by
						// three element writes, matching the loop bound Read uses.
						op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, MoneyChangeList.Count));
						foreach (global::QuavaRix.AvatarMoneyChangeBase _iter199 in MoneyChangeList)
						{
							_iter199.Write(op);
						}
						// Closes the list before the field, mirroring the order Read expects.
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				// Fields 3 through 11 below use the same three-part guard and layout, each with
				// its own ID.
				if (LevelChangeList != null && __isset.LevelChangeList && LevelChangeList.Count != 0) {
					field.Name = "LevelChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 3;
					op.WriteFieldBegin(field);
					
					{
						op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, LevelChangeList.Count));
						foreach (global::QuavaRix.AvatarLevelChangeBase _iter200 in LevelChangeList)
						{
							_iter200.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (FurnitureChangeList != null && __isset.FurnitureChangeList && FurnitureChangeList.Count != 0) {
					field.Name = "FurnitureChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 4;
					op.WriteFieldBegin(field);
					
					{
						op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, FurnitureChangeList.Count));
						foreach (global::QuavaRix.FurnitureChangeBase _iter201 in FurnitureChangeList)
						{
							_iter201.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (ArtifactChangeList != null && __isset.ArtifactChangeList && ArtifactChangeList.Count != 0) {
					field.Name = "ArtifactChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 5;
					op.WriteFieldBegin(field);
					
					{
						op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, ArtifactChangeList.Count));
						foreach (global::QuavaRix.ArtifactChangeBase _iter202 in ArtifactChangeList)
						{
							_iter202.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (BarnChangeList != null && __isset.BarnChangeList && BarnChangeList.Count != 0) {
					field.Name = "BarnChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 6;
					op.WriteFieldBegin(field);
					
					{
						op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, BarnChangeList.Count));
						foreach (global::QuavaRix.BarnChangeBase _iter203 in BarnChangeList)
						{
							_iter203.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (SiloChangeList != null && __isset.SiloChangeList && SiloChangeList.Count != 0) {
					field.Name = "SiloChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 7;
					op.WriteFieldBegin(field);
					
					{
						op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, SiloChangeList.Count));
						foreach (global::QuavaRix.SiloChangeBase _iter204 in SiloChangeList)
						{
							_iter204.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (TicketChangeList != null && __isset.TicketChangeList && TicketChangeList.Count != 0) {
					field.Name = "TicketChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 8;
					op.WriteFieldBegin(field);
					
					{
						op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, TicketChangeList.Count));
						foreach (global::QuavaRix.TicketChangeBase _iter205 in TicketChangeList)
						{
							_iter205.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (FameChangeList != null && __isset.FameChangeList && FameChangeList.Count != 0) {
					field.Name = "FameChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 9;
					op.WriteFieldBegin(field);
					
					{
						op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, FameChangeList.Count));
						foreach (global::QuavaRix.FameChangeBase _iter206 in FameChangeList)
						{
							_iter206.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (ClothBagChangeList != null && __isset.ClothBagChangeList && ClothBagChangeList.Count != 0) {
					field.Name = "ClothBagChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 10;
					op.WriteFieldBegin(field);
					
					{
						op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, ClothBagChangeList.Count));
						foreach (global::QuavaRix.ClothBagChangeBase _iter207 in ClothBagChangeList)
						{
							_iter207.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (MailChangeList != null && __isset.MailChangeList && MailChangeList.Count != 0) {
					field.Name = "MailChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 11;
					op.WriteFieldBegin(field);
					
					{
						op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, MailChangeList.Count));
						foreach (global::QuavaRix.MailChangeBase _iter208 in MailChangeList)
						{
							_iter208.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				// Terminates the field sequence. This is the marker that ends Read's loop on the
				// receiving side.
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				// Runs even if an element Write throws, keeping the depth counter balanced for
				// later calls on the same protocol.
				op.DecrementRecursionDepth();
			}
		}
		
		/// <summary>
		/// Private per-instance presence flags. Since they are plain bools set only by setters,
		/// this class offers no way to mark a field unset after it has been assigned.
		/// </summary>
		private struct Isset {
			public bool Result;
			public bool MoneyChangeList;
			public bool LevelChangeList;
			public bool FurnitureChangeList;
			public bool ArtifactChangeList;
			public bool BarnChangeList;
			public bool SiloChangeList;
			public bool TicketChangeList;
			public bool FameChangeList;
			public bool ClothBagChangeList;
			public bool MailChangeList;
		}
	}

}
