/*
 * Moves two 32-bit integers through a Thrift protocol. Each setter records that its value was
 * assigned. Write emits only the assigned values, under field IDs 1 and 2. Read loops over
 * incoming fields until the stop marker and stores matches through the same setters, so an object
 * that has been read writes back exactly the fields it received.
 */
namespace QuavaRix.Blueprint
{
	public class DwellerActionSlot : Thrift.Protocol.TBase
	{
		private int _Capacity;
		private int _InteriorPoint;

		public DwellerActionSlot() {
		}

		public int Capacity
		{
			get
			{
				return _Capacity;
			}
			set
			{
				__isset.Capacity = true;
				this._Capacity = value;
			}
		}

		public int InteriorPoint
		{
			get
			{
				return _InteriorPoint;
			}
			set
			{
				__isset.InteriorPoint = true;
				this._InteriorPoint = value;
			}
		}


		/// <summary>
		/// Records which values were assigned, either by a setter or by Read. On a new object both
		/// flags are false, so Write then emits only the stop marker.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool Capacity;
			public bool InteriorPoint;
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
							// A field with ID 1 but a different wire type is skipped rather than
							// misread, which leaves Capacity and its flag unchanged.
							if (field.Type == Thrift.Protocol.TType.I32) {
								Capacity = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.I32) {
								InteriorPoint = ip.ReadI32();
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("DwellerActionSlot");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				// Example: with only Capacity set to 5, the output holds field 1 with value 5,
				// then the stop marker. A reader then sees InteriorPoint as 0 with its flag false.
				if (__isset.Capacity) {
					field.Name = "Capacity";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(Capacity);
					op.WriteFieldEnd();
				}
				if (__isset.InteriorPoint) {
					field.Name = "InteriorPoint";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32(InteriorPoint);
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
