/*
 * Pairs a group reference (I32, ID 1) with a reward time (I64, ID 2) and serializes both over a
 * Thrift protocol. The time travels as DateTime.Ticks and is rebuilt with the DateTime(long)
 * constructor, so only the tick count survives and Kind comes back Unspecified. Each field is
 * written only when its setter has been called.
 */
namespace QuavaRix {
	using System;
	using Thrift;
	using Thrift.Collections;
	using Thrift.Protocol;
	using Thrift.Transport;
	
	
	public class DwellerOrderChangeTime : TBase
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

		private DateTime _RewardAt;

		public DateTime RewardAt
		{
			get
			{
				return _RewardAt;
			}
			set
			{
				__isset.RewardAt = true;
				this._RewardAt = value;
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
								DwellerGroupRef = ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.I64) {
								// A value of DateTime.MinValue is written as 0 and read back as
								// DateTime.MinValue. A negative tick count from the stream makes
								// the constructor throw.
								RewardAt = new DateTime(ip.ReadI64());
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
				TStruct struc = new TStruct("DwellerOrderChangeTime");
				op.WriteStructBegin(struc);
				TField field = new TField();
				// The two fields are independent: a caller may set only the time, and the output
				// then holds field 2 alone.
				if (__isset.DwellerGroupRef) {
					field.Name = "DwellerGroupRef";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(DwellerGroupRef);
					op.WriteFieldEnd();
				}
				if (__isset.RewardAt) {
					field.Name = "RewardAt";
					field.Type = TType.I64;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI64(RewardAt.Ticks);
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
			public bool DwellerGroupRef;
			public bool RewardAt;
		}
		Isset __isset;

	}

}
