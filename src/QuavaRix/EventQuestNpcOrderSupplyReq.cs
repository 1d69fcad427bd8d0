/*
 * Request struct with two integers, EventQuestRef in field 1 and CloseNpcRef in field 2. Each
 * field has its own flag, so each can be sent or omitted independently of the other.
 */
namespace QuavaRix
{
	// 목적 : 이벤트 임무 확인 요청
	public class EventQuestNpcOrderSupplyReq : global::QuavaRix.ReqBase, Thrift.Protocol.TBase
	{
		private int _EventQuestRef;
		private int _CloseNpcRef;
		private Isset __isset;
		
		
		public int EventQuestRef
		{
			get
			{
				return _EventQuestRef;
			}
			set
			{
				__isset.EventQuestRef = true;
				this._EventQuestRef = value;
			}
		}
		
		public int CloseNpcRef
		{
			get
			{
				return _CloseNpcRef;
			}
			set
			{
				__isset.CloseNpcRef = true;
				this._CloseNpcRef = value;
			}
		}
		
		
		/// <summary>
		/// Matches each ID to its own I32 field. A field that is missing or of the wrong type keeps
		/// its previous value and flag.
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
								EventQuestRef = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.I32) {
								CloseNpcRef = ip.ReadI32();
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("EventQuestNpcOrderSupplyReq");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				// Each field is written on its own flag alone. A request that assigns only
				// CloseNpcRef therefore sends field 2 by itself, and the receiver leaves
				// EventQuestRef at 0.
				if (__isset.EventQuestRef) {
					field.Name = "EventQuestRef";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(EventQuestRef);
					op.WriteFieldEnd();
				}
				if (__isset.CloseNpcRef) {
					field.Name = "CloseNpcRef";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32(CloseNpcRef);
					op.WriteFieldEnd();
				}
				// Ends the struct after whichever of the two fields were written.
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}
		
		private struct Isset {
			public bool EventQuestRef;
			public bool CloseNpcRef;
		}
	}

}
