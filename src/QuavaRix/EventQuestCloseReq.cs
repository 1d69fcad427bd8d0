/*
 * Request struct with a single integer, EventQuestRef, sent as Thrift field 1. Its setter raises a
 * presence flag that Write checks, and Read stores the decoded value through that setter.
 */
namespace QuavaRix
{
	// 목적 : 이벤트 임무 보상 받기 요청 
	public class EventQuestCloseReq : global::QuavaRix.ReqBase, Thrift.Protocol.TBase
	{
		private int _EventQuestRef;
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
							// A field 1 of any other wire type is skipped, leaving EventQuestRef
							// at its previous value and its flag as it was.
							if (field.Type == Thrift.Protocol.TType.I32) {
								EventQuestRef = ip.ReadI32();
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("EventQuestCloseReq");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				// An unassigned EventQuestRef is omitted, so the receiver's Read leaves its own
				// value at 0 with the flag down.
				if (__isset.EventQuestRef) {
					field.Name = "EventQuestRef";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(EventQuestRef);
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
		
		private struct Isset {
			public bool EventQuestRef;
		}
	}

}
