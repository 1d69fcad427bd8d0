/*
 * Pairs an integer StuffID with a nested RewardItem and moves the pair over a Thrift protocol.
 * Setters raise presence flags, Read assigns through them, and Write sends only flagged fields, so
 * the fields a record writes match those it read or was given.
 */
namespace QuavaRix.Blueprint
{
	public class SkillTicketExchange : Thrift.Protocol.TBase
	{
		private int _StuffID;
		private RewardItem _Ticket;

		public SkillTicketExchange() {
		}

		public int StuffID
		{
			get
			{
				return _StuffID;
			}
			set
			{
				__isset.StuffID = true;
				this._StuffID = value;
			}
		}

		public RewardItem Ticket
		{
			get
			{
				return _Ticket;
			}
			set
			{
				__isset.Ticket = true;
				this._Ticket = value;
			}
		}


		private Isset __isset;
		private struct Isset {
			public bool StuffID;
			public bool Ticket;
		}

		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// Depth is raised before reading so that RewardItem's nested Read counts toward the
			// protocol's limit, and it is lowered in finally even on failure.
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
							if (field.Type == Thrift.Protocol.TType.I32) {
								StuffID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								// A new RewardItem is created for each read, replacing any earlier
								// one.
								Ticket = new RewardItem();
								Ticket.Read(ip);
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("SkillTicketExchange");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				// StuffID is written whenever it was assigned, even as 0, while Ticket also needs
				// a non-null value.
				if (__isset.StuffID) {
					field.Name = "StuffID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(StuffID);
					op.WriteFieldEnd();
				}
				if (Ticket != null && __isset.Ticket) {
					field.Name = "Ticket";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 2;
					op.WriteFieldBegin(field);
					Ticket.Write(op);
					op.WriteFieldEnd();
				}
				// Stop ends the loop in Read.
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
