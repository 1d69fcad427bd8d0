/*
 * Describes one added farm for Thrift transport as three optional fields: an int number (ID 1), an
 * int reference (ID 2) and a GrPos position (ID 3). It is nested in FarmChangeBase under field ID
 * 1, so FarmChangeBase calls its Read and Write with the protocol positioned at the start of this
 * struct. Setters flag each field, and Write sends only flagged ones. Read ignores unknown IDs and
 * mismatched wire types.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix {
	public class FarmChangeAdd : Thrift.Protocol.TBase
	{
		private int _FarmNo;
		public int FarmNo
		{
			get
			{
				return _FarmNo;
			}
			set
			{
				__isset.FarmNo = true;
				this._FarmNo = value;
			}
		}

		private int _FarmRef;
		public int FarmRef
		{
			get
			{
				return _FarmRef;
			}
			set
			{
				__isset.FarmRef = true;
				this._FarmRef = value;
			}
		}

		private GrPos _Pos;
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

		private Isset __isset;
		private struct Isset {
			public bool FarmNo;
			public bool FarmRef;
			public bool Pos;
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
							// Both int fields use the I32 wire type, so only the ID tells FarmNo
							// and FarmRef apart. Swapping their IDs on one side would silently
							// swap the values.
							if (field.Type == TType.I32) {
								FarmNo = ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.I32) {
								FarmRef = ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == TType.Struct) {
								Pos = new GrPos();
								Pos.Read(ip);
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
				TStruct struc = new TStruct("FarmChangeAdd");
				op.WriteStructBegin(struc);
				TField field = new TField();
				// Each int field is sent only when its setter has run. On a newly created reader,
				// a missing field leaves the property at its default of 0 with its flag false.
				if (__isset.FarmNo) {
					field.Name = "FarmNo";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(FarmNo);
					op.WriteFieldEnd();
				}
				if (__isset.FarmRef) {
					field.Name = "FarmRef";
					field.Type = TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32(FarmRef);
					op.WriteFieldEnd();
				}
				if (Pos != null && __isset.Pos) {
					field.Name = "Pos";
					field.Type = TType.Struct;
					field.ID = 3;
					op.WriteFieldBegin(field);
					Pos.Write(op);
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
