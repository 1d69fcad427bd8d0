/*
 * Holds an ID, a level and a coin price, serialized as optional Thrift fields 1 (i32), 2 (i16) and
 * 3 (i32). Setters raise Isset flags and Write emits only flagged fields, so values never assigned
 * are left off the wire. Read assigns through the setters, which makes received values round-trip.
 * Fields with unknown IDs or mismatched types are skipped.
 */
namespace QuavaRix.Blueprint
{
	public class Boat : Thrift.Protocol.TBase
	{
		private int _ID;
		private short _Lv;
		private int _PriceCoin;

		public Boat() {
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

		public int PriceCoin
		{
			get
			{
				return _PriceCoin;
			}
			set
			{
				__isset.PriceCoin = true;
				this._PriceCoin = value;
			}
		}


		/// <summary>
		/// Flags start false and are raised only by the setters; nothing here resets them.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool Lv;
			public bool PriceCoin;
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
								ID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							// Lv must arrive typed I16; a field 2 sent as I32 is skipped and Lv
							// stays unset.
							if (field.Type == Thrift.Protocol.TType.I16) {
								Lv = ip.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.I32) {
								PriceCoin = ip.ReadI32();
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
				// In a finally block so the depth counter is lowered even when a read throws.
				ip.DecrementRecursionDepth();
			}
		}

		public void Write(Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Boat");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				// Fields are written in ascending ID order, and each is written only if its flag
				// is set, e.g. PriceCoin = 0 assigned explicitly is written while an unassigned
				// PriceCoin is not.
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				if (__isset.Lv) {
					field.Name = "Lv";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI16(Lv);
					op.WriteFieldEnd();
				}
				if (__isset.PriceCoin) {
					field.Name = "PriceCoin";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI32(PriceCoin);
					op.WriteFieldEnd();
				}
				// Stop is written even when no field was emitted, producing an empty struct that
				// Read accepts.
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
