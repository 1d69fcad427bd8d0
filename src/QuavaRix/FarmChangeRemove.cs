/*
 * Identifies one farm to remove by its int number, Thrift field ID 1, and is nested in
 * FarmChangeBase under field ID 3. Read takes field 1 only when it arrives as I32 and skips
 * anything else until Stop. Write sends FarmNo only if its setter has run; otherwise the struct is
 * empty on the wire.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix {
	public class FarmChangeRemove : Thrift.Protocol.TBase
	{
		private int _FarmNo;
		public int FarmNo
		{
			get
			{
				return _FarmNo;
			}
			set
			{
				__isset.FarmNo = true;
				this._FarmNo = value;
			}
		}

		private Isset __isset;
		private struct Isset {
			public bool FarmNo;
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
								FarmNo = ip.ReadI32();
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

		public void Write(TProtocol op) {
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("FarmChangeRemove");
				op.WriteStructBegin(struc);
				TField field = new TField();
				// An unassigned FarmNo produces a remove with no target, and on a newly created
				// reader FarmNo stays at 0.
				if (__isset.FarmNo) {
					field.Name = "FarmNo";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(FarmNo);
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
