/*
 * Carries four scalar request values, an int reference, two int-coded enums and a 16-bit step
 * number, and moves them to and from a Thrift protocol stream. Setters mark presence flags, and
 * Write emits only flagged fields in ID order, followed by the Stop marker. Read sets each
 * property, and so its flag, for every field that arrives with the expected type.
 */
namespace QuavaRix
{
	public class MoneyAccumulationEventRewardCollectReq : ReqBase, Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
		/// <summary>
		/// All four values are value types, so an unassigned one reads as zero. Only its presence
		/// flag tells it apart from an assigned zero.
		/// </summary>
		private int _MoneyAccumulationEventRef;
		private QuavaRix.Blueprint.MoneyAccumulationEventPeriod _Period;
		private QuavaRix.Blueprint.MoneyAccumulationEventCategory _Category;
		private short _StepNo;

		public int MoneyAccumulationEventRef
		{
			get { return _MoneyAccumulationEventRef; }
			set {
				__isset.MoneyAccumulationEventRef = true;
				this._MoneyAccumulationEventRef = value;
			}
		}

		public QuavaRix.Blueprint.MoneyAccumulationEventPeriod Period
		{
			get { return _Period; }
			set {
				__isset.Period = true;
				this._Period = value;
			}
		}

		public QuavaRix.Blueprint.MoneyAccumulationEventCategory Category
		{
			get { return _Category; }
			set {
				__isset.Category = true;
				this._Category = value;
			}
		}

		public short StepNo
		{
			get { return _StepNo; }
			set {
				__isset.StepNo = true;
				this._StepNo = value;
			}
		}


		/// <summary>
		/// Flags start false, and Write relies on them alone, with no null or zero checks, so
		/// assigning 0 to StepNo still sends field 4.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool MoneyAccumulationEventRef;
			public bool Period;
			public bool Category;
			public bool StepNo;
		}


		public MoneyAccumulationEventRewardCollectReq() {
		}

		/// <summary>
		/// Reading does not reset earlier values, so a field missing from the input keeps its prior
		/// value and flag.
		/// </summary>
		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			iprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				iprot.ReadStructBegin();
				while (true)
				{
					field = iprot.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32) {
								MoneyAccumulationEventRef = iprot.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 2:
							// Period and Category travel as I32 and are cast without range checks,
							// so any int becomes an enum value.
							if (field.Type == Thrift.Protocol.TType.I32) {
								Period = (QuavaRix.Blueprint.MoneyAccumulationEventPeriod)iprot.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Category = (QuavaRix.Blueprint.MoneyAccumulationEventCategory)iprot.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 4:
							// StepNo is expected as I16. An I32 under ID 4 is skipped, and StepNo
							// keeps its prior value.
							if (field.Type == Thrift.Protocol.TType.I16) {
								StepNo = iprot.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						// Unknown IDs are skipped whole, so input with extra fields still reads.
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

		public void Write(Thrift.Protocol.TProtocol oprot) {
			oprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("MoneyAccumulationEventRewardCollectReq");
				oprot.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				// For example, with only StepNo assigned and set to 5, the output is field 4
				// holding 5 followed by the Stop marker.
				if (__isset.MoneyAccumulationEventRef) {
					field.Name = "MoneyAccumulationEventRef";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					oprot.WriteI32(MoneyAccumulationEventRef);
					oprot.WriteFieldEnd();
				}
				if (__isset.Period) {
					field.Name = "Period";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 2;
					oprot.WriteFieldBegin(field);
					oprot.WriteI32((int)Period);
					oprot.WriteFieldEnd();
				}
				if (__isset.Category) {
					field.Name = "Category";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 3;
					oprot.WriteFieldBegin(field);
					oprot.WriteI32((int)Category);
					oprot.WriteFieldEnd();
				}
				if (__isset.StepNo) {
					field.Name = "StepNo";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 4;
					oprot.WriteFieldBegin(field);
					oprot.WriteI16(StepNo);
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
