/*
 * Holds an ID, an exchange kind and two integer amounts, and moves them to and from a Thrift
 * protocol stream under field IDs 1 to 4. Every setter raises a flag in the private Isset struct;
 * Write emits only flagged fields, and Read assigns through the setters, so fields present in the
 * input are flagged and written back. The exchange kind travels on the wire as a plain 32-bit
 * integer and is cast to and from RoseShopExchangeType at each end.
 */
namespace QuavaRix.Blueprint
{
	public class RoseShop : Thrift.Protocol.TBase
	{
		private int _ID;
		/// <summary>
		/// Stored as the enum type, but read and written as an I32 field, so the wire form is the
		/// underlying integer value.
		/// </summary>
		private RoseShopExchangeType _Exchange;
		private int _Crystal;
		private int _TicketAmount;

		public RoseShop() {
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

		public RoseShopExchangeType Exchange
		{
			get
			{
				return _Exchange;
			}
			set
			{
				// Flagging happens for any value, including the enum's zero value, so an explicit
				// assignment is always written.
				__isset.Exchange = true;
				this._Exchange = value;
			}
		}

		public int Crystal
		{
			get
			{
				return _Crystal;
			}
			set
			{
				__isset.Crystal = true;
				this._Crystal = value;
			}
		}

		public int TicketAmount
		{
			get
			{
				return _TicketAmount;
			}
			set
			{
				__isset.TicketAmount = true;
				this._TicketAmount = value;
			}
		}


		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool Exchange;
			public bool Crystal;
			public bool TicketAmount;
		}

		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// The matching decrement sits in the finally block so the depth count is restored if a
			// nested read throws.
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
								ID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.I32) {
								// A C# cast from int to an enum does no range check, so an integer
								// with no named member, such as 99, is stored as is and written
								// back unchanged.
								Exchange = (RoseShopExchangeType)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Crystal = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.I32) {
								TicketAmount = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							break;
					}
					// Closes the current field before the next header is read; it runs after both
					// the read and the skip paths.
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("RoseShop");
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
				if (__isset.Exchange) {
					field.Name = "Exchange";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					// Cast back to its integer so the field type matches the I32 check in Read.
					op.WriteI32((int)Exchange);
					op.WriteFieldEnd();
				}
				if (__isset.Crystal) {
					field.Name = "Crystal";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI32(Crystal);
					op.WriteFieldEnd();
				}
				if (__isset.TicketAmount) {
					field.Name = "TicketAmount";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteI32(TicketAmount);
					op.WriteFieldEnd();
				}
				// Ends the field list; Read stops its loop on this marker.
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
