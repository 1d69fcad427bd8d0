/*
 * Holds one UI event record with four optional fields and converts it to and from a Thrift
 * protocol stream. Each property setter raises a matching flag in the private Isset struct. Read
 * fills the properties through those setters, and Write emits only fields whose flag is raised, so
 * a value round-trips only when it was set or read. Both methods wrap their work in the protocol's
 * recursion-depth counter.
 */
namespace QuavaRix.Blueprint
{
	public class UIEvent : Thrift.Protocol.TBase
	{
		private string _Type;
		private int _ShowType;
		private int _EventID;
		private bool _IsNew;

		public UIEvent() {
		}

		public string Type
		{
			get
			{
				return _Type;
			}
			set
			{
				__isset.Type = true;
				this._Type = value;
			}
		}

		public int ShowType
		{
			get
			{
				return _ShowType;
			}
			set
			{
				__isset.ShowType = true;
				this._ShowType = value;
			}
		}

		public int EventID
		{
			get
			{
				return _EventID;
			}
			set
			{
				__isset.EventID = true;
				this._EventID = value;
			}
		}

		public bool IsNew
		{
			get
			{
				return _IsNew;
			}
			set
			{
				__isset.IsNew = true;
				this._IsNew = value;
			}
		}


		/// <summary>
		/// One flag per field, all false at first, so a new instance writes no fields even though
		/// ShowType, EventID and IsNew hold 0 or false. Nothing here clears a flag once it is
		/// raised.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool Type;
			public bool ShowType;
			public bool EventID;
			public bool IsNew;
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
					// Fields may arrive in any order, and the loop runs until the Stop marker. A
					// field with an unknown ID or a mismatched wire type is skipped whole, leaving
					// that property and its flag unchanged. For example, field 2 sent as a string
					// is skipped, so ShowType stays 0 and unset.
					field = ip.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.String) {
								Type = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.I32) {
								ShowType = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.I32) {
								EventID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.Bool) {
								IsNew = ip.ReadBool();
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
				// Runs even when reading throws, so the depth raised above is always restored.
				ip.DecrementRecursionDepth();
			}
		}

		public void Write(Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("UIEvent");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				// Type needs both its flag and a non-null value, so setting it to null raises the
				// flag but omits the field. With only EventID = 7 set, the output is field 3 as
				// I32 7, then Stop.
				if (Type != null && __isset.Type) {
					field.Name = "Type";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteString(Type);
					op.WriteFieldEnd();
				}
				if (__isset.ShowType) {
					field.Name = "ShowType";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32(ShowType);
					op.WriteFieldEnd();
				}
				if (__isset.EventID) {
					field.Name = "EventID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI32(EventID);
					op.WriteFieldEnd();
				}
				if (__isset.IsNew) {
					field.Name = "IsNew";
					field.Type = Thrift.Protocol.TType.Bool;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteBool(IsNew);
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
