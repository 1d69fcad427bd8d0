/*
 * Wraps a single nested DwellerOrder as field 1 and moves it through a Thrift protocol stream,
 * handing the inner fields to the DwellerOrder Read and Write methods. The setter flags the field,
 * and Write emits it only when the flag is set and the reference is not null.
 */
namespace QuavaRix {
	using System;
	using Thrift;
	using Thrift.Collections;
	using Thrift.Protocol;
	using Thrift.Transport;
	
	
	public class DwellerOrderChangeAdd : TBase
	{

		private DwellerOrder _NewDwellerOrder;

		public DwellerOrder NewDwellerOrder
		{
			get
			{
				return _NewDwellerOrder;
			}
			set
			{
				__isset.NewDwellerOrder = true;
				this._NewDwellerOrder = value;
			}
		}


		public void Read (TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				TField field;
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
								// A new instance is created for each occurrence of field 1, so if
								// the field repeats only the last one read is kept.
								NewDwellerOrder = new DwellerOrder();
								NewDwellerOrder.Read(ip);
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
				ip.DecrementRecursionDepth();
			}
		}

		public void Write(TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("DwellerOrderChangeAdd");
				op.WriteStructBegin(struc);
				TField field = new TField();
				// Assigning null still raises the flag, so the null check is what keeps a cleared
				// order out of the output.
				if (NewDwellerOrder != null && __isset.NewDwellerOrder) {
					field.Name = "NewDwellerOrder";
					field.Type = TType.Struct;
					field.ID = 1;
					op.WriteFieldBegin(field);
					NewDwellerOrder.Write(op);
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

		struct Isset {
			public bool NewDwellerOrder;
		}
		Isset __isset;

	}

}
