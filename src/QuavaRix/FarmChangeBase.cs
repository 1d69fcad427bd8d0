/*
 * Wraps one farm change as up to four optional nested structs: an add (ID 1), a move (ID 2), a
 * remove (ID 3) and a crop-state change (ID 4). It is the element type of the change lists in
 * FarmAddAck and FarmChangeNoti, whose loops call its Read and Write once per element. Nothing
 * here limits an instance to one kind of change. Read keeps every recognized struct it meets, and
 * Write emits each one that is non-null and flagged, in ID order.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix {
	public class FarmChangeBase : Thrift.Protocol.TBase
	{
		private FarmChangeAdd _FarmChangeAdd;
		public FarmChangeAdd FarmChangeAdd
		{
			get
			{
				return _FarmChangeAdd;
			}
			set
			{
				__isset.FarmChangeAdd = true;
				this._FarmChangeAdd = value;
			}
		}

		private FarmChangeMove _FarmChangeMove;
		public FarmChangeMove FarmChangeMove
		{
			get
			{
				return _FarmChangeMove;
			}
			set
			{
				__isset.FarmChangeMove = true;
				this._FarmChangeMove = value;
			}
		}

		private FarmChangeRemove _FarmChangeRemove;
		public FarmChangeRemove FarmChangeRemove
		{
			get
			{
				return _FarmChangeRemove;
			}
			set
			{
				__isset.FarmChangeRemove = true;
				this._FarmChangeRemove = value;
			}
		}

		private FarmChangeCropState _FarmChangeCropState;
		public FarmChangeCropState FarmChangeCropState
		{
			get
			{
				return _FarmChangeCropState;
			}
			set
			{
				__isset.FarmChangeCropState = true;
				this._FarmChangeCropState = value;
			}
		}

		/// <summary>
		/// The flags are private, so code outside this class can only tell which variants arrived
		/// by checking each property for null.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool FarmChangeAdd;
			public bool FarmChangeMove;
			public bool FarmChangeRemove;
			public bool FarmChangeCropState;
		}

		public void Read (TProtocol ip)
		{
			// Each nested Read raises the same protocol's depth counter again. An element inside
			// an ack's change list therefore adds at least the wrapper level and the variant level
			// on top of the ack's own level.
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
							// A variant sent with a wire type other than struct is skipped, and
							// its property stays null as if it had never been sent.
							if (field.Type == TType.Struct) {
								FarmChangeAdd = new FarmChangeAdd();
								FarmChangeAdd.Read(ip);
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.Struct) {
								FarmChangeMove = new FarmChangeMove();
								FarmChangeMove.Read(ip);
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == TType.Struct) {
								FarmChangeRemove = new FarmChangeRemove();
								FarmChangeRemove.Read(ip);
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == TType.Struct) {
								FarmChangeCropState = new FarmChangeCropState();
								FarmChangeCropState.Read(ip);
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
				TStruct struc = new TStruct("FarmChangeBase");
				op.WriteStructBegin(struc);
				TField field = new TField();
				// The order of the four blocks puts fields on the wire in ascending ID order. Read
				// dispatches by ID, so this order does not affect decoding here.
				if (FarmChangeAdd != null && __isset.FarmChangeAdd) {
					field.Name = "FarmChangeAdd";
					field.Type = TType.Struct;
					field.ID = 1;
					op.WriteFieldBegin(field);
					FarmChangeAdd.Write(op);
					op.WriteFieldEnd();
				}
				if (FarmChangeMove != null && __isset.FarmChangeMove) {
					field.Name = "FarmChangeMove";
					field.Type = TType.Struct;
					field.ID = 2;
					op.WriteFieldBegin(field);
					FarmChangeMove.Write(op);
					op.WriteFieldEnd();
				}
				if (FarmChangeRemove != null && __isset.FarmChangeRemove) {
					field.Name = "FarmChangeRemove";
					field.Type = TType.Struct;
					field.ID = 3;
					op.WriteFieldBegin(field);
					FarmChangeRemove.Write(op);
					op.WriteFieldEnd();
				}
				if (FarmChangeCropState != null && __isset.FarmChangeCropState) {
					field.Name = "FarmChangeCropState";
					field.Type = TType.Struct;
					field.ID = 4;
					op.WriteFieldBegin(field);
					FarmChangeCropState.Write(op);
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
