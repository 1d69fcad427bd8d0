/*
 * Pairs an integer ID with an optional string and converts them to and from the Thrift struct form
 * as fields 1 and 2. The setters record assignment in __isset. Read assigns through them, and
 * Write emits only flagged fields.
 */
namespace QuavaRix.Blueprint.L10N
{
	public class Equipment : Thrift.Protocol.TBase
	{
		private int _ID;
		private string _ExtName;

		public Equipment() {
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

		public string ExtName
		{
			get
			{
				return _ExtName;
			}
			set
			{
				__isset.ExtName = true;
				this._ExtName = value;
			}
		}


		/// <summary>
		/// An int cannot be null, so for ID this flag is the only way to tell an unassigned 0 from
		/// an assigned one.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool ExtName;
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
							// Only an I32 on field 1 sets ID; any other type is skipped, so ID
							// keeps its earlier value and flag.
							if (field.Type == Thrift.Protocol.TType.I32) {
								ID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.String) {
								ExtName = ip.ReadString();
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Equipment");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				// After ID = 0 this writes field 1 with value 0. On a fresh instance the getter
				// also returns 0, but nothing is written.
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				// ExtName needs both a raised flag and a non-null value to be written.
				if (ExtName != null && __isset.ExtName) {
					field.Name = "ExtName";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteString(ExtName);
					op.WriteFieldEnd();
				}
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				// Runs even when a write throws, keeping the protocol's depth count balanced.
				op.DecrementRecursionDepth();
			}
		}

	}

}
