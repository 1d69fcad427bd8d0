/*
 * Holds five optional localized strings and moves them to and from the Thrift wire format. Each
 * property setter marks a flag in __isset, Read assigns decoded values through those setters, and
 * Write emits only fields that are both flagged and non-null, in ID order 1 to 5.
 * EventQuestStringTable calls Read once per map value on the same protocol, right after reading
 * that entry's I32 key.
 */
namespace QuavaRix.Blueprint.L10N
{
	public class EventQuestString : Thrift.Protocol.TBase
	{
		private string _Open;
		private string _Action1;
		private string _Action1Close;
		private string _Action2;
		private string _Action2Close;

		public EventQuestString() {
		}

		public string Open
		{
			get
			{
				return _Open;
			}
			set
			{
				// A null assignment still sets the flag, but Write also checks for null, so the
				// field is then left out.
				__isset.Open = true;
				this._Open = value;
			}
		}

		public string Action1
		{
			get
			{
				return _Action1;
			}
			set
			{
				__isset.Action1 = true;
				this._Action1 = value;
			}
		}

		public string Action1Close
		{
			get
			{
				return _Action1Close;
			}
			set
			{
				__isset.Action1Close = true;
				this._Action1Close = value;
			}
		}

		public string Action2
		{
			get
			{
				return _Action2;
			}
			set
			{
				__isset.Action2 = true;
				this._Action2 = value;
			}
		}

		public string Action2Close
		{
			get
			{
				return _Action2Close;
			}
			set
			{
				__isset.Action2Close = true;
				this._Action2Close = value;
			}
		}


		/// <summary>
		/// All flags start false on a new instance, so an object that is never assigned writes only
		/// the stop marker.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool Open;
			public bool Action1;
			public bool Action1Close;
			public bool Action2;
			public bool Action2Close;
		}

		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// Raised before reading and lowered in finally, so the protocol's depth counter stays
			// balanced even when a read throws partway.
			ip.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				ip.ReadStructBegin();
				// Fields may arrive in any order, a repeated ID overwrites the earlier value, and
				// the loop ends only at a Stop field.
				while (true)
				{
					field = ip.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							// Example: a field with ID 1 but type I32 is skipped whole, so Open
							// keeps its previous value and its flag is left unchanged.
							if (field.Type == Thrift.Protocol.TType.String) {
								Open = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.String) {
								Action1 = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.String) {
								Action1Close = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.String) {
								Action2 = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.String) {
								Action2Close = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						// Unknown IDs are skipped, so data carrying extra fields still parses.
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							break;
					}
					ip.ReadFieldEnd();
				}
				// Read never clears fields first, so a reused instance keeps any value the stream
				// does not carry.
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("EventQuestString");
				op.WriteStructBegin(struc);
				// One TField is reused; each block resets Name, Type and ID before
				// WriteFieldBegin, so nothing carries over from the previous field.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (Open != null && __isset.Open) {
					field.Name = "Open";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteString(Open);
					op.WriteFieldEnd();
				}
				if (Action1 != null && __isset.Action1) {
					field.Name = "Action1";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteString(Action1);
					op.WriteFieldEnd();
				}
				if (Action1Close != null && __isset.Action1Close) {
					field.Name = "Action1Close";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteString(Action1Close);
					op.WriteFieldEnd();
				}
				if (Action2 != null && __isset.Action2) {
					field.Name = "Action2";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteString(Action2);
					op.WriteFieldEnd();
				}
				if (Action2Close != null && __isset.Action2Close) {
					field.Name = "Action2Close";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 5;
					op.WriteFieldBegin(field);
					op.WriteString(Action2Close);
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

	}

}
