/*
 * Encodes a reply made of a result code and two optional lists of nested change structs, fields 1
 * to 3, to and from a TProtocol. Read walks the fields until the stop marker, rebuilds each list
 * from scratch and lets every element read itself from the same stream. Write emits the fields in
 * ID order, each guarded by its Isset flag. The lists are written only when non-null and
 * non-empty, so a reply with no changes carries just the result code, if that was set.
 */
using Thrift.Protocol;

namespace QuavaRix
{
	public class FurnitureCollectionRewardCollectAck : AckBase, TBase
	{
		private FurnitureCollectionResult _Result;
		private System.Collections.Generic.List<FurnitureCollectionChangeBase> _FurnitureCollectionChangeList;
		private System.Collections.Generic.List<AvatarMoneyChangeBase> _MoneyChangeList;
		/// <summary>
		/// One flag per field; the property setters, including those called during Read, raise
		/// them, and nothing in this class clears them.
		/// </summary>
		private Isset __isset;

		public FurnitureCollectionRewardCollectAck()
		{
		}

		public FurnitureCollectionResult Result
		{
			get { return _Result; }
			set { this.__isset.Result = true; _Result = value; }
		}

		public System.Collections.Generic.List<FurnitureCollectionChangeBase> FurnitureCollectionChangeList
		{
			get { return _FurnitureCollectionChangeList; }
			set { this.__isset.FurnitureCollectionChangeList = true; _FurnitureCollectionChangeList = value; }
		}

		public System.Collections.Generic.List<AvatarMoneyChangeBase> MoneyChangeList
		{
			get { return _MoneyChangeList; }
			set { this.__isset.MoneyChangeList = true; _MoneyChangeList = value; }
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
							// The enum is stored straight from the integer, so a code with no
							// named member is kept as that number rather than rejected.
							Result = (FurnitureCollectionResult)ip.ReadI32();
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
					case 2:
						if (field.Type == TType.List) {
							// A repeated field 2 discards the earlier list and keeps only the last
							// one read.
							FurnitureCollectionChangeList = new System.Collections.Generic.List<FurnitureCollectionChangeBase>();
							TList _list11 = ip.ReadListBegin();
							for( int _i12 = 0; _i12 < _list11.Count; ++_i12)
							{
								FurnitureCollectionChangeBase _elem13;
								_elem13 = new FurnitureCollectionChangeBase();
								// Each element consumes one nested struct; if that read throws,
								// the list keeps the elements read so far and the exception leaves
								// Read after the depth is restored.
								_elem13.Read(ip);
								FurnitureCollectionChangeList.Add(_elem13);
							}
							ip.ReadListEnd();
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
					case 3:
						if (field.Type == TType.List) {
							MoneyChangeList = new System.Collections.Generic.List<AvatarMoneyChangeBase>();
							TList _list14 = ip.ReadListBegin();
							for( int _i15 = 0; _i15 < _list14.Count; ++_i15)
							{
								AvatarMoneyChangeBase _elem16;
								_elem16 = new AvatarMoneyChangeBase();
								_elem16.Read(ip);
								MoneyChangeList.Add(_elem16);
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
				TStruct struc = new TStruct("FurnitureCollectionRewardCollectAck");
				op.WriteStructBegin(struc);
				// One TField is reused for every field; each block overwrites Name, Type and ID
				// before writing.
				TField field = new TField();
				// Result is an enum, so it is written whenever its flag is set, even when it holds
				// the default zero value.
				if (__isset.Result) {
					field.Name = "Result";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32((int)Result);
					op.WriteFieldEnd();
				}
				if (__isset.FurnitureCollectionChangeList && this.FurnitureCollectionChangeList != null && this.FurnitureCollectionChangeList.Count != 0) {
					field.Name = "FurnitureCollectionChangeList";
					field.Type = TType.List;
					field.ID = 2;
					op.WriteFieldBegin(field);
					// The list header records element type Struct and the count; for example, 3
					// entries give TList(Struct, 3) followed by three nested structs.
					op.WriteListBegin(new TList(TType.Struct, FurnitureCollectionChangeList.Count));
					foreach (FurnitureCollectionChangeBase _iter17 in FurnitureCollectionChangeList)
					{
						_iter17.Write(op);
					}
					op.WriteListEnd();
					op.WriteFieldEnd();
				}
				// Same guard as field 2: a set but empty MoneyChangeList is omitted, and a reader
				// then leaves the property null.
				if (__isset.MoneyChangeList && this.MoneyChangeList != null && this.MoneyChangeList.Count != 0) {
					field.Name = "MoneyChangeList";
					field.Type = TType.List;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
					foreach (AvatarMoneyChangeBase _iter18 in MoneyChangeList)
					{
						_iter18.Write(op);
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
			public bool FurnitureCollectionChangeList;
			public bool MoneyChangeList;
		}
	}

}
