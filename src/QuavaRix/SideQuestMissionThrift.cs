/*
 * Serializes, with the Thrift protocol API, a request to close a side quest, its acknowledgement,
 * the side-quest change records that acknowledgement carries, and a second request with the same
 * single reference field. Every class follows one pattern. Property setters mark a private Isset
 * flag, and Write emits only flagged fields: lists only when also non-null and non-empty, nested
 * structs only when non-null. Read walks fields until the Stop marker, matching each by numeric ID
 * and wire type. SideQuestCloseAck holds SideQuestChangeBase elements, which hold
 * SideQuestChangeAdd and SideQuestChangeState, so one Read on the ack descends through all three
 * levels.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
	public class SideQuestCloseReq : ReqBase, TBase
	{
		private int _SideQuestRef;
		/// <summary>
		/// Lets Write tell an unset SideQuestRef from one set to 0, since the int defaults to 0
		/// either way.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool SideQuestRef;
		}

    
		public SideQuestCloseReq() {
		}

    
		public int SideQuestRef {
			get {
				return _SideQuestRef;
			}
			set {
				// Any assignment, including 0, marks the field present. Read also assigns through
				// this setter, so a decoded field is written again by a later Write.
				__isset.SideQuestRef = true;
				this._SideQuestRef = value;
			}
		}

		public void Read (TProtocol ip)
		{
			// Counting depth around the whole struct lets the protocol enforce its nesting limit.
			// The finally block restores the count even when a read throws midway.
			ip.IncrementRecursionDepth();
			try
			{
				TField field;
				// Nothing is cleared before reading, so on a reused instance a field missing from
				// the input keeps its earlier value and flag.
				ip.ReadStructBegin();
				while (true)
				{
					field = ip.ReadFieldBegin();
					if (field.Type == TType.Stop) { 
						break;
					}
					// Fields may arrive in any order. A known ID with an unexpected wire type is
					// skipped rather than misread, and unknown IDs are skipped too, so input with
					// extra fields is tolerated.
					switch (field.ID)
					{
						case 1:
						if (field.Type == TType.I32) {
							SideQuestRef = ip.ReadI32();
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
						default: 
            TProtocolUtil.Skip(ip, field.Type);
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

		public void Write(TProtocol op) {
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("SideQuestCloseReq");
				op.WriteStructBegin(struc);
				// One TField instance serves every emitted field; its name, type and ID are
				// overwritten before each WriteFieldBegin.
				TField field = new TField();
				// If the property was never set, the struct is written with no fields and a reader
				// sees the default 0.
				if (__isset.SideQuestRef) {
					field.Name = "SideQuestRef";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(SideQuestRef);
					op.WriteFieldEnd();
				}
				// Read depends on this Stop marker to leave its field loop.
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}
  }
	public class SideQuestCloseAck : AckBase, TBase
	{
		private SideQuestResult _Result;
		private List<AvatarMoneyChangeBase> _MoneyChangeList;
		private List<AvatarLevelChangeBase> _LevelChangeList;
		private List<SideQuestChangeBase> _SideQuestChangeList;
		/// <summary>
		/// Flags for the enum and the three lists; each is set only through the property setters.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool Result;
			public bool MoneyChangeList;
			public bool LevelChangeList;
			public bool SideQuestChangeList;
		}

    
		public SideQuestCloseAck() {
		}

    
		public SideQuestResult Result {
			get {
				return _Result;
			}
			set {
				__isset.Result = true;
				this._Result = value;
			}
		}

    
		public List<AvatarMoneyChangeBase> MoneyChangeList {
			get {
				return _MoneyChangeList;
			}
			set {
				__isset.MoneyChangeList = true;
				this._MoneyChangeList = value;
			}
		}

    
		public List<AvatarLevelChangeBase> LevelChangeList {
			get {
				return _LevelChangeList;
			}
			set {
				__isset.LevelChangeList = true;
				this._LevelChangeList = value;
			}
		}

    
		public List<SideQuestChangeBase> SideQuestChangeList {
			get {
				return _SideQuestChangeList;
			}
			set {
				__isset.SideQuestChangeList = true;
				this._SideQuestChangeList = value;
			}
		}

		public void Read (TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				TField field;
				ip.ReadStructBegin();
				while (true)
				{
					field = ip.ReadFieldBegin();
					if (field.Type == TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
						if (field.Type == TType.I32) {
							// The integer is cast to SideQuestResult without checking that it
							// names a defined member. An unknown code from a peer is kept as an
							// undefined enum value and written back unchanged.
							Result = (SideQuestResult)ip.ReadI32();
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
						case 2:
						if (field.Type == TType.List) {
							{
								// A fresh list replaces any earlier one, and the loop runs for the
								// count in the list header. Each element is decoded by its own
								// Read, which adds to the recursion depth. A header with zero
								// elements still leaves an empty, flagged list.
								MoneyChangeList = new List<AvatarMoneyChangeBase>();
								TList _list5 = ip.ReadListBegin();
								for( int _i6 = 0; _i6 < _list5.Count; ++_i6)
								{
									AvatarMoneyChangeBase _elem7;
                  _elem7 = new AvatarMoneyChangeBase();
                  _elem7.Read(ip);
									MoneyChangeList.Add(_elem7);
								}
								ip.ReadListEnd();
							}
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
						case 3:
						if (field.Type == TType.List) {
							{
								// Same shape as field 2; each of the three lists is decoded
								// independently, so any subset may be present.
								LevelChangeList = new List<AvatarLevelChangeBase>();
								TList _list8 = ip.ReadListBegin();
								for( int _i9 = 0; _i9 < _list8.Count; ++_i9)
								{
									AvatarLevelChangeBase _elem10;
                  _elem10 = new AvatarLevelChangeBase();
                  _elem10.Read(ip);
									LevelChangeList.Add(_elem10);
								}
								ip.ReadListEnd();
							}
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
						case 4:
						if (field.Type == TType.List) {
							{
								SideQuestChangeList = new List<SideQuestChangeBase>();
								TList _list11 = ip.ReadListBegin();
								for( int _i12 = 0; _i12 < _list11.Count; ++_i12)
								{
									SideQuestChangeBase _elem13;
                  _elem13 = new SideQuestChangeBase();
                  _elem13.Read(ip);
									SideQuestChangeList.Add(_elem13);
								}
								ip.ReadListEnd();
							}
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
						default: 
            TProtocolUtil.Skip(ip, field.Type);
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

		public void Write(TProtocol op) {
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("SideQuestCloseAck");
				op.WriteStructBegin(struc);
				TField field = new TField();
				// Result is written whenever flagged, including when its numeric value is 0.
				if (__isset.Result) {
					field.Name = "Result";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32((int)Result);
					op.WriteFieldEnd();
				}
				// Null, unflagged and empty lists are all omitted. For example, a decoded ack
				// whose MoneyChangeList arrived with 0 elements has the flag set and Count 0, so
				// writing it again drops field 2. A fresh reader then finds the property null
				// rather than an empty list.
				if (MoneyChangeList != null && __isset.MoneyChangeList && MoneyChangeList.Count != 0) {
					field.Name = "MoneyChangeList";
					field.Type = TType.List;
					field.ID = 2;
					op.WriteFieldBegin(field);
					{
						// The header records the element type and the count taken here, and the
						// reader loops exactly that many times. The list must therefore not change
						// while the elements are being written; changing it inside the foreach
						// would also make the enumerator throw.
						op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
						foreach (AvatarMoneyChangeBase _iter14 in MoneyChangeList)
						{
							_iter14.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (LevelChangeList != null && __isset.LevelChangeList && LevelChangeList.Count != 0) {
					field.Name = "LevelChangeList";
					field.Type = TType.List;
					field.ID = 3;
					op.WriteFieldBegin(field);
					{
						op.WriteListBegin(new TList(TType.Struct, LevelChangeList.Count));
						foreach (AvatarLevelChangeBase _iter15 in LevelChangeList)
						{
							_iter15.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (SideQuestChangeList != null && __isset.SideQuestChangeList && SideQuestChangeList.Count != 0) {
					field.Name = "SideQuestChangeList";
					field.Type = TType.List;
					field.ID = 4;
					op.WriteFieldBegin(field);
					{
						op.WriteListBegin(new TList(TType.Struct, SideQuestChangeList.Count));
						foreach (SideQuestChangeBase _iter16 in SideQuestChangeList)
						{
							_iter16.Write(op);
						}
						op.WriteListEnd();
					}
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
	/// <summary>
	/// Holds an add record (ID 1) and a state record (ID 2) as independent optional properties.
	/// Nothing here requires exactly one of them to be set, so a consumer must null-check each.
	/// </summary>
	public class SideQuestChangeBase : TBase
	{
		private SideQuestChangeAdd _SideQuestChangeAdd;
		private SideQuestChangeState _SideQuestChangeState;
		private Isset __isset;
		private struct Isset {
			public bool SideQuestChangeAdd;
			public bool SideQuestChangeState;
		}

    
		public SideQuestChangeBase() {
		}

    
		public SideQuestChangeAdd SideQuestChangeAdd {
			get {
				return _SideQuestChangeAdd;
			}
			set {
				__isset.SideQuestChangeAdd = true;
				this._SideQuestChangeAdd = value;
			}
		}

    
		public SideQuestChangeState SideQuestChangeState {
			get {
				return _SideQuestChangeState;
			}
			set {
				__isset.SideQuestChangeState = true;
				this._SideQuestChangeState = value;
			}
		}

		public void Read (TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				TField field;
				ip.ReadStructBegin();
				while (true)
				{
					field = ip.ReadFieldBegin();
					if (field.Type == TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
						if (field.Type == TType.Struct) {
							// The new object is assigned, and so flagged, before its Read runs, so
							// the flag stays set even if the nested read throws partway.
							SideQuestChangeAdd = new SideQuestChangeAdd();
							SideQuestChangeAdd.Read(ip);
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
						case 2:
						if (field.Type == TType.Struct) {
							SideQuestChangeState = new SideQuestChangeState();
							SideQuestChangeState.Read(ip);
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
						default: 
            TProtocolUtil.Skip(ip, field.Type);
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

		public void Write(TProtocol op) {
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("SideQuestChangeBase");
				op.WriteStructBegin(struc);
				TField field = new TField();
				// The null check covers a property explicitly set to null, which sets the flag but
				// leaves nothing to write.
				if (SideQuestChangeAdd != null && __isset.SideQuestChangeAdd) {
					field.Name = "SideQuestChangeAdd";
					field.Type = TType.Struct;
					field.ID = 1;
					op.WriteFieldBegin(field);
					SideQuestChangeAdd.Write(op);
					op.WriteFieldEnd();
				}
				if (SideQuestChangeState != null && __isset.SideQuestChangeState) {
					field.Name = "SideQuestChangeState";
					field.Type = TType.Struct;
					field.ID = 2;
					op.WriteFieldBegin(field);
					SideQuestChangeState.Write(op);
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
	public class SideQuestChangeAdd : TBase
	{
		private int _SideQuestRef;
		/// <summary>
		/// Held as a DateTime but carried on the wire as its Ticks count, in 100-nanosecond units
		/// from DateTime.MinValue.
		/// </summary>
		private DateTime _AddAt;
		private Isset __isset;
		private struct Isset {
			public bool SideQuestRef;
			public bool AddAt;
		}

    
		public SideQuestChangeAdd() {
		}

    
		public int SideQuestRef {
			get {
				return _SideQuestRef;
			}
			set {
				__isset.SideQuestRef = true;
				this._SideQuestRef = value;
			}
		}

    
		public DateTime AddAt {
			get {
				return _AddAt;
			}
			set {
				__isset.AddAt = true;
				this._AddAt = value;
			}
		}

		public void Read (TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				TField field;
				ip.ReadStructBegin();
				while (true)
				{
					field = ip.ReadFieldBegin();
					if (field.Type == TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
						if (field.Type == TType.I32) {
							SideQuestRef = ip.ReadI32();
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
						case 2:
						if (field.Type == TType.I64) {
							// new DateTime(ticks) gives DateTimeKind.Unspecified, so a Utc or
							// Local Kind set before writing is not restored. A tick count below
							// zero or above DateTime.MaxValue.Ticks makes the constructor throw
							// ArgumentOutOfRangeException out of Read. For example, writing
							// DateTime.MinValue sends 0, which reads back as MinValue.
							AddAt = new DateTime(ip.ReadI64());
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
						default: 
            TProtocolUtil.Skip(ip, field.Type);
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

		public void Write(TProtocol op) {
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("SideQuestChangeAdd");
				op.WriteStructBegin(struc);
				TField field = new TField();
				if (__isset.SideQuestRef) {
					field.Name = "SideQuestRef";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(SideQuestRef);
					op.WriteFieldEnd();
				}
				if (__isset.AddAt) {
					field.Name = "AddAt";
					field.Type = TType.I64;
					field.ID = 2;
					op.WriteFieldBegin(field);
					// Ticks of any DateTime lies within the range the reading constructor accepts,
					// so every value written here can be read back.
					op.WriteI64(AddAt.Ticks);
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
	/// <summary>
	/// Uses field IDs 1, 2, 3 and 6. IDs 4 and 5 are never written and fall to the default branch
	/// on read, where they are skipped.
	/// </summary>
	public class SideQuestChangeState : TBase
	{
		private int _SideQuestRef;
		private SideQuestState _State;
		private int _Value1;
		/// <summary>
		/// Defaults to false, so only the Isset flag tells an explicit false from a value never
		/// set.
		/// </summary>
		private bool _Cond1;
		private Isset __isset;
		private struct Isset {
			public bool SideQuestRef;
			public bool State;
			public bool Value1;
			public bool Cond1;
		}

    
		public SideQuestChangeState() {
		}

    
		public int SideQuestRef {
			get {
				return _SideQuestRef;
			}
			set {
				__isset.SideQuestRef = true;
				this._SideQuestRef = value;
			}
		}

    
		public SideQuestState State {
			get {
				return _State;
			}
			set {
				__isset.State = true;
				this._State = value;
			}
		}

    
		public int Value1 {
			get {
				return _Value1;
			}
			set {
				__isset.Value1 = true;
				this._Value1 = value;
			}
		}

    
		public bool Cond1 {
			get {
				return _Cond1;
			}
			set {
				__isset.Cond1 = true;
				this._Cond1 = value;
			}
		}

		public void Read (TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				TField field;
				ip.ReadStructBegin();
				while (true)
				{
					field = ip.ReadFieldBegin();
					if (field.Type == TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
						if (field.Type == TType.I32) {
							SideQuestRef = ip.ReadI32();
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
						case 2:
						if (field.Type == TType.I32) {
							// As with the ack's Result, the cast accepts any integer, including
							// one that names no SideQuestState member.
							State = (SideQuestState)ip.ReadI32();
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
						case 3:
						if (field.Type == TType.I32) {
							Value1 = ip.ReadI32();
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
						case 6:
						// Cond1 is accepted only under ID 6 with Bool type. The same value sent
						// under another ID, or as another type, is skipped and leaves the property
						// unset.
						if (field.Type == TType.Bool) {
							Cond1 = ip.ReadBool();
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
						default: 
            TProtocolUtil.Skip(ip, field.Type);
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

		public void Write(TProtocol op) {
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("SideQuestChangeState");
				op.WriteStructBegin(struc);
				TField field = new TField();
				if (__isset.SideQuestRef) {
					field.Name = "SideQuestRef";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(SideQuestRef);
					op.WriteFieldEnd();
				}
				if (__isset.State) {
					field.Name = "State";
					field.Type = TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32((int)State);
					op.WriteFieldEnd();
				}
				if (__isset.Value1) {
					field.Name = "Value1";
					field.Type = TType.I32;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI32(Value1);
					op.WriteFieldEnd();
				}
				// An unflagged Cond1 is omitted, so the reader leaves it false with its flag
				// clear.
				if (__isset.Cond1) {
					field.Name = "Cond1";
					field.Type = TType.Bool;
					field.ID = 6;
					op.WriteFieldBegin(field);
					op.WriteBool(Cond1);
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
	/// <summary>
	/// Same single-field layout as SideQuestCloseReq, with field ID 1 as I32. Only the struct name
	/// passed to WriteStructBegin differs, and the binary and compact protocols do not put that
	/// name on the wire.
	/// </summary>
	public class SideQuestAddHackReq : ReqBase, TBase
	{
		private int _SideQuestRef;
		private Isset __isset;
		private struct Isset {
			public bool SideQuestRef;
		}

    
		public SideQuestAddHackReq() {
		}

    
		public int SideQuestRef {
			get {
				return _SideQuestRef;
			}
			set {
				__isset.SideQuestRef = true;
				this._SideQuestRef = value;
			}
		}

		public void Read (TProtocol ip)
		{
			ip.IncrementRecursionDepth();
			try
			{
				TField field;
				ip.ReadStructBegin();
				while (true)
				{
					field = ip.ReadFieldBegin();
					if (field.Type == TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
						if (field.Type == TType.I32) {
							// Goes through the setter, so a decoded reference is flagged and is
							// written again by Write.
							SideQuestRef = ip.ReadI32();
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
						default: 
            TProtocolUtil.Skip(ip, field.Type);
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

		public void Write(TProtocol op) {
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("SideQuestAddHackReq");
				op.WriteStructBegin(struc);
				TField field = new TField();
				if (__isset.SideQuestRef) {
					field.Name = "SideQuestRef";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(SideQuestRef);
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
