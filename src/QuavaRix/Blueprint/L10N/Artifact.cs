/*
 * Carries ExtName and Desc strings through Thrift serialization. Setters raise a per-field flag
 * that Write consults together with a null check. Read routes fields 1 and 2 through the same
 * setters, so decoded values count as assigned. Read skips wrong-typed fields and unknown IDs to
 * stay aligned with the stream.
 */
namespace QuavaRix.Blueprint.L10N
{
	public class Artifact : Thrift.Protocol.TBase
	{
		private string _ExtName;
		private string _Desc;

		public Artifact() {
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

		public string Desc
		{
			get
			{
				return _Desc;
			}
			set
			{
				// A null Desc still counts as assigned here, yet Write omits it, so a null is
				// never written out.
				__isset.Desc = true;
				this._Desc = value;
			}
		}


		private Isset __isset;
		private struct Isset {
			public bool ExtName;
			public bool Desc;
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
					// A field whose ID matches but whose type isn't String falls to Skip inside
					// its case, exactly like an unknown ID.
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.String) {
								ExtName = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.String) {
								Desc = ip.ReadString();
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Artifact");
				op.WriteStructBegin(struc);
				// One TField is reused for both fields, with its Name, Type and ID reset each time
				// before WriteFieldBegin.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (ExtName != null && __isset.ExtName) {
					field.Name = "ExtName";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteString(ExtName);
					op.WriteFieldEnd();
				}
				if (Desc != null && __isset.Desc) {
					field.Name = "Desc";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteString(Desc);
					op.WriteFieldEnd();
				}
				// The Stop marker ends the reader's loop; without it Read would keep consuming
				// whatever data follows.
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
