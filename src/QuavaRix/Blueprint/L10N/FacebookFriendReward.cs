/*
 * Wraps a single localized Title string for Thrift transfer. The setter marks it present, Read
 * fills it from field 1 when that field is a string, and Write sends it only if it is present and
 * non-null. FacebookFriendRewardTable decodes one instance per map value.
 */
namespace QuavaRix.Blueprint.L10N
{
	public class FacebookFriendReward : Thrift.Protocol.TBase
	{
		private string _Title;

		public FacebookFriendReward() {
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


		private Isset __isset;
		private struct Isset {
			public bool Title;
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
							// Any other type under ID 1, and every other ID, is skipped, so on a
							// fresh instance Title stays null.
							if (field.Type == Thrift.Protocol.TType.String) {
								Title = ip.ReadString();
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("FacebookFriendReward");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				// If Title was never set or was set to null, only the stop marker is written and
				// the struct reads back empty.
				if (Title != null && __isset.Title) {
					field.Name = "Title";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteString(Title);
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
