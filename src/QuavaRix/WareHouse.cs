/*
 * Describes a warehouse with four optional fields: WareHouseNo and WareHouseRef as I32 at IDs 1
 * and 2, a nested GrPos at 3, and a Blueprint Direction enum sent as I32 at 4. Each setter raises
 * its own presence flag, and Read sets fields through those setters. Write therefore emits only
 * what was assigned or read, in ID order. Pos reads and writes itself through the same protocol,
 * so it shares the recursion counter.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
	public class WareHouse : TBase
	{
		private int _WareHouseNo;
		private int _WareHouseRef;
		private GrPos _Pos;
		private QuavaRix.Blueprint.Direction _Direction;
		/// <summary>
		/// One flag per field. The integer and enum fields are value types, so their flags alone
		/// decide whether they are written, while Pos also needs a non-null value.
		/// </summary>
		private Isset __isset;

		public int WareHouseNo
		{
			get
			{
				return _WareHouseNo;
			}
			set
			{
				__isset.WareHouseNo = true;
				this._WareHouseNo = value;
			}
		}

		public int WareHouseRef
		{
			get
			{
				return _WareHouseRef;
			}
			set
			{
				__isset.WareHouseRef = true;
				this._WareHouseRef = value;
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


		public void Read (TProtocol ip)
		{
			// The increment is undone in finally, so a failure inside Pos.Read still leaves the
			// depth counter balanced.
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
								WareHouseNo = ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.I32) {
								WareHouseRef = ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == TType.Struct) {
								// A new GrPos is created for each field 3, replacing any earlier
								// one before it reads its own struct.
								Pos = new GrPos();
								Pos.Read(ip);
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == TType.I32) {
								// The cast keeps any integer, so a direction code outside the
								// enum's named members is stored as that number.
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
				TStruct struc = new TStruct("WareHouse");
				op.WriteStructBegin(struc);
				TField field = new TField();
				if (__isset.WareHouseNo) {
					field.Name = "WareHouseNo";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(WareHouseNo);
					op.WriteFieldEnd();
				}
				if (__isset.WareHouseRef) {
					field.Name = "WareHouseRef";
					field.Type = TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32(WareHouseRef);
					op.WriteFieldEnd();
				}
				// A Pos assigned as null is flagged but skipped here, so it reads back as unset.
				if (__isset.Pos && Pos != null) {
					field.Name = "Pos";
					field.Type = TType.Struct;
					field.ID = 3;
					op.WriteFieldBegin(field);
					Pos.Write(op);
					op.WriteFieldEnd();
				}
				if (__isset.Direction) {
					field.Name = "Direction";
					field.Type = TType.I32;
					field.ID = 4;
					op.WriteFieldBegin(field);
					// Sent as the enum's underlying integer to match the cast in Read.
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

		struct Isset {
			public bool WareHouseNo;
			public bool WareHouseRef;
			public bool Pos;
			public bool Direction;
		}
	}

}
