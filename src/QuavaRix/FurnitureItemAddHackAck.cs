/*
 * Encodes a reply with a FurnitureResult code as field 1 and an optional list of
 * FurnitureChangeBase structs as field 2. Read takes the code as an I32 and casts it, then
 * rebuilds the list by letting each element read itself. Write mirrors that, guarding each field
 * with its Isset flag and dropping the list when it is null or empty.
 */
using Thrift.Protocol;

namespace QuavaRix
{
	public class FurnitureItemAddHackAck : AckBase, TBase
	{
		private FurnitureResult _Result;
		private System.Collections.Generic.List<FurnitureChangeBase> _FurnitureChangeList;
		private Isset __isset;

		public FurnitureItemAddHackAck()
		{
		}

		public FurnitureResult Result
		{
			get { return _Result; }
			set { this.__isset.Result = true; _Result = value; }
		}

		public System.Collections.Generic.List<FurnitureChangeBase> FurnitureChangeList
		{
			get { return _FurnitureChangeList; }
			set { this.__isset.FurnitureChangeList = true; _FurnitureChangeList = value; }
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
							// The cast keeps any integer, so an unknown code survives as an
							// unnamed enum value.
							Result = (FurnitureResult)ip.ReadI32();
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
					case 2:
						if (field.Type == TType.List) {
							FurnitureChangeList = new System.Collections.Generic.List<FurnitureChangeBase>();
							TList _list4 = ip.ReadListBegin();
							for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
							{
								FurnitureChangeBase _elem6;
								_elem6 = new FurnitureChangeBase();
								// Elements are read and added in stream order, so the list keeps
								// the sender's sequence.
								_elem6.Read(ip);
								FurnitureChangeList.Add(_elem6);
							}
							ip.ReadListEnd();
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
				TStruct struc = new TStruct("FurnitureItemAddHackAck");
				op.WriteStructBegin(struc);
				TField field = new TField();
				if (__isset.Result) {
					field.Name = "Result";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					// The enum is written as its underlying int, which Read casts back.
					op.WriteI32((int)Result);
					op.WriteFieldEnd();
				}
				// Example: a list holding 2 changes writes field 2 with a Struct list header of
				// count 2; an empty list writes nothing, so the reader sees FurnitureChangeList as
				// null.
				if (__isset.FurnitureChangeList && this.FurnitureChangeList != null && this.FurnitureChangeList.Count != 0) {
					field.Name = "FurnitureChangeList";
					field.Type = TType.List;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteListBegin(new TList(TType.Struct, FurnitureChangeList.Count));
					foreach (FurnitureChangeBase _iter7 in FurnitureChangeList)
					{
						_iter7.Write(op);
					}
					op.WriteListEnd();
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
			public bool Result;
			public bool FurnitureChangeList;
		}
	}

}
