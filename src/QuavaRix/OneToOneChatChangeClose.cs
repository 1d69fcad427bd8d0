/*
 * Holds one 64-bit avatar id as field 1 of a small struct; Write sends it only after AvatarId has
 * been assigned, and Read restores it from an I64 field.
 */
namespace QuavaRix
{
	public class OneToOneChatChangeClose : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
	{
		private long _AvatarId;

		private OneToOneChatChangeClose.Isset __isset;
		private struct Isset
		{
			public bool AvatarId;
		}
		
		public OneToOneChatChangeClose() {
		}
		
		public long AvatarId
		{
			get
			{
				return _AvatarId;
			}
			set
			{
				// The flag, not the value, decides output: an assigned 0 is written, while a
				// never-assigned instance writes only the stop marker.
				__isset.AvatarId = true;
				this._AvatarId = value;
			}
		}
		
		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			iprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				iprot.ReadStructBegin();
				while (true)
				{
					field = iprot.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) {
						break;
					}
					switch (field.ID)
					{
						case 1:
							// An ID 1 field of another wire type is skipped, so AvatarId keeps its
							// earlier value and flag.
							if (field.Type == Thrift.Protocol.TType.I64) {
								AvatarId = iprot.ReadI64();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							break;
					}
					iprot.ReadFieldEnd();
				}
				iprot.ReadStructEnd();
			}
			finally
			{
				iprot.DecrementRecursionDepth();
			}
		}
		
		public void Write(Thrift.Protocol.TProtocol oprot) {
			oprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("OneToOneChatChangeClose");
				oprot.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.AvatarId) {
					field.Name = "AvatarId";
					field.Type = Thrift.Protocol.TType.I64;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					oprot.WriteI64(AvatarId);
					oprot.WriteFieldEnd();
				}
				oprot.WriteFieldStop();
				oprot.WriteStructEnd();
			}
			finally
			{
				oprot.DecrementRecursionDepth();
			}
		}

	}
}
