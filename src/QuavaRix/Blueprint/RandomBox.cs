/*
 * Holds three integer values and moves them to and from a Thrift protocol stream. Each property
 * setter raises a matching flag in the private Isset struct, and Write emits only flagged fields,
 * so a value that was never assigned is left out rather than written as 0. Read assigns through
 * the same setters, so every field found in the input is flagged and written back by a later
 * Write. Fields missing from the input keep their default of 0 and stay unflagged.
 */
namespace QuavaRix.Blueprint
{
	public class RandomBox : Thrift.Protocol.TBase
	{
		private int _ID;
		private int _TicketID;
		private int _CoolTime;

		public RandomBox() {
		}

		public int ID
		{
			get
			{
				return _ID;
			}
			set
			{
				// The flag is raised for any value, including 0, so after ID = 0 Write still emits
				// field 1 with the value 0.
				__isset.ID = true;
				this._ID = value;
			}
		}

		public int TicketID
		{
			get
			{
				return _TicketID;
			}
			set
			{
				__isset.TicketID = true;
				this._TicketID = value;
			}
		}

		public int CoolTime
		{
			get
			{
				return _CoolTime;
			}
			set
			{
				__isset.CoolTime = true;
				this._CoolTime = value;
			}
		}


		/// <summary>
		/// On a new instance this struct holds all false, which is why a fresh RandomBox writes
		/// only a stop marker.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool TicketID;
			public bool CoolTime;
		}

		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// Paired with the decrement in the finally block, so the protocol's depth count is
			// restored even when a read throws partway.
			ip.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				ip.ReadStructBegin();
				// Fields may arrive in any order; the loop ends only at the stop marker that Write
				// places last.
				while (true)
				{
					field = ip.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							// A field 1 that arrives with a type other than I32 is skipped, so ID
							// stays at its previous value and unflagged.
							if (field.Type == Thrift.Protocol.TType.I32) {
								ID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.I32) {
								TicketID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.I32) {
								CoolTime = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						// Unknown field IDs are skipped by wire type, keeping the stream aligned
						// on the next field header.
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("RandomBox");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				if (__isset.TicketID) {
					field.Name = "TicketID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32(TicketID);
					op.WriteFieldEnd();
				}
				if (__isset.CoolTime) {
					field.Name = "CoolTime";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI32(CoolTime);
					op.WriteFieldEnd();
				}
				// This stop marker is what ends the reading loop in Read.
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
