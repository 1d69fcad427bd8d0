/*
 * Serializes a farm-add request with Thrift: an int reference as field 1 and a GrPos position as
 * field 2. It uses the same set-flag scheme as the other structs here. Setters raise __isset
 * flags, Write sends only flagged fields, and Read fills properties by field ID while skipping
 * anything it does not recognize.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix {
	public class FarmAddReq : ReqBase, Thrift.Protocol.TBase
	{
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
							if (field.Type == TType.I32) {
								FarmRef = ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							// Pos is replaced by a new GrPos before that GrPos's own Read runs, so
							// nothing from an earlier position survives a re-read.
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
				TStruct struc = new TStruct("FarmAddReq");
				op.WriteStructBegin(struc);
				TField field = new TField();
				// A FarmRef that was never assigned is left out rather than sent as 0. Assigning 0
				// explicitly does send it.
				if (__isset.FarmRef) {
					field.Name = "FarmRef";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(FarmRef);
					op.WriteFieldEnd();
				}
				// Both checks are needed: assigning null raises the flag, but then there is
				// nothing to write.
				if (Pos != null && __isset.Pos) {
					field.Name = "Pos";
					field.Type = TType.Struct;
					field.ID = 2;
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
