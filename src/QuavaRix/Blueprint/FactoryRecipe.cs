/*
 * Holds one recipe row and converts it to and from the Thrift wire format. Each property setter
 * sets a flag in the private Isset struct, and Write emits only flagged fields. A field therefore
 * counts as present only once it has been assigned, even when the value assigned is zero. Read
 * assigns through the same setters, so a decoded recipe writes back exactly the fields it
 * received. Read and Write each wrap their work in recursion-depth calls on the protocol, and the
 * three MaterialItem fields are handed to that type's own Read and Write on the same protocol.
 */
namespace QuavaRix.Blueprint
{
	public class FactoryRecipe : Thrift.Protocol.TBase
	{
		/// <summary>
		/// The backing fields cannot tell a default 0 or null from an unset value; only __isset
		/// records whether a property was assigned.
		/// </summary>
		private int _ID;
		private FactoryType _Type;
		private short _LevLimit;
		private int _ProcessTime;
		private MaterialItem _Material1;
		private MaterialItem _Material2;
		private MaterialItem _Material3;
		private int _Quantity;

		public FactoryRecipe() {
		}

		public int ID
		{
			get
			{
				return _ID;
			}
			set
			{
				// The flag is set on every assignment, so writing ID = 0 still makes field 1
				// appear in Write.
				__isset.ID = true;
				this._ID = value;
			}
		}

		public FactoryType Type
		{
			get
			{
				return _Type;
			}
			set
			{
				__isset.Type = true;
				this._Type = value;
			}
		}

		public short LevLimit
		{
			get
			{
				return _LevLimit;
			}
			set
			{
				__isset.LevLimit = true;
				this._LevLimit = value;
			}
		}

		public int ProcessTime
		{
			get
			{
				return _ProcessTime;
			}
			set
			{
				__isset.ProcessTime = true;
				this._ProcessTime = value;
			}
		}

		public MaterialItem Material1
		{
			get
			{
				return _Material1;
			}
			set
			{
				__isset.Material1 = true;
				this._Material1 = value;
			}
		}

		public MaterialItem Material2
		{
			get
			{
				return _Material2;
			}
			set
			{
				__isset.Material2 = true;
				this._Material2 = value;
			}
		}

		public MaterialItem Material3
		{
			get
			{
				return _Material3;
			}
			set
			{
				__isset.Material3 = true;
				this._Material3 = value;
			}
		}

		public int Quantity
		{
			get
			{
				return _Quantity;
			}
			set
			{
				__isset.Quantity = true;
				this._Quantity = value;
			}
		}


		/// <summary>
		/// A new instance starts with every flag false, and no code here ever clears a flag once it
		/// is set.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool Type;
			public bool LevLimit;
			public bool ProcessTime;
			public bool Material1;
			public bool Material2;
			public bool Material3;
			public bool Quantity;
		}

		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// The depth is raised here and lowered in the finally block, so the protocol's count
			// is restored even if a read throws partway.
			ip.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				ip.ReadStructBegin();
				// Field headers are read until a Stop header arrives, so fields may come in any
				// order, and a repeated ID overwrites the value read earlier.
				while (true)
				{
					field = ip.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							// If field 1 arrives with a wire type other than I32, its bytes are
							// skipped instead of being misread, and ID stays unset.
							if (field.Type == Thrift.Protocol.TType.I32) {
								ID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.I32) {
								// The cast accepts any 32-bit value, including values that match
								// no named FactoryType member.
								Type = (FactoryType)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							// LevLimit is a 16-bit value on the wire, so a field 3 sent as I32 is
							// skipped rather than truncated.
							if (field.Type == Thrift.Protocol.TType.I16) {
								LevLimit = ip.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.I32) {
								ProcessTime = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								// A fresh MaterialItem is built for each occurrence of field 5,
								// which replaces any instance held before.
								Material1 = new MaterialItem();
								Material1.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								Material2 = new MaterialItem();
								Material2.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 7:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								Material3 = new MaterialItem();
								Material3.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 8:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Quantity = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						default: 
							// Unknown field IDs are skipped by their declared type, so extra
							// fields from a sender do not break parsing of the known ones.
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("FactoryRecipe");
				op.WriteStructBegin(struc);
				// A single TField is reused, and each block resets its name, type and ID before
				// calling WriteFieldBegin.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				if (__isset.Type) {
					field.Name = "Type";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32((int)Type);
					op.WriteFieldEnd();
				}
				if (__isset.LevLimit) {
					field.Name = "LevLimit";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI16(LevLimit);
					op.WriteFieldEnd();
				}
				if (__isset.ProcessTime) {
					field.Name = "ProcessTime";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteI32(ProcessTime);
					op.WriteFieldEnd();
				}
				// Assigning null still sets the flag, but the null check leaves field 5 out, so a
				// reader of the output keeps Material1 unset.
				if (Material1 != null && __isset.Material1) {
					field.Name = "Material1";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 5;
					op.WriteFieldBegin(field);
					Material1.Write(op);
					op.WriteFieldEnd();
				}
				if (Material2 != null && __isset.Material2) {
					field.Name = "Material2";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 6;
					op.WriteFieldBegin(field);
					Material2.Write(op);
					op.WriteFieldEnd();
				}
				if (Material3 != null && __isset.Material3) {
					field.Name = "Material3";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 7;
					op.WriteFieldBegin(field);
					Material3.Write(op);
					op.WriteFieldEnd();
				}
				if (__isset.Quantity) {
					field.Name = "Quantity";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 8;
					op.WriteFieldBegin(field);
					op.WriteI32(Quantity);
					op.WriteFieldEnd();
				}
				// The Stop marker ends the struct; Read's loop depends on it to terminate.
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
