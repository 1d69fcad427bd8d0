/*
 * Thrift struct types for beauty-shop messages: a full shop record, change records, a change
 * notification, and requests and acks for complete, move and upgrade. Each class keeps private
 * backing fields plus a private Isset struct, and every property setter flags its field as
 * present. Write emits only flagged fields, and skips null structs and empty lists, in ascending
 * field-ID order, then a Stop marker. Read loops over incoming fields until Stop, dispatching on
 * ID and wire type and skipping anything unexpected. Nested structs and lists are handled by
 * calling the element type's own Read or Write on the same protocol.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
	/// <summary>
	/// Full shop record with five optional fields on the wire: ref (1), position (2), direction
	/// (3), state (4) and build time (5).
	/// </summary>
	public class BeautyShop : TBase
	{
		private int _BeautyShopRef;
		private GrPos _Pos;
		private QuavaRix.Blueprint.Direction _Direction;
		private BeautyShopState _State;
		private DateTime _BuildAt;
		/// <summary>
		/// Presence flags for the fields. They start all false, so a freshly constructed instance
		/// writes an empty struct. Only property setters set them and nothing clears them.
		/// </summary>
		private Isset __isset;
		public int BeautyShopRef
		{
			get
			{
				return _BeautyShopRef;
			}
			set
			{
				// The flag is set even when the assigned value is 0. Once assigned, a zero ref is
				// still serialized rather than treated as absent.
				__isset.BeautyShopRef = true;
				this._BeautyShopRef = value;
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
				// The flag is set even when null is assigned. Write's separate null check is what
				// keeps a null position off the wire.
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
		public BeautyShopState State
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
		public DateTime BuildAt
		{
			get
			{
				return _BuildAt;
			}
			set
			{
				__isset.BuildAt = true;
				this._BuildAt = value;
			}
		}
		/// <summary>
		/// Fills this instance from the protocol. Fields absent from the input keep whatever values
		/// and flags the object already had, because nothing is reset first. A field ID that
		/// appears twice is simply assigned twice, so the later value wins.
		/// </summary>
		public void Read (TProtocol ip)
		{
			// Paired with the decrement in finally so the protocol's nesting depth stays balanced,
			// even when this read or a nested one throws.
			ip.IncrementRecursionDepth();
			try
			{
				TField field;
				ip.ReadStructBegin();
				while (true)
				{
					field = ip.ReadFieldBegin();
					// The Stop marker ends the struct. Without it the loop would keep consuming
					// fields belonging to the enclosing data.
					if (field.Type == TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							// The wire type must match as well as the ID. A field that arrives
							// with another type is skipped, not misread, and the property keeps
							// its prior value.
							if (field.Type == TType.I32) {
								BeautyShopRef = ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.Struct) {
								// The new object is assigned before it is read. If the nested Read
								// throws, Pos is left holding a partially filled object with its
								// flag already set.
								Pos = new GrPos();
								Pos.Read(ip);
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == TType.I32) {
								// The cast accepts any 32-bit value, so numbers that match no
								// Direction member are stored as they are.
								Direction = (QuavaRix.Blueprint.Direction)ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == TType.I32) {
								State = (BeautyShopState)ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == TType.I64) {
								// Ticks are turned back into a DateTime whose Kind is Unspecified.
								// A tick count of 0 yields DateTime.MinValue, and negative counts
								// or counts above DateTime.MaxValue.Ticks make the constructor
								// throw ArgumentOutOfRangeException.
								BuildAt = new DateTime(ip.ReadI64());
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						// Unknown field IDs are skipped over whole, including nested content, so
						// input carrying extra fields still reads.
						default: 
							TProtocolUtil.Skip(ip, field.Type);
							break;
					}
					// Called for every field, including skipped ones, to keep the protocol's begin
					// and end calls paired.
					ip.ReadFieldEnd();
				}
				ip.ReadStructEnd();
			}
			finally
			{
				// Runs whether or not the read succeeded.
				ip.DecrementRecursionDepth();
			}
		}

		/// <summary>
		/// Writes the flagged fields in ID order 1 to 5, then the Stop marker.
		/// </summary>
		public void Write(TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("BeautyShop");
				op.WriteStructBegin(struc);
				// One TField is reused for every field. Each block overwrites Name, Type and ID
				// before WriteFieldBegin consumes it.
				TField field = new TField();
				if (__isset.BeautyShopRef) {
					field.Name = "BeautyShopRef";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(BeautyShopRef);
					op.WriteFieldEnd();
				}
				// Both conditions are needed. A position explicitly set to null is omitted, so a
				// reader sees it as absent, not as an empty struct.
				if (Pos != null && __isset.Pos) {
					field.Name = "Pos";
					field.Type = TType.Struct;
					field.ID = 2;
					op.WriteFieldBegin(field);
					Pos.Write(op);
					op.WriteFieldEnd();
				}
				if (__isset.Direction) {
					field.Name = "Direction";
					field.Type = TType.I32;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI32((int)Direction);
					op.WriteFieldEnd();
				}
				if (__isset.State) {
					field.Name = "State";
					field.Type = TType.I32;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteI32((int)State);
					op.WriteFieldEnd();
				}
				if (__isset.BuildAt) {
					field.Name = "BuildAt";
					field.Type = TType.I64;
					field.ID = 5;
					op.WriteFieldBegin(field);
					// Only the tick count is written. The DateTime Kind is lost, so a UTC value
					// reads back as Unspecified.
					op.WriteI64(BuildAt.Ticks);
					op.WriteFieldEnd();
				}
				// Terminates the field sequence that Read loops over.
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}
		/// <summary>
		/// Value-type flag set. Each bool defaults to false for a new instance.
		/// </summary>
		private struct Isset {
			public bool BeautyShopRef;
			public bool Pos;
			public bool Direction;
			public bool State;
			public bool BuildAt;
		}
	}

	/// <summary>
	/// Change entry holding an optional state change (ID 1) and an optional move (ID 2). Either,
	/// both or neither may be present.
	/// </summary>
	public class BeautyShopChangeBase : TBase
	{
		private BeautyShopChangeState _BeautyShopChangeState;
		private BeautyShopChangeMove _BeautyShopChangeMove;
		private Isset __isset;
		public BeautyShopChangeState BeautyShopChangeState
		{
			get
			{
				return _BeautyShopChangeState;
			}
			set
			{
				__isset.BeautyShopChangeState = true;
				this._BeautyShopChangeState = value;
			}
		}
		public BeautyShopChangeMove BeautyShopChangeMove
		{
			get
			{
				return _BeautyShopChangeMove;
			}
			set
			{
				__isset.BeautyShopChangeMove = true;
				this._BeautyShopChangeMove = value;
			}
		}
		/// <summary>
		/// Same read loop as the other structs. Each of the two struct fields is created fresh and
		/// filled from the input when its ID and Struct type match.
		/// </summary>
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
								// Assigned before its own Read runs, so a failure partway leaves a
								// partial object in place.
								BeautyShopChangeState = new BeautyShopChangeState();
								BeautyShopChangeState.Read(ip);
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.Struct) {
								BeautyShopChangeMove = new BeautyShopChangeMove();
								BeautyShopChangeMove.Read(ip);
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

		public void Write(TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("BeautyShopChangeBase");
				op.WriteStructBegin(struc);
				TField field = new TField();
				// A null or unset state change is left out entirely, and the receiver then sees
				// the property as null.
				if (BeautyShopChangeState != null && __isset.BeautyShopChangeState) {
					field.Name = "BeautyShopChangeState";
					field.Type = TType.Struct;
					field.ID = 1;
					op.WriteFieldBegin(field);
					BeautyShopChangeState.Write(op);
					op.WriteFieldEnd();
				}
				// Handled independently of the state change, so an entry can carry a move alone.
				if (BeautyShopChangeMove != null && __isset.BeautyShopChangeMove) {
					field.Name = "BeautyShopChangeMove";
					field.Type = TType.Struct;
					field.ID = 2;
					op.WriteFieldBegin(field);
					BeautyShopChangeMove.Write(op);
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
		/// <summary>
		/// Presence flags for the two optional change parts.
		/// </summary>
		private struct Isset {
			public bool BeautyShopChangeState;
			public bool BeautyShopChangeMove;
		}
	}

	/// <summary>
	/// Move details: position at ID 1 and direction at ID 2, the same IDs and types
	/// BeautyShopMoveReq uses.
	/// </summary>
	public class BeautyShopChangeMove : TBase
	{
		private GrPos _Pos;
		private QuavaRix.Blueprint.Direction _Direction;
		private Isset __isset;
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
								Pos = new GrPos();
								Pos.Read(ip);
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.I32) {
								// Unchecked enum cast, as in BeautyShop.
								Direction = (QuavaRix.Blueprint.Direction)ip.ReadI32();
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

		public void Write(TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("BeautyShopChangeMove");
				op.WriteStructBegin(struc);
				TField field = new TField();
				// A null position is omitted even when flagged.
				if (Pos != null && __isset.Pos) {
					field.Name = "Pos";
					field.Type = TType.Struct;
					field.ID = 1;
					op.WriteFieldBegin(field);
					Pos.Write(op);
					op.WriteFieldEnd();
				}
				if (__isset.Direction) {
					field.Name = "Direction";
					field.Type = TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32((int)Direction);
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
		private struct Isset {
			public bool Pos;
			public bool Direction;
		}
	}

	/// <summary>
	/// Notification carrying a list of change entries at field ID 1.
	/// </summary>
	public class BeautyShopChangeNoti : NotiBase, TBase
	{
		private List<BeautyShopChangeBase> _BeautyShopChangeList;
		private Isset __isset;
		public List<BeautyShopChangeBase> BeautyShopChangeList
		{
			get
			{
				return _BeautyShopChangeList;
			}
			set
			{
				__isset.BeautyShopChangeList = true;
				this._BeautyShopChangeList = value;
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
							// A List-typed field replaces any list read earlier in the same
							// stream, so a duplicated field ID keeps only the last list.
							if (field.Type == TType.List) {
								{
									BeautyShopChangeList = new List<BeautyShopChangeBase>();
									TList _list4 = ip.ReadListBegin();
									// The element count comes from the list header on the wire.
									// With a count of 0, an empty list is still assigned and
									// flagged.
									for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
									{
										BeautyShopChangeBase __listElem6;
										__listElem6 = new BeautyShopChangeBase();
										// Each element is read with BeautyShopChangeBase's own
										// Read, which recurses into its nested structs.
										__listElem6.Read(ip);
										BeautyShopChangeList.Add(__listElem6);
									}
									// Closes the list after exactly Count elements have been read.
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

		public void Write(TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("BeautyShopChangeNoti");
				op.WriteStructBegin(struc);
				TField field = new TField();
				// An unset or null list is not written.
				if (BeautyShopChangeList != null && __isset.BeautyShopChangeList) {
					// An empty list is also not written. For example, sending a notification with
					// 0 entries leaves the receiver's BeautyShopChangeList null and unflagged, not
					// empty.
					if (BeautyShopChangeList.Count > 0) {
						field.Name = "BeautyShopChangeList";
						field.Type = TType.List;
						field.ID = 1;
						op.WriteFieldBegin(field);
						{
							// The header records Struct as the element type, with the count taken
							// before enumeration. The list must not change while it is being
							// written, or the header and contents disagree.
							op.WriteListBegin(new TList(TType.Struct, BeautyShopChangeList.Count));
							foreach (BeautyShopChangeBase _iter7 in BeautyShopChangeList)
							{
								// Each element writes itself as a nested struct.
								_iter7.Write(op);
							}
							op.WriteListEnd();
						}
						op.WriteFieldEnd();
					}
				}
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}
		/// <summary>
		/// Single presence flag for the change list.
		/// </summary>
		private struct Isset {
			public bool BeautyShopChangeList;
		}
	}

	/// <summary>
	/// State change: ref (1), state (2), build time (3). These IDs differ from BeautyShop's, where
	/// state is 4 and build time is 5. Reading BeautyShop bytes as this type would see ID 2 as a
	/// Struct and ID 3 as an I32, skip both on the type mismatch, and recover only the ref.
	/// </summary>
	public class BeautyShopChangeState : TBase
	{
		private int _BeautyShopRef;
		private BeautyShopState _State;
		private DateTime _BuildAt;
		private Isset __isset;
		public int BeautyShopRef
		{
			get
			{
				return _BeautyShopRef;
			}
			set
			{
				__isset.BeautyShopRef = true;
				this._BeautyShopRef = value;
			}
		}
		public BeautyShopState State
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
		public DateTime BuildAt
		{
			get
			{
				return _BuildAt;
			}
			set
			{
				__isset.BuildAt = true;
				this._BuildAt = value;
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
								// Same ref encoding as BeautyShop field 1.
								BeautyShopRef = ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.I32) {
								State = (BeautyShopState)ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == TType.I64) {
								// Same tick conversion as BeautyShop. The same out-of-range tick
								// counts throw here.
								BuildAt = new DateTime(ip.ReadI64());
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

		public void Write(TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("BeautyShopChangeState");
				op.WriteStructBegin(struc);
				TField field = new TField();
				if (__isset.BeautyShopRef) {
					field.Name = "BeautyShopRef";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					// Written whenever flagged, including a value of 0.
					op.WriteI32(BeautyShopRef);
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
				if (__isset.BuildAt) {
					field.Name = "BuildAt";
					field.Type = TType.I64;
					field.ID = 3;
					op.WriteFieldBegin(field);
					// Only ticks are sent, so the Kind is not preserved.
					op.WriteI64(BuildAt.Ticks);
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
		private struct Isset {
			public bool BeautyShopRef;
			public bool State;
			public bool BuildAt;
		}
	}

	/// <summary>
	/// Reply to a complete request: a result code at ID 1 and the resulting change entries at ID 2.
	/// </summary>
	public class BeautyShopCompleteAck : AckBase, TBase
	{
		private BeautyShopResult _Result;
		private List<BeautyShopChangeBase> _BeautyShopChangeList;
		private Isset __isset;
		public BeautyShopResult Result
		{
			get
			{
				return _Result;
			}
			set
			{
				__isset.Result = true;
				this._Result = value;
			}
		}
		public List<BeautyShopChangeBase> BeautyShopChangeList
		{
			get
			{
				return _BeautyShopChangeList;
			}
			set
			{
				__isset.BeautyShopChangeList = true;
				this._BeautyShopChangeList = value;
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
								// The result code is cast without a range check, so any int is
								// kept.
								Result = (BeautyShopResult)ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.List) {
								{
									// A fresh list replaces any earlier one, as in the
									// notification.
									BeautyShopChangeList = new List<BeautyShopChangeBase>();
									TList _list8 = ip.ReadListBegin();
									for( int _i9 = 0; _i9 < _list8.Count; ++_i9)
									{
										BeautyShopChangeBase __listElem10;
										__listElem10 = new BeautyShopChangeBase();
										__listElem10.Read(ip);
										BeautyShopChangeList.Add(__listElem10);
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

		public void Write(TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("BeautyShopCompleteAck");
				op.WriteStructBegin(struc);
				TField field = new TField();
				// The result is written whenever flagged, even when it holds the enum's zero
				// value.
				if (__isset.Result) {
					field.Name = "Result";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32((int)Result);
					op.WriteFieldEnd();
				}
				if (BeautyShopChangeList != null && __isset.BeautyShopChangeList) {
					// An empty change list is omitted, so the receiver sees null instead of an
					// empty list.
					if (BeautyShopChangeList.Count > 0) {
						field.Name = "BeautyShopChangeList";
						field.Type = TType.List;
						field.ID = 2;
						op.WriteFieldBegin(field);
						{
							op.WriteListBegin(new TList(TType.Struct, BeautyShopChangeList.Count));
							foreach (BeautyShopChangeBase _iter11 in BeautyShopChangeList)
							{
								_iter11.Write(op);
							}
							op.WriteListEnd();
						}
						op.WriteFieldEnd();
					}
				}
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}
		private struct Isset {
			public bool Result;
			public bool BeautyShopChangeList;
		}
	}

	/// <summary>
	/// Complete request with no fields of its own. Its wire form is just the Stop marker.
	/// </summary>
	public class BeautyShopCompleteReq : ReqBase, TBase
	{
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
					// With no cases, every incoming field is skipped, so any extra data is
					// consumed and ignored.
					switch (field.ID)
					{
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

		public void Write(TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("BeautyShopCompleteReq");
				op.WriteStructBegin(struc);
				// Nothing precedes the Stop, so the struct always serializes as empty.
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
	/// Move reply with the same layout as the complete ack: result at ID 1 and change entries at ID
	/// 2.
	/// </summary>
	public class BeautyShopMoveAck : AckBase, TBase
	{
		private BeautyShopResult _Result;
		private List<BeautyShopChangeBase> _BeautyShopChangeList;
		private Isset __isset;
		public BeautyShopResult Result
		{
			get
			{
				return _Result;
			}
			set
			{
				__isset.Result = true;
				this._Result = value;
			}
		}
		public List<BeautyShopChangeBase> BeautyShopChangeList
		{
			get
			{
				return _BeautyShopChangeList;
			}
			set
			{
				__isset.BeautyShopChangeList = true;
				this._BeautyShopChangeList = value;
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
								Result = (BeautyShopResult)ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.List) {
								{
									// A fresh list is built from the wire count and replaces any
									// earlier list.
									BeautyShopChangeList = new List<BeautyShopChangeBase>();
									TList _list12 = ip.ReadListBegin();
									for( int _i13 = 0; _i13 < _list12.Count; ++_i13)
									{
										BeautyShopChangeBase __listElem14;
										__listElem14 = new BeautyShopChangeBase();
										__listElem14.Read(ip);
										BeautyShopChangeList.Add(__listElem14);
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

		public void Write(TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("BeautyShopMoveAck");
				op.WriteStructBegin(struc);
				TField field = new TField();
				if (__isset.Result) {
					field.Name = "Result";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32((int)Result);
					op.WriteFieldEnd();
				}
				if (BeautyShopChangeList != null && __isset.BeautyShopChangeList) {
					// Zero entries means the field is left out, so readers get null.
					if (BeautyShopChangeList.Count > 0) {
						field.Name = "BeautyShopChangeList";
						field.Type = TType.List;
						field.ID = 2;
						op.WriteFieldBegin(field);
						{
							op.WriteListBegin(new TList(TType.Struct, BeautyShopChangeList.Count));
							foreach (BeautyShopChangeBase _iter15 in BeautyShopChangeList)
							{
								_iter15.Write(op);
							}
							op.WriteListEnd();
						}
						op.WriteFieldEnd();
					}
				}
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}
		private struct Isset {
			public bool Result;
			public bool BeautyShopChangeList;
		}
	}

	/// <summary>
	/// Move request carrying the target position (ID 1) and direction (ID 2), laid out like
	/// BeautyShopChangeMove.
	/// </summary>
	public class BeautyShopMoveReq : ReqBase, TBase
	{
		private GrPos _Pos;
		private QuavaRix.Blueprint.Direction _Direction;
		private Isset __isset;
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
								// Assigned before reading, so a failed nested read leaves a
								// partial position flagged as set.
								Pos = new GrPos();
								Pos.Read(ip);
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.I32) {
								Direction = (QuavaRix.Blueprint.Direction)ip.ReadI32();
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

		public void Write(TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("BeautyShopMoveReq");
				op.WriteStructBegin(struc);
				TField field = new TField();
				// A null position is not sent, even when flagged.
				if (Pos != null && __isset.Pos) {
					field.Name = "Pos";
					field.Type = TType.Struct;
					field.ID = 1;
					op.WriteFieldBegin(field);
					Pos.Write(op);
					op.WriteFieldEnd();
				}
				// The direction is written whenever flagged, including its zero value.
				if (__isset.Direction) {
					field.Name = "Direction";
					field.Type = TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32((int)Direction);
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
		private struct Isset {
			public bool Pos;
			public bool Direction;
		}
	}

	/// <summary>
	/// Upgrade reply, again with the result at ID 1 and change entries at ID 2.
	/// </summary>
	public class BeautyShopUpgradeAck : AckBase, TBase
	{
		private BeautyShopResult _Result;
		private List<BeautyShopChangeBase> _BeautyShopChangeList;
		private Isset __isset;
		public BeautyShopResult Result
		{
			get
			{
				return _Result;
			}
			set
			{
				__isset.Result = true;
				this._Result = value;
			}
		}
		public List<BeautyShopChangeBase> BeautyShopChangeList
		{
			get
			{
				return _BeautyShopChangeList;
			}
			set
			{
				__isset.BeautyShopChangeList = true;
				this._BeautyShopChangeList = value;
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
								Result = (BeautyShopResult)ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.List) {
								{
									// The list is rebuilt from the stream, and the header count
									// decides how many entries are read.
									BeautyShopChangeList = new List<BeautyShopChangeBase>();
									TList _list16 = ip.ReadListBegin();
									for( int _i17 = 0; _i17 < _list16.Count; ++_i17)
									{
										BeautyShopChangeBase __listElem18;
										__listElem18 = new BeautyShopChangeBase();
										__listElem18.Read(ip);
										BeautyShopChangeList.Add(__listElem18);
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

		public void Write(TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("BeautyShopUpgradeAck");
				op.WriteStructBegin(struc);
				TField field = new TField();
				if (__isset.Result) {
					field.Name = "Result";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32((int)Result);
					op.WriteFieldEnd();
				}
				if (BeautyShopChangeList != null && __isset.BeautyShopChangeList) {
					// An empty list is omitted, so it reads back as null.
					if (BeautyShopChangeList.Count > 0) {
						field.Name = "BeautyShopChangeList";
						field.Type = TType.List;
						field.ID = 2;
						op.WriteFieldBegin(field);
						{
							op.WriteListBegin(new TList(TType.Struct, BeautyShopChangeList.Count));
							foreach (BeautyShopChangeBase _iter19 in BeautyShopChangeList)
							{
								_iter19.Write(op);
							}
							op.WriteListEnd();
						}
						op.WriteFieldEnd();
					}
				}
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}
		/// <summary>
		/// Presence flags for the result and the change list.
		/// </summary>
		private struct Isset {
			public bool Result;
			public bool BeautyShopChangeList;
		}
	}
}
