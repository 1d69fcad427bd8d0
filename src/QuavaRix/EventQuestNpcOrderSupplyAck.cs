/*
 * Reply struct with a result code in field 1 and three lists of change records: event quest
 * changes in field 2, barn changes in field 3 and silo changes in field 4. Setters raise per-field
 * flags in __isset, and Read decodes each recognised field through those setters. Write emits a
 * field only when its flag is set, and for lists only when the list is also non-null and
 * non-empty. Both methods wrap their work in the protocol's recursion depth counter, released in a
 * finally block.
 */
namespace QuavaRix
{
	// 목적 : 이벤트 임무 확인 요청에 대한 응답 패킷
	public class EventQuestNpcOrderSupplyAck : global::QuavaRix.AckBase, Thrift.Protocol.TBase
	{
		private global::QuavaRix.EventQuestResult _Result;
		private System.Collections.Generic.List<global::QuavaRix.EventQuestChangeBase> _EventQuestChangeList;
		private System.Collections.Generic.List<global::QuavaRix.BarnChangeBase> _BarnChangeList;
		private System.Collections.Generic.List<global::QuavaRix.SiloChangeBase> _SiloChangeList;
		/// <summary>
		/// Presence flags, all false on construction. Setters raise them, and nothing here clears
		/// them.
		/// </summary>
		private Isset __isset;
		
		
		public global::QuavaRix.EventQuestResult Result
		{
			get
			{
				return _Result;
			}
			set
			{
				// The flag is raised even for the default value, so Write then sends field 1 with
				// whatever value is stored.
				__isset.Result = true;
				this._Result = value;
			}
		}
		
		public System.Collections.Generic.List<global::QuavaRix.EventQuestChangeBase> EventQuestChangeList
		{
			get
			{
				return _EventQuestChangeList;
			}
			set
			{
				// The flag is raised even when the assigned list is null or empty. Write's extra
				// null and Count checks still keep such a list off the wire.
				__isset.EventQuestChangeList = true;
				this._EventQuestChangeList = value;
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
					// IDs 1 to 4 are decoded only when their wire type matches. Anything else is
					// skipped by type so the next header is read from the right position.
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32) {
								// Any 32-bit value is cast to EventQuestResult without range
								// checking.
								Result = (global::QuavaRix.EventQuestResult)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									// A new list is built on every occurrence of field 2, so a
									// repeated field keeps only its last contents. A zero count
									// gives an empty, flagged list.
									EventQuestChangeList = new System.Collections.Generic.List<global::QuavaRix.EventQuestChangeBase>();
									Thrift.Protocol.TList _list225 = ip.ReadListBegin();
									// Loops exactly Count times. For example, a count of 2 reads
									// two EventQuestChangeBase structs in sequence.
									for( int _i226 = 0; _i226 < _list225.Count; ++_i226)
									{
										global::QuavaRix.EventQuestChangeBase _elem227;
										_elem227 = new global::QuavaRix.EventQuestChangeBase();
										_elem227.Read(ip);
										EventQuestChangeList.Add(_elem227);
									}
									ip.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									BarnChangeList = new System.Collections.Generic.List<global::QuavaRix.BarnChangeBase>();
									Thrift.Protocol.TList _list228 = ip.ReadListBegin();
									for( int _i229 = 0; _i229 < _list228.Count; ++_i229)
									{
										global::QuavaRix.BarnChangeBase _elem230;
										_elem230 = new global::QuavaRix.BarnChangeBase();
										_elem230.Read(ip);
										BarnChangeList.Add(_elem230);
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
									SiloChangeList = new System.Collections.Generic.List<global::QuavaRix.SiloChangeBase>();
									Thrift.Protocol.TList _list231 = ip.ReadListBegin();
									for( int _i232 = 0; _i232 < _list231.Count; ++_i232)
									{
										global::QuavaRix.SiloChangeBase _elem233;
										_elem233 = new global::QuavaRix.SiloChangeBase();
										_elem233.Read(ip);
										SiloChangeList.Add(_elem233);
									}
									ip.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						// Unknown IDs are skipped whole so that decoding continues with the next
						// field.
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
		
		/// <summary>
		/// Writes the flagged fields in ID order 1 to 4, then a Stop marker, without modifying the
		/// object.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("EventQuestNpcOrderSupplyAck");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				// An unassigned Result is left out, not written as zero.
				if (__isset.Result) {
					field.Name = "Result";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32((int)Result);
					op.WriteFieldEnd();
				}
				// A null or empty list is omitted, so the receiver sees null rather than an empty
				// list for field 2. Fields 3 and 4 below follow the same rule.
				if (EventQuestChangeList != null && __isset.EventQuestChangeList && EventQuestChangeList.Count != 0) {
					field.Name = "EventQuestChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 2;
					op.WriteFieldBegin(field);
					
					{
						// The header count equals the number of element writes that follow, which
						// is what Read uses as its loop bound.
						op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, EventQuestChangeList.Count));
						foreach (global::QuavaRix.EventQuestChangeBase _iter234 in EventQuestChangeList)
						{
							_iter234.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (BarnChangeList != null && __isset.BarnChangeList && BarnChangeList.Count != 0) {
					field.Name = "BarnChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 3;
					op.WriteFieldBegin(field);
					
					{
						op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, BarnChangeList.Count));
						foreach (global::QuavaRix.BarnChangeBase _iter235 in BarnChangeList)
						{
							_iter235.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (SiloChangeList != null && __isset.SiloChangeList && SiloChangeList.Count != 0) {
					field.Name = "SiloChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 4;
					op.WriteFieldBegin(field);
					
					{
						op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, SiloChangeList.Count));
						foreach (global::QuavaRix.SiloChangeBase _iter236 in SiloChangeList)
						{
							_iter236.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				// The Stop marker closes the field sequence for the receiver's Read loop.
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}
		
		private struct Isset {
			public bool Result;
			public bool EventQuestChangeList;
			public bool BarnChangeList;
			public bool SiloChangeList;
		}
	}

}
