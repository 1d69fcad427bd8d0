/*
 * Carries a single group reference as an I32 under ID 1 and reads or writes it over a Thrift
 * protocol. The field is sent only once its setter has run.
 */
namespace QuavaRix {
	using System;
	using Thrift;
	using Thrift.Collections;
	using Thrift.Protocol;
	using Thrift.Transport;
	
	
	public class DwellerOrderCollectReq : ReqBase, TBase
	{

		private int _DwellerGroupRef;

		public int DwellerGroupRef
		{
			get
			{
				return _DwellerGroupRef;
			}
			set
			{
				__isset.DwellerGroupRef = true;
				this._DwellerGroupRef = value;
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
							if (field.Type == TType.I32) {
								// A field 1 with any other wire type is skipped, leaving
								// DwellerGroupRef and its flag as they were.
								DwellerGroupRef = ip.ReadI32();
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
				TStruct struc = new TStruct("DwellerOrderCollectReq");
				op.WriteStructBegin(struc);
				TField field = new TField();
				if (__isset.DwellerGroupRef) {
					field.Name = "DwellerGroupRef";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(DwellerGroupRef);
					op.WriteFieldEnd();
				}
				// With the flag unset, the output is just the stop marker, an empty struct.
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}

		struct Isset {
			public bool DwellerGroupRef;
		}
		Isset __isset;

	}

}
