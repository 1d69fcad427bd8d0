/*
 * Carries seven settings, six 32-bit integers and one nested RewardItem, and serialises them
 * through a Thrift protocol under field IDs 1 to 7. Setters record presence in __isset, Read fills
 * properties through those setters, and Write emits only the fields marked present, in ascending
 * ID order. The nested RewardItem is read and written by handing the same protocol to its own Read
 * and Write, inside this struct's recursion-depth bracket.
 */
namespace QuavaRix.Blueprint
{
	public class RaftOrder : Thrift.Protocol.TBase
	{
		private int _Line1CoinPml;
		private int _Line1RaftPointPml;
		private int _Line2CoinPml;
		private int _Line2RaftPointPml;
		private int _Line3RaftPointPml;
		private RewardItem _Line3RewardTicket;
		private int _HelperRewardHeart;

		public RaftOrder() {
		}

		public int Line1CoinPml
		{
			get
			{
				return _Line1CoinPml;
			}
			set
			{
				// Even a value of 0 sets the flag, so an explicit 0 is written, while a never-set
				// field, which also holds 0, is left out.
				__isset.Line1CoinPml = true;
				this._Line1CoinPml = value;
			}
		}

		public int Line1RaftPointPml
		{
			get
			{
				return _Line1RaftPointPml;
			}
			set
			{
				__isset.Line1RaftPointPml = true;
				this._Line1RaftPointPml = value;
			}
		}

		public int Line2CoinPml
		{
			get
			{
				return _Line2CoinPml;
			}
			set
			{
				__isset.Line2CoinPml = true;
				this._Line2CoinPml = value;
			}
		}

		public int Line2RaftPointPml
		{
			get
			{
				return _Line2RaftPointPml;
			}
			set
			{
				__isset.Line2RaftPointPml = true;
				this._Line2RaftPointPml = value;
			}
		}

		public int Line3RaftPointPml
		{
			get
			{
				return _Line3RaftPointPml;
			}
			set
			{
				__isset.Line3RaftPointPml = true;
				this._Line3RaftPointPml = value;
			}
		}

		public RewardItem Line3RewardTicket
		{
			get
			{
				return _Line3RewardTicket;
			}
			set
			{
				__isset.Line3RewardTicket = true;
				this._Line3RewardTicket = value;
			}
		}

		public int HelperRewardHeart
		{
			get
			{
				return _HelperRewardHeart;
			}
			set
			{
				__isset.HelperRewardHeart = true;
				this._HelperRewardHeart = value;
			}
		}


		/// <summary>
		/// Zeroed by the default constructor, so a field missing from the stream keeps both its
		/// default value and a false flag.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool Line1CoinPml;
			public bool Line1RaftPointPml;
			public bool Line2CoinPml;
			public bool Line2RaftPointPml;
			public bool Line3RaftPointPml;
			public bool Line3RewardTicket;
			public bool HelperRewardHeart;
		}

		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// Depth is raised before any read, so nested structs such as Line3RewardTicket count
			// toward the protocol's limit; the finally block lowers it again even if a read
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
							if (field.Type == Thrift.Protocol.TType.I32) {
								Line1CoinPml = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Line1RaftPointPml = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Line2CoinPml = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Line2RaftPointPml = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Line3RaftPointPml = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							// A fresh RewardItem is created and assigned before its Read runs, so
							// the property and its flag are already set while the nested fields
							// are consumed; a second field 6 replaces the earlier object instead
							// of merging into it.
							if (field.Type == Thrift.Protocol.TType.Struct) {
								Line3RewardTicket = new RewardItem();
								Line3RewardTicket.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 7:
							if (field.Type == Thrift.Protocol.TType.I32) {
								HelperRewardHeart = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						// IDs outside 1 to 7, and known IDs with the wrong wire type, are skipped
						// according to their type, which keeps the stream aligned on the next
						// field header.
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("RaftOrder");
				op.WriteStructBegin(struc);
				// The single TField is refilled for each emitted field; only its name, type and ID
				// change between blocks.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.Line1CoinPml) {
					field.Name = "Line1CoinPml";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(Line1CoinPml);
					op.WriteFieldEnd();
				}
				if (__isset.Line1RaftPointPml) {
					field.Name = "Line1RaftPointPml";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32(Line1RaftPointPml);
					op.WriteFieldEnd();
				}
				if (__isset.Line2CoinPml) {
					field.Name = "Line2CoinPml";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI32(Line2CoinPml);
					op.WriteFieldEnd();
				}
				if (__isset.Line2RaftPointPml) {
					field.Name = "Line2RaftPointPml";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteI32(Line2RaftPointPml);
					op.WriteFieldEnd();
				}
				if (__isset.Line3RaftPointPml) {
					field.Name = "Line3RaftPointPml";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 5;
					op.WriteFieldBegin(field);
					op.WriteI32(Line3RaftPointPml);
					op.WriteFieldEnd();
				}
				// The nested reward needs a non-null reference as well as its flag. Assigning null
				// sets the flag yet emits nothing, so reading the output back yields a null
				// property with its flag false.
				if (Line3RewardTicket != null && __isset.Line3RewardTicket) {
					field.Name = "Line3RewardTicket";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 6;
					op.WriteFieldBegin(field);
					Line3RewardTicket.Write(op);
					op.WriteFieldEnd();
				}
				if (__isset.HelperRewardHeart) {
					field.Name = "HelperRewardHeart";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 7;
					op.WriteFieldBegin(field);
					op.WriteI32(HelperRewardHeart);
					op.WriteFieldEnd();
				}
				// The Stop marker ends the field list and is what Read's loop waits for; without
				// it a reader would run on into the following bytes.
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
