/*
 * Describes one item with a 32-bit FurnitureRef and two 16-bit counts, UsedCount and UnusedCount,
 * as fields 1 to 3 of a Thrift struct. Each property setter raises an Isset flag, and Write emits
 * only flagged fields, in ID order. Read accepts a field only when its wire type matches and skips
 * it otherwise. FurnitureInfo reads and writes these structs as list elements.
 */
using Thrift.Protocol;

namespace QuavaRix
{
	public class FurnitureItem : TBase
	{
		private int _FurnitureRef;
		/// <summary>
		/// Stored as a short, so the counts range from -32768 to 32767 on both sides of the wire.
		/// </summary>
		private short _UsedCount;
		private short _UnusedCount;
		private Isset __isset;

		public FurnitureItem()
		{
		}

		public int FurnitureRef
		{
			get { return _FurnitureRef; }
			set { this.__isset.FurnitureRef = true; _FurnitureRef = value; }
		}

		public short UsedCount
		{
			get { return _UsedCount; }
			set { this.__isset.UsedCount = true; _UsedCount = value; }
		}

		public short UnusedCount
		{
			get { return _UnusedCount; }
			set { this.__isset.UnusedCount = true; _UnusedCount = value; }
		}
		

		#region Read/Write

		public void Read (TProtocol ip)
		{
			TField field;
			ip.IncrementRecursionDepth();
			try
			{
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
							FurnitureRef = ip.ReadI32();
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
					case 2:
						if (field.Type == TType.I16) {
							// Counts must arrive as I16; an I32 count is skipped, leaving
							// UsedCount 0 and unflagged.
							UsedCount = ip.ReadI16();
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
					case 3:
						if (field.Type == TType.I16) {
							UnusedCount = ip.ReadI16();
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
				TStruct struc = new TStruct("FurnitureItem");
				op.WriteStructBegin(struc);
				TField field = new TField();
				if (__isset.FurnitureRef) {
					field.Name = "FurnitureRef";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(FurnitureRef);
					op.WriteFieldEnd();
				}
				// Example: setting UsedCount = 0 writes field 2 with value 0, while never setting
				// it writes nothing and a reader keeps 0 with its flag false.
				if (__isset.UsedCount) {
					field.Name = "UsedCount";
					field.Type = TType.I16;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI16(UsedCount);
					op.WriteFieldEnd();
				}
				if (__isset.UnusedCount) {
					field.Name = "UnusedCount";
					field.Type = TType.I16;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI16(UnusedCount);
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

		#endregion

		private struct Isset
		{
			public bool FurnitureRef;
			public bool UsedCount;
			public bool UnusedCount;
		}
	}

}
