/*
 * Carries an integer ID, two product code strings and a double price, and moves them to and from a
 * Thrift protocol as a struct with field IDs 1 to 4. Each setter records the assignment in Isset.
 * Read sets a property only when its field ID arrives with the expected wire type and skips
 * anything else, so the stream stays aligned. Write emits only flagged fields, in ID order, before
 * the stop marker. In both directions recursion depth is raised on entry and lowered in finally.
 */
namespace QuavaRix.Blueprint
{
	public class Payment : Thrift.Protocol.TBase
	{
		private int _ID;
		private string _GoogleProductCode;
		private string _AppleProductCode;
		private double _AdbrixPrice;

		public Payment() {
		}

		public int ID
		{
			get
			{
				return _ID;
			}
			set
			{
				__isset.ID = true;
				this._ID = value;
			}
		}

		public string GoogleProductCode
		{
			get
			{
				return _GoogleProductCode;
			}
			set
			{
				__isset.GoogleProductCode = true;
				this._GoogleProductCode = value;
			}
		}

		public string AppleProductCode
		{
			get
			{
				return _AppleProductCode;
			}
			set
			{
				__isset.AppleProductCode = true;
				this._AppleProductCode = value;
			}
		}

		public double AdbrixPrice
		{
			get
			{
				return _AdbrixPrice;
			}
			set
			{
				__isset.AdbrixPrice = true;
				this._AdbrixPrice = value;
			}
		}


		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool GoogleProductCode;
			public bool AppleProductCode;
			public bool AdbrixPrice;
		}

		public void Read (Thrift.Protocol.TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				ip.ReadStructBegin();
				while (true)
				{
					field = ip.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						// The ID and the type must both match; for example, a field 1 sent as a
						// string is skipped, and ID keeps its previous value and flag.
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32) {
								ID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.String) {
								GoogleProductCode = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.String) {
								AppleProductCode = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.Double) {
								AdbrixPrice = ip.ReadDouble();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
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

		public void Write(Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Payment");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				// The string fields need a non-null value as well as the flag, since setting
				// either code to null still marks it as set.
				if (GoogleProductCode != null && __isset.GoogleProductCode) {
					field.Name = "GoogleProductCode";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteString(GoogleProductCode);
					op.WriteFieldEnd();
				}
				if (AppleProductCode != null && __isset.AppleProductCode) {
					field.Name = "AppleProductCode";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteString(AppleProductCode);
					op.WriteFieldEnd();
				}
				// A double cannot be null, so AdbrixPrice is written whenever it was assigned,
				// including an assigned 0.0.
				if (__isset.AdbrixPrice) {
					field.Name = "AdbrixPrice";
					field.Type = Thrift.Protocol.TType.Double;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteDouble(AdbrixPrice);
					op.WriteFieldEnd();
				}
				// The stop marker ends the field list that Read's loop waits for.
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
