namespace QuavaRix.Blueprint
{
	public class BoardOrderLevel : Thrift.Protocol.TBase
	{
		private short _Lv;

		public BoardOrderLevel() {
		}

		public short Lv
		{
			get
			{
				return _Lv;
			}
			set
			{
				__isset.Lv = true;
				this._Lv = value;
			}
		}


		private Isset __isset;
		private struct Isset {
			public bool Lv;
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
						case 1:
							if (field.Type == Thrift.Protocol.TType.I16) {
								Lv = ip.ReadI16();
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("BoardOrderLevel");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.Lv) {
					field.Name = "Lv";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI16(Lv);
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
