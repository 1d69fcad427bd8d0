/*
 * Holds one crop record of five optional values and moves it to and from a Thrift protocol stream.
 * Each property setter raises a matching flag in __isset. Read fills the properties through those
 * setters, and Write emits only flagged fields, so a value counts as present once assigned, even
 * when it equals the type default. Read and Write both raise the protocol's recursion depth
 * counter at the start and lower it in a finally block, so a failing read or write still leaves
 * the count balanced.
 */
namespace QuavaRix.Blueprint
{
	public class Crop : Thrift.Protocol.TBase
	{
		private int _ID;
		private string _Name;
		private int _CoolTime;
		private int _Coin;
		private short _FruitQty;

		public Crop() {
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

		public int CoolTime
		{
			get
			{
				return _CoolTime;
			}
			set
			{
				__isset.CoolTime = true;
				this._CoolTime = value;
			}
		}

		public int Coin
		{
			get
			{
				return _Coin;
			}
			set
			{
				__isset.Coin = true;
				this._Coin = value;
			}
		}

		public short FruitQty
		{
			get
			{
				return _FruitQty;
			}
			set
			{
				__isset.FruitQty = true;
				this._FruitQty = value;
			}
		}


		/// <summary>
		/// Presence flags, all false on a new instance. The shown code only ever sets them, so once
		/// a field is assigned it stays marked for Write.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool Name;
			public bool CoolTime;
			public bool Coin;
			public bool FruitQty;
		}

		/// <summary>
		/// Reads fields in any order until the Stop marker, matching on field ID. An unknown ID, or
		/// a known ID with an unexpected wire type, is skipped, and that property and its flag are
		/// left untouched. For example, a FruitQty sent as I32 rather than I16 is skipped, so
		/// FruitQty stays 0 and unflagged.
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
								CoolTime = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Coin = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.I16) {
								FruitQty = ip.ReadI16();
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Crop");
				op.WriteStructBegin(struc);
				// One TField is reused for every field; each block below overwrites its Name, Type
				// and ID before WriteFieldBegin.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				// Name needs both the flag and a non-null value, so assigning null marks it but
				// writes nothing, and a reader sees no field 2.
				if (Name != null && __isset.Name) {
					field.Name = "Name";
					field.Type = Thrift.Protocol.TType.String;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteString(Name);
					op.WriteFieldEnd();
				}
				if (__isset.CoolTime) {
					field.Name = "CoolTime";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI32(CoolTime);
					op.WriteFieldEnd();
				}
				if (__isset.Coin) {
					field.Name = "Coin";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteI32(Coin);
					op.WriteFieldEnd();
				}
				if (__isset.FruitQty) {
					field.Name = "FruitQty";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 5;
					op.WriteFieldBegin(field);
					op.WriteI16(FruitQty);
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
