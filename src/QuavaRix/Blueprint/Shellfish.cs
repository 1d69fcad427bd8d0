/*
 * Holds an ID, a name and two integer values, and moves them to and from a Thrift protocol stream
 * under field IDs 1 to 4. Every setter raises a flag in the private Isset struct, and Write emits
 * only flagged fields; Read assigns through the setters, so each field found in the input is
 * flagged. Name is the only reference field, and Write needs it both flagged and non-null before
 * emitting it.
 */
namespace QuavaRix.Blueprint
{
	public class Shellfish : Thrift.Protocol.TBase
	{
		private int _ID;
		private string _Name;
		private int _Reward;
		private int _BundleNumber;

		public Shellfish() {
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

		public string Name
		{
			get
			{
				return _Name;
			}
			set
			{
				// Assigning null still raises the flag, yet Write omits field 2 in that case, so a
				// later Read of that output leaves Name null and unflagged.
				__isset.Name = true;
				this._Name = value;
			}
		}

		public int Reward
		{
			get
			{
				return _Reward;
			}
			set
			{
				__isset.Reward = true;
				this._Reward = value;
			}
		}

		public int BundleNumber
		{
			get
			{
				return _BundleNumber;
			}
			set
			{
				__isset.BundleNumber = true;
				this._BundleNumber = value;
			}
		}


		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool Name;
			public bool Reward;
			public bool BundleNumber;
		}

		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// Paired with the decrement in finally, keeping the protocol's depth count balanced
			// when reading fails.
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
							// Only a String-typed field 2 is taken as the name; any other type is
							// skipped and Name keeps its previous value.
							if (field.Type == Thrift.Protocol.TType.String) {
								Name = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Reward = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.I32) {
								BundleNumber = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						// Unknown field IDs are skipped by wire type so newer fields in the input
						// do not break reading.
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Shellfish");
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
				// Both checks matter: with Name set to null the flag alone is true, and the null
				// test keeps WriteString from being called with null.
				if (Name != null && __isset.Name) {
					field.Name = "Name";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteString(Name);
					op.WriteFieldEnd();
				}
				if (__isset.Reward) {
					field.Name = "Reward";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI32(Reward);
					op.WriteFieldEnd();
				}
				if (__isset.BundleNumber) {
					field.Name = "BundleNumber";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteI32(BundleNumber);
					op.WriteFieldEnd();
				}
				// Ends the field list so the reading loop in Read terminates.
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
