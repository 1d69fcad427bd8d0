/*
 * Describes one fish entry and round-trips it through a Thrift protocol: Read takes its seven
 * numbered fields in any order, and Write emits them in ascending ID order. Each setter marks its
 * field in __isset, and Read assigns through those setters, so only fields that arrived with the
 * expected wire type end up flagged and written back. Habitat is carried as a 32-bit integer and
 * cast to and from FishHabitat.
 */
namespace QuavaRix.Blueprint
{
	public class Fish : Thrift.Protocol.TBase
	{
		private int _ID;
		private string _Name;
		private FishHabitat _Habitat;
		private int _FishRarity;
		private int _FishingFloatIcon1;
		private int _FishingFloatIcon2;
		private int _FishingFloatIcon3;

		/// <summary>
		/// Every flag starts false, so a new Fish writes as an empty struct until its properties
		/// are assigned.
		/// </summary>
		public Fish() {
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

		public string Name
		{
			get
			{
				return _Name;
			}
			set
			{
				__isset.Name = true;
				this._Name = value;
			}
		}

		public FishHabitat Habitat
		{
			get
			{
				return _Habitat;
			}
			set
			{
				__isset.Habitat = true;
				this._Habitat = value;
			}
		}

		public int FishRarity
		{
			get
			{
				return _FishRarity;
			}
			set
			{
				__isset.FishRarity = true;
				this._FishRarity = value;
			}
		}

		public int FishingFloatIcon1
		{
			get
			{
				return _FishingFloatIcon1;
			}
			set
			{
				__isset.FishingFloatIcon1 = true;
				this._FishingFloatIcon1 = value;
			}
		}

		public int FishingFloatIcon2
		{
			get
			{
				return _FishingFloatIcon2;
			}
			set
			{
				__isset.FishingFloatIcon2 = true;
				this._FishingFloatIcon2 = value;
			}
		}

		public int FishingFloatIcon3
		{
			get
			{
				return _FishingFloatIcon3;
			}
			set
			{
				__isset.FishingFloatIcon3 = true;
				this._FishingFloatIcon3 = value;
			}
		}


		/// <summary>
		/// Each flag is set by its setter and is never cleared, so assigning 0 or null still counts
		/// as set.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool Name;
			public bool Habitat;
			public bool FishRarity;
			public bool FishingFloatIcon1;
			public bool FishingFloatIcon2;
			public bool FishingFloatIcon3;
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
					// A Stop type ends the loop, so fields missing from the input keep their
					// defaults and stay unflagged.
					field = ip.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32) {
								ID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.String) {
								Name = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.I32) {
								// The cast accepts any integer, so a Habitat number with no
								// matching FishHabitat name is kept and written back as the same
								// number.
								Habitat = (FishHabitat)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.I32) {
								FishRarity = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.I32) {
								FishingFloatIcon1 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							if (field.Type == Thrift.Protocol.TType.I32) {
								FishingFloatIcon2 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 7:
							if (field.Type == Thrift.Protocol.TType.I32) {
								FishingFloatIcon3 = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						// Unknown IDs are skipped whole, so input that carries extra fields still
						// reads, and those fields are dropped on the next Write.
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Fish");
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
				// Name needs a non-null value as well as the flag; a Name assigned null is flagged
				// but not written.
				if (Name != null && __isset.Name) {
					field.Name = "Name";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteString(Name);
					op.WriteFieldEnd();
				}
				// Habitat is written whenever it was assigned, even if it holds the enum's zero
				// value.
				if (__isset.Habitat) {
					field.Name = "Habitat";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI32((int)Habitat);
					op.WriteFieldEnd();
				}
				if (__isset.FishRarity) {
					field.Name = "FishRarity";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteI32(FishRarity);
					op.WriteFieldEnd();
				}
				if (__isset.FishingFloatIcon1) {
					field.Name = "FishingFloatIcon1";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 5;
					op.WriteFieldBegin(field);
					op.WriteI32(FishingFloatIcon1);
					op.WriteFieldEnd();
				}
				if (__isset.FishingFloatIcon2) {
					field.Name = "FishingFloatIcon2";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 6;
					op.WriteFieldBegin(field);
					op.WriteI32(FishingFloatIcon2);
					op.WriteFieldEnd();
				}
				// With only ID and FishingFloatIcon3 assigned, the output is field 1, then field
				// 7, then the stop marker.
				if (__isset.FishingFloatIcon3) {
					field.Name = "FishingFloatIcon3";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 7;
					op.WriteFieldBegin(field);
					op.WriteI32(FishingFloatIcon3);
					op.WriteFieldEnd();
				}
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				// Restored in finally, so the depth count stays balanced if writing throws.
				op.DecrementRecursionDepth();
			}
		}

	}

}
