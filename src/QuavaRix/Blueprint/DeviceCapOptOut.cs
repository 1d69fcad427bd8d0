/*
 * Holds a device capability together with up to three match conditions, each made of a target, a
 * string value and an operation, and converts it to and from a Thrift protocol stream. Setters
 * flag each value in __isset as present. Read assigns through those setters, and Write emits only
 * flagged values, in field ID order 1 to 10. Each of the three condition groups is read and
 * written on its own, so any of them can be absent on the wire.
 */
namespace QuavaRix.Blueprint
{
	public class DeviceCapOptOut : Thrift.Protocol.TBase
	{
		private DeviceCapabilityType _Capability;
		private MatchTarget _MatchTarget1;
		private string _MatchValue1;
		private MatchOperation _MatchOp1;
		private MatchTarget _MatchTarget2;
		private string _MatchValue2;
		private MatchOperation _MatchOp2;
		private MatchTarget _MatchTarget3;
		private string _MatchValue3;
		private MatchOperation _MatchOp3;

		public DeviceCapOptOut() {
		}

		public DeviceCapabilityType Capability
		{
			get
			{
				return _Capability;
			}
			set
			{
				__isset.Capability = true;
				this._Capability = value;
			}
		}

		public MatchTarget MatchTarget1
		{
			get
			{
				return _MatchTarget1;
			}
			set
			{
				__isset.MatchTarget1 = true;
				this._MatchTarget1 = value;
			}
		}

		public string MatchValue1
		{
			get
			{
				return _MatchValue1;
			}
			set
			{
				__isset.MatchValue1 = true;
				this._MatchValue1 = value;
			}
		}

		public MatchOperation MatchOp1
		{
			get
			{
				return _MatchOp1;
			}
			set
			{
				__isset.MatchOp1 = true;
				this._MatchOp1 = value;
			}
		}

		public MatchTarget MatchTarget2
		{
			get
			{
				return _MatchTarget2;
			}
			set
			{
				__isset.MatchTarget2 = true;
				this._MatchTarget2 = value;
			}
		}

		public string MatchValue2
		{
			get
			{
				return _MatchValue2;
			}
			set
			{
				__isset.MatchValue2 = true;
				this._MatchValue2 = value;
			}
		}

		public MatchOperation MatchOp2
		{
			get
			{
				return _MatchOp2;
			}
			set
			{
				__isset.MatchOp2 = true;
				this._MatchOp2 = value;
			}
		}

		public MatchTarget MatchTarget3
		{
			get
			{
				return _MatchTarget3;
			}
			set
			{
				__isset.MatchTarget3 = true;
				this._MatchTarget3 = value;
			}
		}

		public string MatchValue3
		{
			get
			{
				return _MatchValue3;
			}
			set
			{
				__isset.MatchValue3 = true;
				this._MatchValue3 = value;
			}
		}

		public MatchOperation MatchOp3
		{
			get
			{
				return _MatchOp3;
			}
			set
			{
				__isset.MatchOp3 = true;
				this._MatchOp3 = value;
			}
		}


		/// <summary>
		/// Presence flags per value, false on a new instance and set by every setter call,
		/// including those made by Read. Nothing shown clears them, so if an instance is reused for
		/// a second Read, it keeps the flags and values from the first for any field the second
		/// stream omits.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool Capability;
			public bool MatchTarget1;
			public bool MatchValue1;
			public bool MatchOp1;
			public bool MatchTarget2;
			public bool MatchValue2;
			public bool MatchOp2;
			public bool MatchTarget3;
			public bool MatchValue3;
			public bool MatchOp3;
		}

		/// <summary>
		/// Each case checks the wire type before reading, so a field whose type does not match is
		/// skipped rather than misread. Unknown IDs, such as 11, are skipped too, so a stream
		/// carrying extra fields still reads.
		/// </summary>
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
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32) {
								// The cast from int to the enum type accepts any value, so a
								// number with no named member is kept as is, and Write sends it
								// back unchanged.
								Capability = (DeviceCapabilityType)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.I32) {
								MatchTarget1 = (MatchTarget)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.String) {
								// If a string field arrives with a different wire type, it is
								// skipped and MatchValue1 stays null.
								MatchValue1 = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.I32) {
								MatchOp1 = (MatchOperation)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.I32) {
								MatchTarget2 = (MatchTarget)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							if (field.Type == Thrift.Protocol.TType.String) {
								MatchValue2 = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 7:
							if (field.Type == Thrift.Protocol.TType.I32) {
								MatchOp2 = (MatchOperation)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 8:
							if (field.Type == Thrift.Protocol.TType.I32) {
								MatchTarget3 = (MatchTarget)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 9:
							if (field.Type == Thrift.Protocol.TType.String) {
								MatchValue3 = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 10:
							if (field.Type == Thrift.Protocol.TType.I32) {
								MatchOp3 = (MatchOperation)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							break;
					}
					// ReadFieldEnd runs for every field, including skipped ones, which keeps the
					// protocol's field framing in step before the next ReadFieldBegin.
					ip.ReadFieldEnd();
				}
				ip.ReadStructEnd();
			}
			finally
			{
				ip.DecrementRecursionDepth();
			}
		}

		/// <summary>
		/// Writes each flagged value as its own field, then the Stop marker that ends Read's loop.
		/// For example, with only Capability and MatchTarget1 set, the stream holds field 1 (I32),
		/// field 2 (I32), then Stop, and the reader leaves the other eight properties at their
		/// defaults and unflagged.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("DeviceCapOptOut");
				op.WriteStructBegin(struc);
				// The single TField is reused; every block sets Name, Type and ID before
				// WriteFieldBegin, so nothing carries over from the previous field.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.Capability) {
					field.Name = "Capability";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					// Enums go on the wire as their underlying int, the same I32 that Read casts
					// back.
					op.WriteI32((int)Capability);
					op.WriteFieldEnd();
				}
				if (__isset.MatchTarget1) {
					field.Name = "MatchTarget1";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32((int)MatchTarget1);
					op.WriteFieldEnd();
				}
				// Strings require both a non-null value and the flag, unlike the enum fields,
				// which are written whenever flagged.
				if (MatchValue1 != null && __isset.MatchValue1) {
					field.Name = "MatchValue1";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteString(MatchValue1);
					op.WriteFieldEnd();
				}
				if (__isset.MatchOp1) {
					field.Name = "MatchOp1";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteI32((int)MatchOp1);
					op.WriteFieldEnd();
				}
				if (__isset.MatchTarget2) {
					field.Name = "MatchTarget2";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 5;
					op.WriteFieldBegin(field);
					op.WriteI32((int)MatchTarget2);
					op.WriteFieldEnd();
				}
				if (MatchValue2 != null && __isset.MatchValue2) {
					field.Name = "MatchValue2";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 6;
					op.WriteFieldBegin(field);
					op.WriteString(MatchValue2);
					op.WriteFieldEnd();
				}
				if (__isset.MatchOp2) {
					field.Name = "MatchOp2";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 7;
					op.WriteFieldBegin(field);
					op.WriteI32((int)MatchOp2);
					op.WriteFieldEnd();
				}
				if (__isset.MatchTarget3) {
					field.Name = "MatchTarget3";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 8;
					op.WriteFieldBegin(field);
					op.WriteI32((int)MatchTarget3);
					op.WriteFieldEnd();
				}
				if (MatchValue3 != null && __isset.MatchValue3) {
					field.Name = "MatchValue3";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 9;
					op.WriteFieldBegin(field);
					op.WriteString(MatchValue3);
					op.WriteFieldEnd();
				}
				if (__isset.MatchOp3) {
					field.Name = "MatchOp3";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 10;
					op.WriteFieldBegin(field);
					op.WriteI32((int)MatchOp3);
					op.WriteFieldEnd();
				}
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				// The finally releases the depth count taken at the start even when a write
				// throws, so the protocol's counter stays balanced for later structs.
				op.DecrementRecursionDepth();
			}
		}

	}

}
