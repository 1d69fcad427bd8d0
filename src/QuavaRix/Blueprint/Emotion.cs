/*
 * Holds a record of eleven values and serialises it over a Thrift protocol: an ID, an
 * EmotionState, a bool, a price, a 16-bit index, and for male and female each a start time, a
 * duration and a FacialExpressions value. Setters flag each property as assigned, Read fills
 * properties through those setters as fields arrive, and Write emits only the flagged ones. The
 * four float times are carried as 32-bit integers holding the float's raw bit pattern, converted
 * with BitConverter on both sides, so they survive a round trip exactly.
 */
namespace QuavaRix.Blueprint
{
	/// <summary>
	/// 情绪
	/// </summary>
	public class Emotion : Thrift.Protocol.TBase
	{
		private int _ID;
		private EmotionState _State;
		private bool _Default;
		private int _Price;
		private short _Index;
		private float _MaleSpeakStartTime;
		private float _MaleSpeakDuration;
		private FacialExpressions _MaleFacialExpr;
		private float _FemaleSpeakStartTime;
		private float _FemaleSpeakDuration;
		private FacialExpressions _FemaleFacialExpr;

		public Emotion() {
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

		/// <summary>
		/// 
		/// <seealso cref="EmotionState"/>
		/// </summary>
		public EmotionState State
		{
			get
			{
				return _State;
			}
			set
			{
				__isset.State = true;
				this._State = value;
			}
		}

		public bool Default
		{
			get
			{
				return _Default;
			}
			set
			{
				__isset.Default = true;
				this._Default = value;
			}
		}

		public int Price
		{
			get
			{
				return _Price;
			}
			set
			{
				__isset.Price = true;
				this._Price = value;
			}
		}

		public short Index
		{
			get
			{
				return _Index;
			}
			set
			{
				__isset.Index = true;
				this._Index = value;
			}
		}

		/// <summary>
		/// Only the float value is held here; its wire form as an I32 bit pattern is produced in
		/// Write and undone in Read.
		/// </summary>
		public float MaleSpeakStartTime
		{
			get
			{
				return _MaleSpeakStartTime;
			}
			set
			{
				__isset.MaleSpeakStartTime = true;
				this._MaleSpeakStartTime = value;
			}
		}

		public float MaleSpeakDuration
		{
			get
			{
				return _MaleSpeakDuration;
			}
			set
			{
				__isset.MaleSpeakDuration = true;
				this._MaleSpeakDuration = value;
			}
		}

		/// <summary>
		/// 
		/// <seealso cref="FacialExpressions"/>
		/// </summary>
		public FacialExpressions MaleFacialExpr
		{
			get
			{
				return _MaleFacialExpr;
			}
			set
			{
				__isset.MaleFacialExpr = true;
				this._MaleFacialExpr = value;
			}
		}

		public float FemaleSpeakStartTime
		{
			get
			{
				return _FemaleSpeakStartTime;
			}
			set
			{
				__isset.FemaleSpeakStartTime = true;
				this._FemaleSpeakStartTime = value;
			}
		}

		public float FemaleSpeakDuration
		{
			get
			{
				return _FemaleSpeakDuration;
			}
			set
			{
				__isset.FemaleSpeakDuration = true;
				this._FemaleSpeakDuration = value;
			}
		}

		/// <summary>
		/// 
		/// <seealso cref="FacialExpressions"/>
		/// </summary>
		public FacialExpressions FemaleFacialExpr
		{
			get
			{
				return _FemaleFacialExpr;
			}
			set
			{
				__isset.FemaleFacialExpr = true;
				this._FemaleFacialExpr = value;
			}
		}


		/// <summary>
		/// Eleven flags, one per property, all false on construction and never cleared.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool State;
			public bool Default;
			public bool Price;
			public bool Index;
			public bool MaleSpeakStartTime;
			public bool MaleSpeakDuration;
			public bool MaleFacialExpr;
			public bool FemaleSpeakStartTime;
			public bool FemaleSpeakDuration;
			public bool FemaleFacialExpr;
		}

		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// The counter is raised before reading and lowered in finally, so an exception during
			// parsing still leaves the protocol's depth balanced.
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
							if (field.Type == Thrift.Protocol.TType.I32) {
								// The cast accepts any 32-bit number without checking it against
								// EmotionState's named members, so unknown values are stored
								// unchanged.
								State = (EmotionState)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							// Unlike the numeric fields this travels as a Thrift Bool; a field 3
							// sent with any other type is skipped.
							if (field.Type == Thrift.Protocol.TType.Bool) {
								Default = ip.ReadBool();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Price = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							// Index is 16-bit on the wire; an I32 field with ID 5 is skipped
							// rather than narrowed.
							if (field.Type == Thrift.Protocol.TType.I16) {
								Index = ip.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							if (field.Type == Thrift.Protocol.TType.I32) {
								// The 32-bit integer is split into its four bytes and those bytes
								// are read back as a float, reinterpreting the bits rather than
								// converting the number; for example the integer 1065353216 comes
								// back as 1.0f, not 1065353216.0.
								byte[] _tmp3 = System.BitConverter.GetBytes(ip.ReadI32());
								// GetBytes and ToSingle use the same machine byte order, so the
								// reinterpretation gives the same result on little- and big-endian
								// hosts.
								MaleSpeakStartTime = System.BitConverter.ToSingle(_tmp3, 0);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 7:
							if (field.Type == Thrift.Protocol.TType.I32) {
								byte[] _tmp4 = System.BitConverter.GetBytes(ip.ReadI32());
								MaleSpeakDuration = System.BitConverter.ToSingle(_tmp4, 0);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 8:
							if (field.Type == Thrift.Protocol.TType.I32) {
								MaleFacialExpr = (FacialExpressions)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 9:
							if (field.Type == Thrift.Protocol.TType.I32) {
								byte[] _tmp5 = System.BitConverter.GetBytes(ip.ReadI32());
								FemaleSpeakStartTime = System.BitConverter.ToSingle(_tmp5, 0);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 10:
							if (field.Type == Thrift.Protocol.TType.I32) {
								byte[] _tmp6 = System.BitConverter.GetBytes(ip.ReadI32());
								FemaleSpeakDuration = System.BitConverter.ToSingle(_tmp6, 0);
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 11:
							if (field.Type == Thrift.Protocol.TType.I32) {
								FemaleFacialExpr = (FacialExpressions)ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						// Unknown IDs are skipped so streams with extra fields still parse; a
						// repeated known ID overwrites the earlier value.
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
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Emotion");
				op.WriteStructBegin(struc);
				// One TField is reused for every field; each block sets name, type and ID before
				// WriteFieldBegin, so nothing leaks from the previous field.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				if (__isset.State) {
					field.Name = "State";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32((int)State);
					op.WriteFieldEnd();
				}
				if (__isset.Default) {
					field.Name = "Default";
					field.Type = Thrift.Protocol.TType.Bool;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteBool(Default);
					op.WriteFieldEnd();
				}
				if (__isset.Price) {
					field.Name = "Price";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteI32(Price);
					op.WriteFieldEnd();
				}
				if (__isset.Index) {
					field.Name = "Index";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 5;
					op.WriteFieldBegin(field);
					op.WriteI16(Index);
					op.WriteFieldEnd();
				}
				if (__isset.MaleSpeakStartTime) {
					field.Name = "MaleSpeakStartTime";
					// The field is declared I32 even though the property is a float, because its
					// bits are sent as an integer; a reader must apply the same reinterpretation
					// to get the time back.
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 6;
					op.WriteFieldBegin(field);
					// Float to bytes to Int32 reverses the Read step: 1.0f becomes 1065353216, and
					// -1.0f becomes the negative integer -1082130432 because the sign bit lands in
					// the top bit.
					byte[] _tmp16 = System.BitConverter.GetBytes(MaleSpeakStartTime);
					op.WriteI32(System.BitConverter.ToInt32(_tmp16, 0));
					op.WriteFieldEnd();
				}
				if (__isset.MaleSpeakDuration) {
					field.Name = "MaleSpeakDuration";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 7;
					op.WriteFieldBegin(field);
					byte[] _tmp17 = System.BitConverter.GetBytes(MaleSpeakDuration);
					op.WriteI32(System.BitConverter.ToInt32(_tmp17, 0));
					op.WriteFieldEnd();
				}
				if (__isset.MaleFacialExpr) {
					field.Name = "MaleFacialExpr";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 8;
					op.WriteFieldBegin(field);
					// Enums are written as their underlying int, so any value stored in the
					// property, whether named or not, goes out unchanged.
					op.WriteI32((int)MaleFacialExpr);
					op.WriteFieldEnd();
				}
				if (__isset.FemaleSpeakStartTime) {
					field.Name = "FemaleSpeakStartTime";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 9;
					op.WriteFieldBegin(field);
					byte[] _tmp18 = System.BitConverter.GetBytes(FemaleSpeakStartTime);
					op.WriteI32(System.BitConverter.ToInt32(_tmp18, 0));
					op.WriteFieldEnd();
				}
				if (__isset.FemaleSpeakDuration) {
					field.Name = "FemaleSpeakDuration";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 10;
					op.WriteFieldBegin(field);
					byte[] _tmp19 = System.BitConverter.GetBytes(FemaleSpeakDuration);
					op.WriteI32(System.BitConverter.ToInt32(_tmp19, 0));
					op.WriteFieldEnd();
				}
				if (__isset.FemaleFacialExpr) {
					field.Name = "FemaleFacialExpr";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 11;
					op.WriteFieldBegin(field);
					op.WriteI32((int)FemaleFacialExpr);
					op.WriteFieldEnd();
				}
				// The stop marker is written even when no flag is set, since a reader's field loop
				// runs until it sees it.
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
