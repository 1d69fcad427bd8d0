/*
 * Carries a single CloseAt time as a Thrift struct, encoded as the DateTime tick count in an I64
 * field with ID 2. Write emits it only after the setter has flagged it, and Read rebuilds the
 * DateTime from the ticks through the same setter.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace QuavaRix
{
	public class Maintenance : TBase
	{
		private DateTime _CloseAt;
		private Isset __isset;

		public Maintenance()
		{
		}

		public DateTime CloseAt
		{
			get
			{
				return _CloseAt;
			}
			set
			{
				__isset.CloseAt = true;
				this._CloseAt = value;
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
						case 2:
						if (field.Type == TType.I64) {
							// new DateTime(ticks) yields Kind Unspecified, because Ticks does not
							// carry the Kind, and a tick count outside the DateTime range, such as
							// a negative one, throws ArgumentOutOfRangeException.
							CloseAt = new DateTime(ip.ReadI64());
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
				TStruct struc = new TStruct("Maintenance");
				op.WriteStructBegin(struc);
				TField field = new TField();
				if (__isset.CloseAt) {
					field.Name = "CloseAt";
					field.Type = TType.I64;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI64(CloseAt.Ticks);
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

		private struct Isset {
			public bool CloseAt;
		}
	}
}
