/*
 * Holds a single 32-bit integer, CollectionRef, as optional field 1 of a Thrift struct and moves
 * it to and from a TProtocol. An int cannot be null, so Write decides presence only from the Isset
 * flag that the setter raises. An explicitly set 0 is therefore written, while an unset field is
 * not.
 */
using Thrift.Protocol;

namespace QuavaRix
{
	public class FurnitureCollectionChangeRewarded : TBase
	{
		private int _CollectionRef;
		private Isset __isset;

		public FurnitureCollectionChangeRewarded()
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
							// Assigning through the property raises the flag, so a decoded value
							// is written again by Write.
							CollectionRef = ip.ReadI32();
						} else { 
							// A field 1 with any other wire type is skipped, leaving CollectionRef
							// at 0 and its flag false.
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
				ip.DecrementRecursionDepth();
			}
		}

		public void Write(TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("FurnitureCollectionChangeRewarded");
				op.WriteStructBegin(struc);
				TField field = new TField();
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
