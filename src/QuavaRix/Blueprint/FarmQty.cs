/*
 * Holds a level paired with a maximum quantity and serializes both with Thrift; FarmQtyTable
 * builds one per map entry, and the flags raised by the setters decide which of the two fields
 * Write emits.
 */
namespace QuavaRix.Blueprint
{
	public class FarmQty : Thrift.Protocol.TBase
	{
		private short _Lv;
		private int _MaxQty;

		public FarmQty() {
		}

		public short Lv
		{
			get
			{
				return _Lv;
			}
			set
			{
				__isset.Lv = true;
				this._Lv = value;
			}
		}

		public int MaxQty
		{
			get
			{
				return _MaxQty;
			}
			set
			{
				__isset.MaxQty = true;
				this._MaxQty = value;
			}
		}


		private Isset __isset;
		private struct Isset {
			public bool Lv;
			public bool MaxQty;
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
							// Lv is read only from an I16 field, so an I32 value under ID 1 is
							// skipped, leaving Lv at 0 and unflagged, and Write then omits it.
							if (field.Type == Thrift.Protocol.TType.I16) {
								Lv = ip.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.I32) {
								MaxQty = ip.ReadI32();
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
			// The finally block restores the depth count even if the protocol throws while
			// writing.
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("FarmQty");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.Lv) {
					field.Name = "Lv";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI16(Lv);
					op.WriteFieldEnd();
				}
				if (__isset.MaxQty) {
					field.Name = "MaxQty";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32(MaxQty);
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
