/*
 * Wraps one wallpaper change as a struct with three optional nested structs at field IDs 1, 2 and
 * 3. Read builds a fresh nested object for each of those IDs that arrives with type Struct and
 * hands the protocol to that object's own Read. Write emits each nested struct that is both
 * flagged and non-null, in ID order. Nothing here limits how many of the three may be set at once,
 * so a writer can send several and a reader keeps all it finds.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
	public class WallPaperChangeBase : TBase
	{
		private WallPaperChangeReplace _WallPaperChangeReplace;
		private WallPaperChangeAddAll _WallPaperChangeAddAll;
		private WallPaperChangeRemoveByRef _WallPaperChangeRemoveByRef;
		/// <summary>
		/// Setting a property to null still raises its flag. The null checks in Write are what keep
		/// such a field off the wire.
		/// </summary>
		private Isset __isset;

		public WallPaperChangeReplace WallPaperChangeReplace
		{
			get
			{
				return _WallPaperChangeReplace;
			}
			set
			{
				__isset.WallPaperChangeReplace = true;
				this._WallPaperChangeReplace = value;
			}
		}

		public WallPaperChangeAddAll WallPaperChangeAddAll
		{
			get
			{
				return _WallPaperChangeAddAll;
			}
			set
			{
				__isset.WallPaperChangeAddAll = true;
				this._WallPaperChangeAddAll = value;
			}
		}

		public WallPaperChangeRemoveByRef WallPaperChangeRemoveByRef
		{
			get
			{
				return _WallPaperChangeRemoveByRef;
			}
			set
			{
				__isset.WallPaperChangeRemoveByRef = true;
				this._WallPaperChangeRemoveByRef = value;
			}
		}


		public void Read (TProtocol ip)
		{
			// Nested Reads increment the same counter, so each level adds one. The finally block
			// restores it even if a nested Read throws.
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
								// The property is replaced before reading, so if field 1 appears
								// twice only the last copy survives.
								WallPaperChangeReplace = new WallPaperChangeReplace();
								WallPaperChangeReplace.Read(ip);
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.Struct) {
								WallPaperChangeAddAll = new WallPaperChangeAddAll();
								WallPaperChangeAddAll.Read(ip);
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == TType.Struct) {
								WallPaperChangeRemoveByRef = new WallPaperChangeRemoveByRef();
								WallPaperChangeRemoveByRef.Read(ip);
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
				TStruct struc = new TStruct("WallPaperChangeBase");
				op.WriteStructBegin(struc);
				// One TField is reused for all three fields. Each block overwrites Name, Type and
				// ID before WriteFieldBegin, so their order within a block matters.
				TField field = new TField();
				if (__isset.WallPaperChangeReplace && WallPaperChangeReplace != null) {
					field.Name = "WallPaperChangeReplace";
					field.Type = TType.Struct;
					field.ID = 1;
					op.WriteFieldBegin(field);
					WallPaperChangeReplace.Write(op);
					op.WriteFieldEnd();
				}
				if (__isset.WallPaperChangeAddAll && WallPaperChangeAddAll != null) {
					field.Name = "WallPaperChangeAddAll";
					field.Type = TType.Struct;
					field.ID = 2;
					op.WriteFieldBegin(field);
					WallPaperChangeAddAll.Write(op);
					op.WriteFieldEnd();
				}
				if (__isset.WallPaperChangeRemoveByRef && WallPaperChangeRemoveByRef != null) {
					field.Name = "WallPaperChangeRemoveByRef";
					field.Type = TType.Struct;
					field.ID = 3;
					op.WriteFieldBegin(field);
					WallPaperChangeRemoveByRef.Write(op);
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

		struct Isset {
			public bool WallPaperChangeReplace;
			public bool WallPaperChangeAddAll;
			public bool WallPaperChangeRemoveByRef;
		}
	}

}
