/*
 * Moves two integers and six nested MaterialItem values through a Thrift protocol. Each setter
 * raises a flag in __isset. Write emits an integer only when its flag is raised, and a nested item
 * only when its flag is raised and it is non-null. Read consumes fields until the stop marker and
 * routes IDs 1 to 8 through the setters, so the flags mirror what arrived. Read does not clear
 * earlier state, so on a reused object any field absent from the input keeps its old value and
 * flag.
 */
namespace QuavaRix.Blueprint
{
	public class DwellerMission : Thrift.Protocol.TBase
	{
		private int _ID;
		private int _EquipmentReward;
		private MaterialItem _Box1;
		private MaterialItem _Box2;
		private MaterialItem _Box3;
		private MaterialItem _Box4;
		private MaterialItem _Box5;
		private MaterialItem _Box6;

		public DwellerMission() {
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

		public int EquipmentReward
		{
			get
			{
				return _EquipmentReward;
			}
			set
			{
				__isset.EquipmentReward = true;
				this._EquipmentReward = value;
			}
		}

		public MaterialItem Box1
		{
			get
			{
				return _Box1;
			}
			// Assigning null still raises the flag. Write checks for null first, so a null box is
			// left out of the output.
			set
			{
				__isset.Box1 = true;
				this._Box1 = value;
			}
		}

		public MaterialItem Box2
		{
			get
			{
				return _Box2;
			}
			set
			{
				__isset.Box2 = true;
				this._Box2 = value;
			}
		}

		public MaterialItem Box3
		{
			get
			{
				return _Box3;
			}
			set
			{
				__isset.Box3 = true;
				this._Box3 = value;
			}
		}

		public MaterialItem Box4
		{
			get
			{
				return _Box4;
			}
			set
			{
				__isset.Box4 = true;
				this._Box4 = value;
			}
		}

		public MaterialItem Box5
		{
			get
			{
				return _Box5;
			}
			set
			{
				__isset.Box5 = true;
				this._Box5 = value;
			}
		}

		public MaterialItem Box6
		{
			get
			{
				return _Box6;
			}
			set
			{
				__isset.Box6 = true;
				this._Box6 = value;
			}
		}


		/// <summary>
		/// Keeps one flag per property. Because ID and EquipmentReward are plain ints, a false flag
		/// is the only way to tell a value that was never sent from an explicit 0.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool EquipmentReward;
			public bool Box1;
			public bool Box2;
			public bool Box3;
			public bool Box4;
			public bool Box5;
			public bool Box6;
		}

		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// The depth counter is raised here and lowered in finally. Nested MaterialItem reads
			// therefore count toward the protocol's recursion depth, and the counter stays
			// balanced even if a read throws.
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
					// A repeated field ID overwrites the earlier value. IDs outside 1 to 8 are
					// skipped whole, so unknown fields are consumed without breaking the loop.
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
							if (field.Type == Thrift.Protocol.TType.I32) {
								EquipmentReward = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								// A fresh MaterialItem is created for each box that is read, so
								// the object previously held in Box1 is replaced rather than
								// filled in place.
								Box1 = new MaterialItem();
								Box1.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								Box2 = new MaterialItem();
								Box2.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								Box3 = new MaterialItem();
								Box3.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								Box4 = new MaterialItem();
								Box4.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 7:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								Box5 = new MaterialItem();
								Box5.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 8:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								Box6 = new MaterialItem();
								Box6.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							break;
					}
					// ReadFieldEnd runs after both the read branch and the skip branch, which
					// keeps the protocol aligned for the next field header.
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("DwellerMission");
				op.WriteStructBegin(struc);
				// A single TField is reused for every field. Its name, type and ID are overwritten
				// before each WriteFieldBegin.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				if (__isset.EquipmentReward) {
					field.Name = "EquipmentReward";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32(EquipmentReward);
					op.WriteFieldEnd();
				}
				// Example: if Box1 was set to null, its flag is raised but the value is null. This
				// block is then skipped and field 3 is absent from the output.
				if (Box1 != null && __isset.Box1) {
					field.Name = "Box1";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 3;
					op.WriteFieldBegin(field);
					Box1.Write(op);
					op.WriteFieldEnd();
				}
				if (Box2 != null && __isset.Box2) {
					field.Name = "Box2";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 4;
					op.WriteFieldBegin(field);
					Box2.Write(op);
					op.WriteFieldEnd();
				}
				if (Box3 != null && __isset.Box3) {
					field.Name = "Box3";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 5;
					op.WriteFieldBegin(field);
					Box3.Write(op);
					op.WriteFieldEnd();
				}
				if (Box4 != null && __isset.Box4) {
					field.Name = "Box4";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 6;
					op.WriteFieldBegin(field);
					Box4.Write(op);
					op.WriteFieldEnd();
				}
				if (Box5 != null && __isset.Box5) {
					field.Name = "Box5";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 7;
					op.WriteFieldBegin(field);
					Box5.Write(op);
					op.WriteFieldEnd();
				}
				if (Box6 != null && __isset.Box6) {
					field.Name = "Box6";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 8;
					op.WriteFieldBegin(field);
					Box6.Write(op);
					op.WriteFieldEnd();
				}
				// The stop marker ends the struct, and Read relies on it to leave its loop.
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
