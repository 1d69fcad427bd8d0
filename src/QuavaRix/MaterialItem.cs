/*
 * Pairs an item reference with a quantity as a Thrift struct: ItemRef as an I32 under ID 1 and
 * Count as an I16 under ID 2. Setters flag each assigned value, Write emits only flagged fields,
 * and Read assigns fields whose ID and wire type both match.
 */
using System;
using Thrift;
using Thrift.Protocol;

namespace QuavaRix
{
	public class MaterialItem : TBase
	{
		private int _ItemRef;
		/// <summary>
		/// Count is a 16-bit short, so it holds -32768 to 32767; a larger int needs an explicit
		/// cast, which wraps in an unchecked context, for example (short)40000 is -25536.
		/// </summary>
		private short _Count;
		private Isset __isset;

		public MaterialItem()
		{
		}

		public int ItemRef
		{
			get
			{
				return _ItemRef;
			}
			set
			{
				__isset.ItemRef = true;
				this._ItemRef = value;
			}
		}

		public short Count
		{
			get
			{
				return _Count;
			}
			set
			{
				__isset.Count = true;
				this._Count = value;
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
							ItemRef = ip.ReadI32();
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
						case 2:
						// Count must arrive as I16; a Count sent as I32 under this ID is skipped
						// and stays unset.
						if (field.Type == TType.I16) {
							Count = ip.ReadI16();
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
				TStruct struc = new TStruct("MaterialItem");
				op.WriteStructBegin(struc);
				TField field = new TField();
				if (__isset.ItemRef) {
					field.Name = "ItemRef";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ItemRef);
					op.WriteFieldEnd();
				}
				if (__isset.Count) {
					field.Name = "Count";
					field.Type = TType.I16;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI16(Count);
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
			public bool ItemRef;
			public bool Count;
		}
	}
}
