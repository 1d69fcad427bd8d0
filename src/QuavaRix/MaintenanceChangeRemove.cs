/*
 * Defines a Thrift struct with no fields: Read consumes and skips whatever fields arrive up to the
 * stop marker, and Write emits only the struct begin, the stop marker and the struct end.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace QuavaRix
{
	public class MaintenanceChangeRemove : TBase
	{
		public MaintenanceChangeRemove()
		{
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
					// Every field ID falls through to Skip, so any extra data a sender includes is
					// discarded without error.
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
				TStruct struc = new TStruct("MaintenanceChangeRemove");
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
