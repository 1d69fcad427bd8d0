/*
 * Wraps an optional nested FurnitureCollectionChangeRewarded struct as field 1, handing its
 * encoding to that struct's own Read and Write between this struct's begin and end markers.
 * Presence is tracked by an Isset flag that the property setter raises. Write needs both the flag
 * and a non-null value, so assigning null leaves the field out.
 */
using Thrift.Protocol;

namespace QuavaRix
{
	public class FurnitureCollectionChangeBase : TBase
	{
		private FurnitureCollectionChangeRewarded _FurnitureCollectionChangeRewarded;
		private Isset __isset;

		public FurnitureCollectionChangeBase()
		{
		}

		public FurnitureCollectionChangeRewarded FurnitureCollectionChangeRewarded
		{
			get { return _FurnitureCollectionChangeRewarded; }
			set { this.__isset.FurnitureCollectionChangeRewarded = true; _FurnitureCollectionChangeRewarded = value; }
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
						if (field.Type == TType.Struct) {
							// The nested object is created before its Read call consumes the inner
							// struct from the same protocol; a second field 1 replaces the first.
							this.FurnitureCollectionChangeRewarded = new FurnitureCollectionChangeRewarded();
							this.FurnitureCollectionChangeRewarded.Read(ip);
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
				// Runs even if the nested read throws, keeping the protocol's depth count balanced
				// with the increment above.
				ip.DecrementRecursionDepth();
			}
		}

		public void Write(TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("FurnitureCollectionChangeBase");
				op.WriteStructBegin(struc);
				TField field = new TField();
				if (__isset.FurnitureCollectionChangeRewarded && this.FurnitureCollectionChangeRewarded != null) {
					field.Name = "FurnitureCollectionChangeRewarded";
					field.Type = TType.Struct;
					field.ID = 1;
					op.WriteFieldBegin(field);
					// The nested Write emits its own struct markers and field stop inside this
					// field.
					this.FurnitureCollectionChangeRewarded.Write(op);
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
			public bool FurnitureCollectionChangeRewarded;
		}
	}

}
