/*
 * Encodes a list of FurnitureItem structs as field 1 of a Thrift struct. Read builds a new list
 * and has each element read itself from the same protocol in turn. Write does the reverse, putting
 * a list header with the element type and count before the elements. The list is written only if
 * its Isset flag is set and it is non-null and non-empty.
 */
using Thrift.Protocol;

namespace QuavaRix
{
	public class FurnitureInfo : TBase
	{
		private System.Collections.Generic.List<FurnitureItem> _FurnitureItemList;
		private Isset __isset;

		public FurnitureInfo()
		{
		}

		public System.Collections.Generic.List<FurnitureItem> FurnitureItemList
		{
			get { return _FurnitureItemList; }
			set { this.__isset.FurnitureItemList = true; _FurnitureItemList = value; }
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
						if (field.Type == TType.List) {
							// Replacing the list here means a repeated field 1 keeps only the last
							// list, and a field absent from the input leaves FurnitureItemList
							// null.
							FurnitureItemList = new System.Collections.Generic.List<FurnitureItem>();
							TList _list0 = ip.ReadListBegin();
							for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
							{
								FurnitureItem _elem2;
								_elem2 = new FurnitureItem();
								_elem2.Read(ip);
								FurnitureItemList.Add(_elem2);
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
				TStruct struc = new TStruct("FurnitureInfo");
				op.WriteStructBegin(struc);
				TField field = new TField();
				if (__isset.FurnitureItemList && this.FurnitureItemList != null && this.FurnitureItemList.Count != 0) {
					field.Name = "FurnitureItemList";
					field.Type = TType.List;
					field.ID = 1;
					op.WriteFieldBegin(field);
					// The header's count must match the elements written next; modifying the list
					// during the loop below makes the List enumerator throw.
					op.WriteListBegin(new TList(TType.Struct, FurnitureItemList.Count));
					foreach (FurnitureItem _iter3 in FurnitureItemList)
					{
						_iter3.Write(op);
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
			public bool FurnitureItemList;
		}
	}

}
