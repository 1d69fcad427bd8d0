/*
 * Reply struct with a result code in field 1 and a list of event quest change records in field 2.
 * Setters raise flags in __isset, and Read fills the object through those setters. Write emits
 * Result whenever it is flagged, and the list only when it is flagged, non-null and non-empty.
 * Read and Write both bracket their work with the protocol's recursion depth counter.
 */
namespace QuavaRix
{
	// 목적 : 이벤트 임무 완료 요청에 대한 응답 패킷
	public class EventQuestRemoveAck : global::QuavaRix.AckBase, Thrift.Protocol.TBase
	{
		private global::QuavaRix.EventQuestResult _Result;
		private System.Collections.Generic.List<global::QuavaRix.EventQuestChangeBase> _EventQuestChangeList;
		private Isset __isset;
		
		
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
		
		public System.Collections.Generic.List<global::QuavaRix.EventQuestChangeBase> EventQuestChangeList
		{
			get
			{
				return _EventQuestChangeList;
			}
			set
			{
				__isset.EventQuestChangeList = true;
				this._EventQuestChangeList = value;
			}
		}
		
		
		/// <summary>
		/// Loops over field headers until Stop. Fields 1 and 2 are decoded when their types match,
		/// and every other field is skipped by type. Fields absent from the input keep their prior
		/// state.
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
								Result = (global::QuavaRix.EventQuestResult)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									// A fresh list is built for each occurrence of field 2, then
									// filled with exactly the header's count of elements. For
									// example, a count of 0 leaves an empty list that is flagged
									// as present.
									EventQuestChangeList = new System.Collections.Generic.List<global::QuavaRix.EventQuestChangeBase>();
									Thrift.Protocol.TList _list212 = ip.ReadListBegin();
									for( int _i213 = 0; _i213 < _list212.Count; ++_i213)
									{
										global::QuavaRix.EventQuestChangeBase _elem214;
										_elem214 = new global::QuavaRix.EventQuestChangeBase();
										_elem214.Read(ip);
										EventQuestChangeList.Add(_elem214);
									}
									ip.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("EventQuestRemoveAck");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.Result) {
					field.Name = "Result";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32((int)Result);
					op.WriteFieldEnd();
				}
				// The null test precedes the Count test so a null list is never dereferenced. An
				// empty list is dropped, so a receiver decodes null rather than an empty list.
				if (EventQuestChangeList != null && __isset.EventQuestChangeList && EventQuestChangeList.Count != 0) {
					field.Name = "EventQuestChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 2;
					op.WriteFieldBegin(field);
					
					{
						// Writes the element type and current count, then one struct per element,
						// matching the loop bound Read uses.
						op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, EventQuestChangeList.Count));
						foreach (global::QuavaRix.EventQuestChangeBase _iter215 in EventQuestChangeList)
						{
							_iter215.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}
		
		/// <summary>
		/// Presence flags for the two fields, both false until the matching setter runs.
		/// </summary>
		private struct Isset {
			public bool Result;
			public bool EventQuestChangeList;
		}
	}

}
