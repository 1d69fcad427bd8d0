/*
 * Holds three optional strings and converts them to and from the Thrift struct form as fields 1 to
 * 3. Each setter also raises a flag in __isset, and Write checks that flag, so only strings that
 * were assigned and are not null go out. Read fills the properties through those same setters, so
 * every field it reads counts as assigned.
 */
namespace QuavaRix.Blueprint.L10N
{
	public class Emotion : Thrift.Protocol.TBase
	{
		private string _ExtName;
		private string _MaleSpeak;
		private string _FemaleSpeak;

		public Emotion() {
		}

		public string ExtName
		{
			get
			{
				return _ExtName;
			}
			set
			{
				__isset.ExtName = true;
				this._ExtName = value;
			}
		}

		public string MaleSpeak
		{
			get
			{
				return _MaleSpeak;
			}
			set
			{
				__isset.MaleSpeak = true;
				this._MaleSpeak = value;
			}
		}

		public string FemaleSpeak
		{
			get
			{
				return _FemaleSpeak;
			}
			set
			{
				__isset.FemaleSpeak = true;
				this._FemaleSpeak = value;
			}
		}


		/// <summary>
		/// Tracks which properties have been assigned; on a fresh instance every flag is false, so
		/// Write emits only the stop marker.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool ExtName;
			public bool MaleSpeak;
			public bool FemaleSpeak;
		}

		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// Paired with the decrement in finally so the protocol's depth count stays balanced
			// even when a read throws.
			ip.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				ip.ReadStructBegin();
				while (true)
				{
					field = ip.ReadFieldBegin();
					// The stop marker ends the struct; fields may arrive in any order, and fields
					// that never arrive keep their earlier values.
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.String) {
								ExtName = ip.ReadString();
							} else { 
								// A known ID carrying an unexpected wire type is skipped rather
								// than read, leaving the property and its flag untouched.
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.String) {
								MaleSpeak = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.String) {
								FemaleSpeak = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						default: 
							// Unknown IDs are skipped whole, so data with extra fields still
							// reads.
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Emotion");
				op.WriteStructBegin(struc);
				// One TField instance is reused; each block overwrites its name, type and ID
				// before writing.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				// Assigning null through the setter still raises the flag, but this null check
				// keeps that field off the wire.
				if (ExtName != null && __isset.ExtName) {
					field.Name = "ExtName";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteString(ExtName);
					op.WriteFieldEnd();
				}
				if (MaleSpeak != null && __isset.MaleSpeak) {
					field.Name = "MaleSpeak";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteString(MaleSpeak);
					op.WriteFieldEnd();
				}
				if (FemaleSpeak != null && __isset.FemaleSpeak) {
					field.Name = "FemaleSpeak";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteString(FemaleSpeak);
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
