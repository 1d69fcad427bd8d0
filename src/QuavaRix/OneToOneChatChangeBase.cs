/*
 * Wraps four optional nested chat change structs (proposal, proposal reply, close and message) as
 * fields 1 to 4. Each field is read and written by handing off to the nested type's own Read and
 * Write. Each setter raises its field's flag, and Write sends a field only when it is both flagged
 * and non-null. Nothing here limits how many of the four may be set: every field that passes the
 * check is written, in ID order.
 */
namespace QuavaRix
{
	public class OneToOneChatChangeBase : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
	{
		private OneToOneChatChangePropose _OneToOneChatChangePropose;
		private OneToOneChatChangeProposeReply _OneToOneChatChangeProposeReply;
		private OneToOneChatChangeClose _OneToOneChatChangeClose;
		private OneToOneChatChangeMessage _OneToOneChatChangeMessage;

		/// <summary>
		/// Flags start false and are only ever raised, so a field assigned null keeps its flag true
		/// and relies on the null check in Write to be left out.
		/// </summary>
		private OneToOneChatChangeBase.Isset __isset;
		private struct Isset
		{
			public bool OneToOneChatChangePropose;
			public bool OneToOneChatChangeProposeReply;
			public bool OneToOneChatChangeClose;
			public bool OneToOneChatChangeMessage;
		}
		
		public OneToOneChatChangeBase() {
		}
		
		public OneToOneChatChangePropose OneToOneChatChangePropose
		{
			get
			{
				return _OneToOneChatChangePropose;
			}
			set
			{
				__isset.OneToOneChatChangePropose = true;
				this._OneToOneChatChangePropose = value;
			}
		}
		
		public OneToOneChatChangeProposeReply OneToOneChatChangeProposeReply
		{
			get
			{
				return _OneToOneChatChangeProposeReply;
			}
			set
			{
				__isset.OneToOneChatChangeProposeReply = true;
				this._OneToOneChatChangeProposeReply = value;
			}
		}
		
		public OneToOneChatChangeClose OneToOneChatChangeClose
		{
			get
			{
				return _OneToOneChatChangeClose;
			}
			set
			{
				__isset.OneToOneChatChangeClose = true;
				this._OneToOneChatChangeClose = value;
			}
		}
		
		public OneToOneChatChangeMessage OneToOneChatChangeMessage
		{
			get
			{
				return _OneToOneChatChangeMessage;
			}
			set
			{
				__isset.OneToOneChatChangeMessage = true;
				this._OneToOneChatChangeMessage = value;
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
							// A fresh instance is assigned before its Read runs, so if that nested
							// Read throws, the property already holds the partly filled object and
							// its flag is set.
							if (field.Type == Thrift.Protocol.TType.Struct) {
								OneToOneChatChangePropose = new OneToOneChatChangePropose();
								OneToOneChatChangePropose.Read(iprot);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						// IDs 2 to 4 mirror field 1 with their own types; a field with a matching
						// ID but a wrong wire type is skipped, and the earlier value stays.
						case 2:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								OneToOneChatChangeProposeReply = new OneToOneChatChangeProposeReply();
								OneToOneChatChangeProposeReply.Read(iprot);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								OneToOneChatChangeClose = new OneToOneChatChangeClose();
								OneToOneChatChangeClose.Read(iprot);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								OneToOneChatChangeMessage = new OneToOneChatChangeMessage();
								OneToOneChatChangeMessage.Read(iprot);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						// Unknown IDs are skipped, so extra fields from a sender do not stop the
						// read.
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("OneToOneChatChangeBase");
				oprot.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				// The null check matters because the flag stays true after a null assignment; with
				// it, such a field is left out rather than causing a Write call on null.
				if (OneToOneChatChangePropose != null && __isset.OneToOneChatChangePropose) {
					field.Name = "OneToOneChatChangePropose";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					OneToOneChatChangePropose.Write(oprot);
					oprot.WriteFieldEnd();
				}
				if (OneToOneChatChangeProposeReply != null && __isset.OneToOneChatChangeProposeReply) {
					field.Name = "OneToOneChatChangeProposeReply";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 2;
					oprot.WriteFieldBegin(field);
					OneToOneChatChangeProposeReply.Write(oprot);
					oprot.WriteFieldEnd();
				}
				if (OneToOneChatChangeClose != null && __isset.OneToOneChatChangeClose) {
					field.Name = "OneToOneChatChangeClose";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 3;
					oprot.WriteFieldBegin(field);
					OneToOneChatChangeClose.Write(oprot);
					oprot.WriteFieldEnd();
				}
				if (OneToOneChatChangeMessage != null && __isset.OneToOneChatChangeMessage) {
					field.Name = "OneToOneChatChangeMessage";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 4;
					oprot.WriteFieldBegin(field);
					OneToOneChatChangeMessage.Write(oprot);
					oprot.WriteFieldEnd();
				}
				// The stop marker ends the reader's field loop for this struct.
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
