/*
 * Holds a single Text string moved through Thrift. The setter flags it, Read fills it from field 1
 * when that field is a String, and Write emits it only if it is flagged and non-null, always
 * ending with Stop.
 */
namespace QuavaRix.Blueprint.L10N
{
	public class AppUIString : Thrift.Protocol.TBase
	{
		private string _Text;

		public AppUIString() {
		}

		public string Text
		{
			get
			{
				return _Text;
			}
			set
			{
				// The flag is raised before the store and for null too, but Write's null check
				// keeps a null Text off the wire.
				__isset.Text = true;
				this._Text = value;
			}
		}


		private Isset __isset;
		private struct Isset {
			public bool Text;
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
					// The loop keeps reading until Stop, so unknown fields before or after field 1
					// are skipped without ending the read early.
					field = ip.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.String) {
								Text = ip.ReadString();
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AppUIString");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (Text != null && __isset.Text) {
					field.Name = "Text";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteString(Text);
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
