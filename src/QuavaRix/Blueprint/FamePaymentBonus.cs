/*
 * Carries two integers, Percent and Fame, and converts them to and from the Thrift wire format.
 * Setters flag each value as present; Read assigns through them, and Write emits only flagged
 * values in ascending ID order. An untouched instance therefore writes just the Stop marker.
 */
namespace QuavaRix.Blueprint
{
	public class FamePaymentBonus : Thrift.Protocol.TBase
	{
		private int _Percent;
		private int _Fame;

		public FamePaymentBonus() {
		}

		public int Percent
		{
			get
			{
				return _Percent;
			}
			set
			{
				// Assigning 0 still flags Percent for output. A Percent that is never assigned
				// also reads as 0, but Write leaves it out.
				__isset.Percent = true;
				this._Percent = value;
			}
		}

		public int Fame
		{
			get
			{
				return _Fame;
			}
			set
			{
				__isset.Fame = true;
				this._Fame = value;
			}
		}


		private Isset __isset;
		private struct Isset {
			public bool Percent;
			public bool Fame;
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
							// Field 1 sent with any type other than I32 is skipped, and Percent
							// stays unset.
							if (field.Type == Thrift.Protocol.TType.I32) {
								Percent = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Fame = ip.ReadI32();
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("FamePaymentBonus");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.Percent) {
					field.Name = "Percent";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(Percent);
					op.WriteFieldEnd();
				}
				if (__isset.Fame) {
					field.Name = "Fame";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32(Fame);
					op.WriteFieldEnd();
				}
				// This marker ends the struct, and a reader's loop stops when it reaches it.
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
