/*
 * Describes a silo: its reference, its capacity, a type count and a list of SiloItem entries,
 * serialized as a Thrift struct with field IDs 1 to 4. The properties raise per-field flags that
 * Write consults. Read fills them from the wire, building a fresh SiloItem for each list element
 * and letting that item read itself. The scalar fields are written whenever they are flagged, but
 * the list is written only when it is also non-null and non-empty.
 */
using System.Collections.Generic;


namespace QuavaRix {
	/// <summary>
	/// SiloInfo
	/// </summary>
	public class SiloInfo : Thrift.Protocol.TBase
	{
		private int _SiloWareHouseRef;
		private short _SiloCapacity;
		/// <summary>
		/// TypeCount is stored separately from SiloItemList. Nothing here derives it from the list
		/// or checks that the two agree.
		/// </summary>
		private short _TypeCount;
		private List<SiloItem> _SiloItemList;
		private Isset __isset;

		public SiloInfo() {
		}

		public int SiloWareHouseRef
		{
			get
			{
				return _SiloWareHouseRef;
			}
			set
			{
				__isset.SiloWareHouseRef = true;
				this._SiloWareHouseRef = value;
			}
		}

		public short SiloCapacity
		{
			get
			{
				return _SiloCapacity;
			}
			set
			{
				__isset.SiloCapacity = true;
				this._SiloCapacity = value;
			}
		}

		public short TypeCount
		{
			get
			{
				return _TypeCount;
			}
			set
			{
				__isset.TypeCount = true;
				this._TypeCount = value;
			}
		}

		public List<SiloItem> SiloItemList
		{
			get
			{
				return _SiloItemList;
			}
			set
			{
				__isset.SiloItemList = true;
				this._SiloItemList = value;
			}
		}


		private struct Isset {
			public bool SiloWareHouseRef;
			public bool SiloCapacity;
			public bool TypeCount;
			public bool SiloItemList;
		}

		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			iprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				iprot.ReadStructBegin();
				while (true)
				{
					field = iprot.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					// A repeated field ID overwrites the earlier value. Fields absent from the
					// input keep whatever this instance already held, because Read resets nothing
					// first.
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32) {
								SiloWareHouseRef = iprot.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.I16) {
								SiloCapacity = iprot.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.I16) {
								TypeCount = iprot.ReadI16();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									// Each read of this field starts a new list, so a second
									// occurrence replaces the first rather than extending it. The
									// number of elements read comes from the list header.
									SiloItemList = new List<SiloItem>();
									Thrift.Protocol.TList _list4 = iprot.ReadListBegin();
									for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
									{
										SiloItem _elem6 = new SiloItem();
										_elem6.Read(iprot);
										SiloItemList.Add(_elem6);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							break;
					}
					iprot.ReadFieldEnd();
				}
				iprot.ReadStructEnd();
			}
			finally
			{
				iprot.DecrementRecursionDepth();
			}
		}

		public void Write(Thrift.Protocol.TProtocol oprot) {
			oprot.IncrementRecursionDepth();
			try
			{
				var struc = new Thrift.Protocol.TStruct("SiloInfo");
				oprot.WriteStructBegin(struc);
				var field = new Thrift.Protocol.TField();
				if (__isset.SiloWareHouseRef) {
					field.Name = "SiloWareHouseRef";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					oprot.WriteI32(SiloWareHouseRef);
					oprot.WriteFieldEnd();
				}
				if (__isset.SiloCapacity) {
					field.Name = "SiloCapacity";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 2;
					oprot.WriteFieldBegin(field);
					oprot.WriteI16(SiloCapacity);
					oprot.WriteFieldEnd();
				}
				if (__isset.TypeCount) {
					field.Name = "TypeCount";
					field.Type = Thrift.Protocol.TType.I16;
					field.ID = 3;
					oprot.WriteFieldBegin(field);
					oprot.WriteI16(TypeCount);
					oprot.WriteFieldEnd();
				}
				// An empty list is dropped here even when its flag is set, so after a round trip
				// the reader sees SiloItemList as null, not as an empty list.
				if (SiloItemList != null && __isset.SiloItemList && SiloItemList.Count != 0) {
					field.Name = "SiloItemList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 4;
					oprot.WriteFieldBegin(field);
					{
						// The header declares element type Struct and the element count, and each
						// SiloItem then writes its own nested struct.
						oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, SiloItemList.Count));
						foreach (SiloItem _iter11 in SiloItemList)
						{
							_iter11.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				oprot.WriteFieldStop();
				oprot.WriteStructEnd();
			}
			finally
			{
				oprot.DecrementRecursionDepth();
			}
		}

	}

}
