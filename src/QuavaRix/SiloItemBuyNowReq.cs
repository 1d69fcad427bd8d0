/*
 * Asks for a purchase by sending a list of MaterialItem entries and an integer crystal cost as a
 * Thrift request struct. The setters raise flags that Write checks. The list goes out only when it
 * is also non-null and non-empty, while CostCrystal goes out whenever it has been assigned, zero
 * included. Read rebuilds the list by letting each new MaterialItem read its own struct.
 */
using System.Collections.Generic;

using UnityEngine;

namespace QuavaRix {
	/// <summary>
	/// 아이템 즉시 구매
	/// </summary>
	public class SiloItemBuyNowReq : ReqBase, Thrift.Protocol.TBase
	{
		private List<MaterialItem> _ItemList;
		/// <summary>
		/// CostCrystal is a plain 32-bit value, and this type does not compare it with the items in
		/// ItemList.
		/// </summary>
		private int _CostCrystal;
		private Isset __isset;

		public SiloItemBuyNowReq() {
		}

		public List<MaterialItem> ItemList
		{
			get
			{
				return _ItemList;
			}
			set
			{
				__isset.ItemList = true;
				this._ItemList = value;
			}
		}

		public int CostCrystal
		{
			get
			{
				return _CostCrystal;
			}
			set
			{
				__isset.CostCrystal = true;
				this._CostCrystal = value;
			}
		}


		private struct Isset {
			public bool ItemList;
			public bool CostCrystal;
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
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									// Reading allocates a new list even for a zero-length header.
									// A decoded object can therefore hold an empty, flagged list,
									// which Write would then omit.
									ItemList = new List<MaterialItem>();
									Thrift.Protocol.TList _list0 = iprot.ReadListBegin();
									for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
									{
										MaterialItem _elem2 = new MaterialItem();
										_elem2.Read(iprot);
										ItemList.Add(_elem2);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.I32) {
								CostCrystal = iprot.ReadI32();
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
				var struc = new Thrift.Protocol.TStruct("SiloItemBuyNowReq");
				oprot.WriteStructBegin(struc);
				var field = new Thrift.Protocol.TField();
				// Short-circuit order matters here: the null check comes before Count, so an
				// assigned null list is skipped instead of throwing.
				if (ItemList != null && __isset.ItemList && ItemList.Count != 0) {
					field.Name = "ItemList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					{
						// The header fixes element type Struct and the current count before any
						// element is written, so the list must not change while this loop runs.
						oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, ItemList.Count));
						foreach (MaterialItem _iter3 in ItemList)
						{
							_iter3.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				if (__isset.CostCrystal) {
					field.Name = "CostCrystal";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 2;
					oprot.WriteFieldBegin(field);
					oprot.WriteI32(CostCrystal);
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
