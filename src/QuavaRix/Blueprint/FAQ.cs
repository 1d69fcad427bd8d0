/*
 * Holds one FAQ entry as a Thrift struct of six numbered fields and serialises it with a Thrift
 * protocol. Setters flag each assigned field; Write sends only flagged fields, and Read fills
 * fields by ID and wire type, skipping mismatches and unknown IDs until the Stop marker.
 */
namespace QuavaRix.Blueprint
{
	public class FAQ : Thrift.Protocol.TBase
	{
		private int _ID;
		private short _Level;
		private string _Image;
		private int _Width;
		private int _Height;
		private int _GroupID;

		/// <summary>
		/// A fresh instance has no flags set, so Write on it produces a struct that holds only the
		/// Stop marker.
		/// </summary>
		public FAQ() {
		}

		public int ID
		{
			get
			{
				return _ID;
			}
			// Setting the property, even to 0, marks the field as present, so Write sends it from
			// then on.
			set
			{
				__isset.ID = true;
				this._ID = value;
			}
		}

		public short Level
		{
			get
			{
				return _Level;
			}
			set
			{
				__isset.Level = true;
				this._Level = value;
			}
		}

		public string Image
		{
			get
			{
				return _Image;
			}
			set
			{
				__isset.Image = true;
				this._Image = value;
			}
		}

		public int Width
		{
			get
			{
				return _Width;
			}
			set
			{
				__isset.Width = true;
				this._Width = value;
			}
		}

		public int Height
		{
			get
			{
				return _Height;
			}
			set
			{
				__isset.Height = true;
				this._Height = value;
			}
		}

		public int GroupID
		{
			get
			{
				return _GroupID;
			}
			set
			{
				__isset.GroupID = true;
				this._GroupID = value;
			}
		}


		/// <summary>
		/// Flags start false with the object and are only ever set by the property setters, which
		/// Read also goes through.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool Level;
			public bool Image;
			public bool Width;
			public bool Height;
			public bool GroupID;
		}

		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// Depth is released in the finally block, so a failed read leaves the protocol's
			// counter balanced.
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
							// Wire type must match or the field is skipped, leaving the property
							// and flag as they were; a repeated ID keeps the last value read.
							if (field.Type == Thrift.Protocol.TType.I32) {
								ID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							// Level is read as I16, matching WriteI16 in Write for field 2.
							if (field.Type == Thrift.Protocol.TType.I16) {
								Level = ip.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.String) {
								Image = ip.ReadString();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Width = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Height = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							if (field.Type == Thrift.Protocol.TType.I32) {
								GroupID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						// Unknown IDs are skipped, so they are lost if the object is written out
						// again.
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("FAQ");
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
				if (__isset.Level) {
					field.Name = "Level";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI16(Level);
					op.WriteFieldEnd();
				}
				// A null Image is left out even when its flag is set, so a reader sees it as
				// absent.
				if (Image != null && __isset.Image) {
					field.Name = "Image";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteString(Image);
					op.WriteFieldEnd();
				}
				if (__isset.Width) {
					field.Name = "Width";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteI32(Width);
					op.WriteFieldEnd();
				}
				if (__isset.Height) {
					field.Name = "Height";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 5;
					op.WriteFieldBegin(field);
					op.WriteI32(Height);
					op.WriteFieldEnd();
				}
				if (__isset.GroupID) {
					field.Name = "GroupID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 6;
					op.WriteFieldBegin(field);
					op.WriteI32(GroupID);
					op.WriteFieldEnd();
				}
				// Stop is always written, since Read relies on it to end its loop.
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
