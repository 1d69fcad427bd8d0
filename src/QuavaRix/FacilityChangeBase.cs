/*
 * Carries one facility change as up to three optional parts (add, move and state change) and
 * converts it to and from the Thrift wire format. Each property setter records in the private
 * Isset flags that its part was assigned. Write uses those flags and the value to decide which of
 * fields 1 to 3 to emit. Read rebuilds the parts by field ID and discards anything it does not
 * recognise. Several parts may be present at once, and nothing here enforces that exactly one is
 * set.
 */
namespace QuavaRix
{
	/// <summary>
	/// 시설 Add, Move, State
	/// </summary>
	public class FacilityChangeBase : Thrift.Protocol.TBase
	{
		private FacilityChangeAdd _FacilityChangeAdd;
		private FacilityChangeMove _FacilityChangeMove;
		private FacilityChangeState _FacilityChangeState;

		public FacilityChangeAdd FacilityChangeAdd
		{
			get
			{
				return _FacilityChangeAdd;
			}
			set
			{
				__isset.FacilityChangeAdd = true;
				this._FacilityChangeAdd = value;
			}
		}

		public FacilityChangeMove FacilityChangeMove
		{
			get
			{
				return _FacilityChangeMove;
			}
			set
			{
				__isset.FacilityChangeMove = true;
				this._FacilityChangeMove = value;
			}
		}

		public FacilityChangeState FacilityChangeState
		{
			get
			{
				return _FacilityChangeState;
			}
			set
			{
				__isset.FacilityChangeState = true;
				this._FacilityChangeState = value;
			}
		}


		/// <summary>
		/// Only the setters set these flags and nothing clears them, so assigning null still marks
		/// a part as set; Write then skips that part because of its null check.
		/// </summary>
		private Isset __isset;
		private struct Isset
		{
			public bool FacilityChangeAdd;
			public bool FacilityChangeMove;
			public bool FacilityChangeState;
		}

		/// <summary>
		/// Consumes fields until the Stop marker. A known ID with the wrong wire type, or an
		/// unknown ID, is skipped instead of failing. A part absent from the input keeps whatever
		/// value the instance already held.
		/// </summary>
		public void Read(Thrift.Protocol.TProtocol iprot)
		{
			// Paired with the decrement in finally so the protocol's nesting counter stays
			// balanced even when a nested Read throws.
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
							if (field.Type == Thrift.Protocol.TType.Struct)
							{
								FacilityChangeAdd = new FacilityChangeAdd();
								FacilityChangeAdd.Read(iprot);
							}
							else
							{
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.Struct)
							{
								FacilityChangeMove = new FacilityChangeMove();
								FacilityChangeMove.Read(iprot);
							}
							else
							{
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.Struct)
							{
								FacilityChangeState = new FacilityChangeState();
								FacilityChangeState.Read(iprot);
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

		/// <summary>
		/// Emits only parts that are both flagged and non-null; for example, with only
		/// FacilityChangeMove assigned, the output is field 2 followed by the stop marker.
		/// </summary>
		public void Write(Thrift.Protocol.TProtocol oprot)
		{
			oprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("FacilityChangeBase");
				oprot.WriteStructBegin(struc);
				if (__isset.FacilityChangeAdd && FacilityChangeAdd != null)
				{
					Thrift.Protocol.TField field = new Thrift.Protocol.TField();
					field.Name = "FacilityChangeAdd";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					FacilityChangeAdd.Write(oprot);
					oprot.WriteFieldEnd();
				}
				if (__isset.FacilityChangeMove && FacilityChangeMove != null)
				{
					Thrift.Protocol.TField field = new Thrift.Protocol.TField();
					field.Name = "FacilityChangeMove";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 2;
					oprot.WriteFieldBegin(field);
					FacilityChangeMove.Write(oprot);
					oprot.WriteFieldEnd();
				}
				if (__isset.FacilityChangeState && FacilityChangeState != null)
				{
					Thrift.Protocol.TField field = new Thrift.Protocol.TField();
					field.Name = "FacilityChangeState";
					field.Type = Thrift.Protocol.TType.Struct;
					field.ID = 3;
					oprot.WriteFieldBegin(field);
					FacilityChangeState.Write(oprot);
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
