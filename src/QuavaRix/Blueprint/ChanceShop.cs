/*
 * Serializes one chance-shop row as a Thrift struct of four optional fields: ChanceShopID (1,
 * I32), Action (2, I32 holding the enum), LevLimit (3, I16) and Value (4, I32). Each setter raises
 * its own flag in the private Isset struct. Write emits only the flagged fields, in ID order, and
 * then the stop marker. Read assigns through those setters, so whatever was on the wire is written
 * again, and absent fields stay unflagged at their defaults.
 */
namespace QuavaRix.Blueprint
{
	public class ChanceShop : Thrift.Protocol.TBase
	{
		private int _ChanceShopID;
		private ChanceShopAction _Action;
		private short _LevLimit;
		private int _Value;

		public ChanceShop() {
		}

		public int ChanceShopID
		{
			get
			{
				return _ChanceShopID;
			}
			set
			{
				__isset.ChanceShopID = true;
				this._ChanceShopID = value;
			}
		}

		public ChanceShopAction Action
		{
			get
			{
				return _Action;
			}
			set
			{
				__isset.Action = true;
				this._Action = value;
			}
		}

		public short LevLimit
		{
			get
			{
				return _LevLimit;
			}
			set
			{
				__isset.LevLimit = true;
				this._LevLimit = value;
			}
		}

		public int Value
		{
			get
			{
				return _Value;
			}
			set
			{
				__isset.Value = true;
				this._Value = value;
			}
		}


		/// <summary>
		/// There is one flag per field. A field holding zero is still written if it was assigned,
		/// while a field never assigned is left out even though it also reads as zero.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool ChanceShopID;
			public bool Action;
			public bool LevLimit;
			public bool Value;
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
							if (field.Type == Thrift.Protocol.TType.I32) {
								ChanceShopID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.I32) {
								// The raw integer is cast straight to the enum, so any value on
								// the wire is kept, whether or not a named member matches it.
								Action = (ChanceShopAction)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							// Field 3 is accepted only as an I16. The same ID arriving with
							// another type, such as I32, is skipped and LevLimit stays unset.
							if (field.Type == Thrift.Protocol.TType.I16) {
								LevLimit = ip.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Value = ip.ReadI32();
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ChanceShop");
				op.WriteStructBegin(struc);
				// One TField instance is refilled for each emitted field. Example: with only Value
				// set to 5, the output holds field 4 with the value 5 and then the stop marker.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.ChanceShopID) {
					field.Name = "ChanceShopID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ChanceShopID);
					op.WriteFieldEnd();
				}
				if (__isset.Action) {
					field.Name = "Action";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32((int)Action);
					op.WriteFieldEnd();
				}
				if (__isset.LevLimit) {
					field.Name = "LevLimit";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI16(LevLimit);
					op.WriteFieldEnd();
				}
				if (__isset.Value) {
					field.Name = "Value";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteI32(Value);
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
