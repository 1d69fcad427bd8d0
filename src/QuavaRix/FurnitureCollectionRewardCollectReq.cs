/*
 * Serializes a request holding one 32-bit CollectionRef as optional field 1 of a Thrift struct.
 * Read fills the property, which also raises its Isset flag. Write emits the field only when that
 * flag is set, so an instance that was never assigned writes just the stop marker.
 */
using Thrift.Protocol;

namespace QuavaRix
{
	public class FurnitureCollectionRewardCollectReq : ReqBase, TBase
	{
		private int _CollectionRef;
		private Isset __isset;

		public FurnitureCollectionRewardCollectReq()
		{
		}

		public int CollectionRef
		{
			get { return _CollectionRef; }
			set { this.__isset.CollectionRef = true; _CollectionRef = value; }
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
							CollectionRef = ip.ReadI32();
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
					default: 
						// Field IDs this class does not define are passed over instead of failing
						// the read.
						TProtocolUtil.Skip(ip, field.Type);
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

		public void Write(TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("FurnitureCollectionRewardCollectReq");
				op.WriteStructBegin(struc);
				TField field = new TField();
				// No range check applies: any int, including 0 or a negative value, is written
				// once the flag is set.
				if (__isset.CollectionRef) {
					field.Name = "CollectionRef";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(CollectionRef);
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
			public bool CollectionRef;
		}
	}

}
