/*
 * Holds one record of seven values and serializes it over a Thrift protocol with a presence-flag
 * scheme. Setters raise flags in __isset, Read fills properties through those setters, and Write
 * emits flagged fields in ascending ID order followed by Stop. CostTicket is the only nested
 * struct, and it reads and writes itself on the shared protocol.
 */
namespace QuavaRix.Blueprint
{
	public class Skill : Thrift.Protocol.TBase
	{
		/// <summary>
		/// SkillType is carried on the wire as a plain I32 and converted by cast in both
		/// directions.
		/// </summary>
		private SkillType _SkillType;
		private short _SkillLevel;
		private int _Exp;
		private int _CostCoin;
		private MaterialItem _CostTicket;
		private int _ExpBoostPml;
		private int _TimeBoostPml;

		public Skill() {
		}

		public SkillType SkillType
		{
			get
			{
				return _SkillType;
			}
			set
			{
				// Raising the flag on every assignment means a 0 set explicitly is written, while
				// a value never set is not.
				__isset.SkillType = true;
				this._SkillType = value;
			}
		}

		public short SkillLevel
		{
			get
			{
				return _SkillLevel;
			}
			set
			{
				__isset.SkillLevel = true;
				this._SkillLevel = value;
			}
		}

		public int Exp
		{
			get
			{
				return _Exp;
			}
			set
			{
				__isset.Exp = true;
				this._Exp = value;
			}
		}

		public int CostCoin
		{
			get
			{
				return _CostCoin;
			}
			set
			{
				__isset.CostCoin = true;
				this._CostCoin = value;
			}
		}

		public MaterialItem CostTicket
		{
			get
			{
				return _CostTicket;
			}
			set
			{
				__isset.CostTicket = true;
				this._CostTicket = value;
			}
		}

		public int ExpBoostPml
		{
			get
			{
				return _ExpBoostPml;
			}
			set
			{
				__isset.ExpBoostPml = true;
				this._ExpBoostPml = value;
			}
		}

		public int TimeBoostPml
		{
			get
			{
				return _TimeBoostPml;
			}
			set
			{
				__isset.TimeBoostPml = true;
				this._TimeBoostPml = value;
			}
		}


		/// <summary>
		/// Flags are only ever raised, so a Read on a reused instance keeps earlier values for
		/// fields the new stream lacks.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool SkillType;
			public bool SkillLevel;
			public bool Exp;
			public bool CostCoin;
			public bool CostTicket;
			public bool ExpBoostPml;
			public bool TimeBoostPml;
		}

		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// The depth count wraps the whole read, including CostTicket's nested Read, and the
			// finally block restores it if reading throws.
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
								// The cast does not check the integer against the enum's declared
								// members, so any I32, for example 99, becomes a SkillType value
								// as is.
								SkillType = (SkillType)ip.ReadI32();
							} else { 
								// When ID 1 arrives with a different wire type, it is skipped and
								// SkillType stays unset.
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.I16) {
								SkillLevel = ip.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Exp = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.I32) {
								CostCoin = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.Struct) {
								// A new MaterialItem replaces any earlier one before its fields
								// are read.
								CostTicket = new MaterialItem();
								CostTicket.Read(ip);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							if (field.Type == Thrift.Protocol.TType.I32) {
								ExpBoostPml = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 7:
							if (field.Type == Thrift.Protocol.TType.I32) {
								TimeBoostPml = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						default: 
							// Unknown IDs are skipped, so extra fields in the stream do not stop
							// the read.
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Skill");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.SkillType) {
					field.Name = "SkillType";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					// Casting back to int mirrors the cast in Read, so the integer written is the
					// same one that was received.
					op.WriteI32((int)SkillType);
					op.WriteFieldEnd();
				}
				if (__isset.SkillLevel) {
					field.Name = "SkillLevel";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI16(SkillLevel);
					op.WriteFieldEnd();
				}
				if (__isset.Exp) {
					field.Name = "Exp";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI32(Exp);
					op.WriteFieldEnd();
				}
				if (__isset.CostCoin) {
					field.Name = "CostCoin";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteI32(CostCoin);
					op.WriteFieldEnd();
				}
				// CostTicket is written only when it is both flagged and non-null, so assigning
				// null leaves field 5 out.
				if (CostTicket != null && __isset.CostTicket) {
					field.Name = "CostTicket";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 5;
					op.WriteFieldBegin(field);
					CostTicket.Write(op);
					op.WriteFieldEnd();
				}
				if (__isset.ExpBoostPml) {
					field.Name = "ExpBoostPml";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 6;
					op.WriteFieldBegin(field);
					op.WriteI32(ExpBoostPml);
					op.WriteFieldEnd();
				}
				if (__isset.TimeBoostPml) {
					field.Name = "TimeBoostPml";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 7;
					op.WriteFieldBegin(field);
					op.WriteI32(TimeBoostPml);
					op.WriteFieldEnd();
				}
				// Writing Stop is required for the loop in Read to end.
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
