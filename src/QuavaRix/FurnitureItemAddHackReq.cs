/*
 * Encodes a request of a 32-bit FurnitureRef and a 16-bit Count as fields 1 and 2 of a Thrift
 * struct. The setters raise Isset flags, and Write checks each flag before emitting its field.
 * Read fills the properties through those setters, so a decoded request can be written back out
 * with the same fields present.
 */
using Thrift.Protocol;

namespace QuavaRix
{
	public class FurnitureItemAddHackReq : ReqBase, TBase
	{
		private int _FurnitureRef;
		private short _Count;
		private Isset __isset;

		public FurnitureItemAddHackReq()
		{
		}

		public int FurnitureRef
		{
			get { return _FurnitureRef; }
			set { this.__isset.FurnitureRef = true; _FurnitureRef = value; }
		}

		public short Count
		{
			get { return _Count; }
			set { this.__isset.Count = true; _Count = value; }
		}
		

		#region Read/Write

		public void Read (TProtocol ip)
		{
			TField field;
			ip.IncrementRecursionDepth();
			try
			{
				ip.ReadStructBegin();
				while (true)
				{
					field = ip.ReadFieldBegin();
					if (field.Type == TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
					case 1:
						if (field.Type == TType.I32) {
							FurnitureRef = ip.ReadI32();
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
					case 2:
						if (field.Type == TType.I16) {
							// Count must arrive as I16; a value sent with a wider type is skipped,
							// not converted.
							Count = ip.ReadI16();
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
					default: 
						TProtocolUtil.Skip(ip, field.Type);
						break;
					}
					ip.ReadFieldEnd();
				}
				ip.ReadStructEnd();
			}
			finally
			{
				// Decrementing in finally keeps the depth counter balanced with the increment even
				// when reading fails.
				ip.DecrementRecursionDepth();
			}
		}

		public void Write(TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("FurnitureItemAddHackReq");
				op.WriteStructBegin(struc);
				TField field = new TField();
				if (__isset.FurnitureRef) {
					field.Name = "FurnitureRef";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(FurnitureRef);
					op.WriteFieldEnd();
				}
				if (__isset.Count) {
					field.Name = "Count";
					field.Type = TType.I16;
					field.ID = 2;
					op.WriteFieldBegin(field);
					// Count is written as a 16-bit value, so its range is -32768 to 32767.
					op.WriteI16(Count);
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

		#endregion

		private struct Isset
		{
			public bool FurnitureRef;
			public bool Count;
		}
	}

}
