/*
 * Carries one localized FAQ entry, an integer ID and three strings, and serializes it with Thrift.
 * Setters mark __isset, Read assigns decoded values through them, and Write emits the flagged
 * fields in ID order 1 to 4. FAQTable reads one of these per map entry.
 */
namespace QuavaRix.Blueprint.L10N
{
	public class FAQ : Thrift.Protocol.TBase
	{
		private int _ID;
		private string _Title;
		private string _SubTitle;
		private string _Info;

		public FAQ() {
		}

		public int ID
		{
			get
			{
				return _ID;
			}
			set
			{
				// An int is never null, so this flag is the only sign that ID was assigned.
				__isset.ID = true;
				this._ID = value;
			}
		}

		public string Title
		{
			get
			{
				return _Title;
			}
			set
			{
				__isset.Title = true;
				this._Title = value;
			}
		}

		public string SubTitle
		{
			get
			{
				return _SubTitle;
			}
			set
			{
				__isset.SubTitle = true;
				this._SubTitle = value;
			}
		}

		public string Info
		{
			get
			{
				return _Info;
			}
			set
			{
				__isset.Info = true;
				this._Info = value;
			}
		}


		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool Title;
			public bool SubTitle;
			public bool Info;
		}

		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// Lowered again in finally, so the protocol's depth count stays balanced if decoding
			// throws.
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
							// ID must arrive as I32; a field 1 carrying a string is skipped, and
							// on a fresh instance ID stays 0 with no flag.
							if (field.Type == Thrift.Protocol.TType.I32) {
								ID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.String) {
								Title = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.String) {
								SubTitle = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.String) {
								Info = ip.ReadString();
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("FAQ");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				// Unlike the string fields there is no null check here, so an assigned ID is
				// always written, even when it is 0.
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				// Example: if Title was assigned and then set to null, its flag stays true but the
				// field is left out, so the reader sees no field 2.
				if (Title != null && __isset.Title) {
					field.Name = "Title";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteString(Title);
					op.WriteFieldEnd();
				}
				if (SubTitle != null && __isset.SubTitle) {
					field.Name = "SubTitle";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteString(SubTitle);
					op.WriteFieldEnd();
				}
				if (Info != null && __isset.Info) {
					field.Name = "Info";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteString(Info);
					op.WriteFieldEnd();
				}
				// The stop marker ends the struct; Read relies on it to leave its loop.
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
