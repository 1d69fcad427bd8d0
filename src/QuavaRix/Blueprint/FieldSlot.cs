/*
 * Pairs a FieldSlotType with a reference ID and serializes both with Thrift; FieldSlotTable reads
 * one per map entry, and only fields assigned through their setters are written back.
 */
namespace QuavaRix.Blueprint
{
	public class FieldSlot : Thrift.Protocol.TBase
	{
		private FieldSlotType _Type;
		private int _ReferenceID;

		public FieldSlot() {
		}

		public FieldSlotType Type
		{
			get
			{
				return _Type;
			}
			set
			{
				__isset.Type = true;
				this._Type = value;
			}
		}

		public int ReferenceID
		{
			get
			{
				return _ReferenceID;
			}
			set
			{
				__isset.ReferenceID = true;
				this._ReferenceID = value;
			}
		}


		private Isset __isset;
		private struct Isset {
			public bool Type;
			public bool ReferenceID;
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
								// The enum travels as a plain I32, and the cast keeps any integer,
								// even one that matches no named FieldSlotType value; the (int)
								// cast in Write sends that same number back unchanged.
								Type = (FieldSlotType)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.I32) {
								ReferenceID = ip.ReadI32();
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("FieldSlot");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				// Both fields are value types, so the flag alone decides, and an assigned Type
				// whose value is 0 is still written.
				if (__isset.Type) {
					field.Name = "Type";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32((int)Type);
					op.WriteFieldEnd();
				}
				if (__isset.ReferenceID) {
					field.Name = "ReferenceID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32(ReferenceID);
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
