/*
 * Describes moving one facility, identified by number, to a grid position with a facing direction,
 * and serialises it as a Thrift struct. Field 1 is the number as I32, field 2 is a nested GrPos
 * struct and field 3 is the direction sent as I32. Setters mark Isset flags and Write emits only
 * flagged fields. Read fills properties through the same setters, so an instance that was read
 * writes back the fields it received.
 */
namespace QuavaRix
{
	/// <summary>
	/// 시설 이동
	/// </summary>
	public class FacilityChangeMove : Thrift.Protocol.TBase
	{
		private int _FacilityNo;
		private GrPos _Pos;
		private QuavaRix.Blueprint.Direction _Direction;

		public int FacilityNo
		{
			get
			{
				return _FacilityNo;
			}
			set
			{
				__isset.FacilityNo = true;
				this._FacilityNo = value;
			}
		}

		public GrPos Pos
		{
			get
			{
				return _Pos;
			}
			set
			{
				__isset.Pos = true;
				this._Pos = value;
			}
		}

		public QuavaRix.Blueprint.Direction Direction
		{
			get
			{
				return _Direction;
			}
			set
			{
				__isset.Direction = true;
				this._Direction = value;
			}
		}


		/// <summary>
		/// FacilityNo and Direction are value types, so these flags are the only way Write tells an
		/// assigned 0 from an untouched default: a FacilityNo set to 0 is written, and one never
		/// set is not.
		/// </summary>
		private Isset __isset;
		private struct Isset
		{
			public bool FacilityNo;
			public bool Pos;
			public bool Direction;
		}

		public void Read(Thrift.Protocol.TProtocol iprot)
		{
			iprot.IncrementRecursionDepth();
			try
			{
				iprot.ReadStructBegin();
				while (true)
				{
					Thrift.Protocol.TField field = iprot.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop)
					{
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32)
							{
								FacilityNo = iprot.ReadI32();
							}
							else
							{
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.Struct)
							{
								Pos = new GrPos();
								Pos.Read(iprot);
							}
							else
							{
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.I32)
							{
								// The integer is cast straight to the enum, so a value with no
								// named member is stored as is.
								Direction = (QuavaRix.Blueprint.Direction)iprot.ReadI32();
							}
							else
							{
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						default:
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							break;
					}
					iprot.ReadFieldEnd();
				}
				iprot.ReadStructEnd();
			}
			finally
			{
				iprot.DecrementRecursionDepth();
			}
		}

		public void Write(Thrift.Protocol.TProtocol oprot)
		{
			oprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("FacilityChangeMove");
				oprot.WriteStructBegin(struc);
				if (__isset.FacilityNo)
				{
					Thrift.Protocol.TField field = new Thrift.Protocol.TField();
					field.Name = "FacilityNo";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					oprot.WriteI32(FacilityNo);
					oprot.WriteFieldEnd();
				}
				// Pos is a reference, so unlike the two integer fields it also needs a non-null
				// check.
				if (__isset.Pos && Pos != null)
				{
					Thrift.Protocol.TField field = new Thrift.Protocol.TField();
					field.Name = "Pos";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 2;
					oprot.WriteFieldBegin(field);
					Pos.Write(oprot);
					oprot.WriteFieldEnd();
				}
				if (__isset.Direction)
				{
					Thrift.Protocol.TField field = new Thrift.Protocol.TField();
					field.Name = "Direction";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 3;
					oprot.WriteFieldBegin(field);
					// Direction goes out as its underlying int, matching the cast performed in
					// Read.
					oprot.WriteI32((int)Direction);
					oprot.WriteFieldEnd();
				}
				oprot.WriteFieldStop();
				oprot.WriteStructEnd();
			}
			finally
			{
				oprot.DecrementRecursionDepth();
			}
		}

	}
}
