/*
 * Maps a struct with no fields onto a Thrift protocol: Write emits only the struct begin, a stop
 * marker and the struct end, while Read consumes and discards every field it meets until the stop
 * marker.
 */
namespace QuavaRix.Blueprint
{
	public class RandomBoxSetCoinExp : Thrift.Protocol.TBase
	{

		public RandomBoxSetCoinExp() {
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
						// Every field ID falls here; skipping by wire type keeps the stream
						// positioned on the next field.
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("RandomBoxSetCoinExp");
				op.WriteStructBegin(struc);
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
