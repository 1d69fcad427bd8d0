/*
 * Returns a SiloResult code together with two lists as one Thrift struct: AvatarMoneyChangeBase
 * entries under field 2 and SiloChangeBase entries under field 3. Read dispatches on field ID,
 * casts the result integer to the enum, and rebuilds each list by creating empty elements that
 * read themselves. Write emits the result when it is flagged, and each list only when it is
 * flagged, non-null and non-empty. A reply holding only one kind of change therefore carries just
 * that list.
 */
using System.Collections.Generic;

using UnityEngine;

namespace QuavaRix {
	/// <summary>
	/// 아이템 즉시 구매
	/// </summary>
	public class SiloItemBuyNowAck : AckBase, Thrift.Protocol.TBase
	{
		private SiloResult _Result;
		/// <summary>
		/// The two lists are independent. Nothing here requires both to be present or to have equal
		/// length.
		/// </summary>
		private List<AvatarMoneyChangeBase> _MoneyChangeList;
		private List<SiloChangeBase> _SiloChangeList;
		private Isset __isset;

		public SiloItemBuyNowAck() {
		}

		public SiloResult Result
		{
			get
			{
				return _Result;
			}
			set
			{
				__isset.Result = true;
				this._Result = value;
			}
		}

		public List<AvatarMoneyChangeBase> MoneyChangeList
		{
			get
			{
				return _MoneyChangeList;
			}
			set
			{
				__isset.MoneyChangeList = true;
				this._MoneyChangeList = value;
			}
		}

		public List<SiloChangeBase> SiloChangeList
		{
			get
			{
				return _SiloChangeList;
			}
			set
			{
				__isset.SiloChangeList = true;
				this._SiloChangeList = value;
			}
		}


		private struct Isset {
			public bool Result;
			public bool MoneyChangeList;
			public bool SiloChangeList;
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
					// Field order on the wire does not matter to this switch: field 3 may arrive
					// before field 2, and each lands in its own property.
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Result = (SiloResult)iprot.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									// The list is allocated before ReadListBegin, so a zero-count
									// header still leaves MoneyChangeList as a non-null empty list
									// with its flag set.
									MoneyChangeList = new List<AvatarMoneyChangeBase>();
									Thrift.Protocol.TList _list4 = iprot.ReadListBegin();
									for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
									{
										AvatarMoneyChangeBase _elem6 = new AvatarMoneyChangeBase();
										_elem6.Read(iprot);
										MoneyChangeList.Add(_elem6);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									SiloChangeList = new List<SiloChangeBase>();
									Thrift.Protocol.TList _list7 = iprot.ReadListBegin();
									for( int _i8 = 0; _i8 < _list7.Count; ++_i8)
									{
										SiloChangeBase _elem9 = new SiloChangeBase();
										_elem9.Read(iprot);
										SiloChangeList.Add(_elem9);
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
				var struc = new Thrift.Protocol.TStruct("SiloItemBuyNowAck");
				oprot.WriteStructBegin(struc);
				var field = new Thrift.Protocol.TField();
				if (__isset.Result) {
					field.Name = "Result";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					oprot.WriteI32((int)Result);
					oprot.WriteFieldEnd();
				}
				// The null check comes first so that Count is never read on a null list. The flag
				// alone would not guard against that.
				if (MoneyChangeList != null && __isset.MoneyChangeList && MoneyChangeList.Count != 0) {
					field.Name = "MoneyChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 2;
					oprot.WriteFieldBegin(field);
					{
						oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, MoneyChangeList.Count));
						foreach (AvatarMoneyChangeBase _iter10 in MoneyChangeList)
						{
							_iter10.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				// This field comes after the money list, giving ascending IDs on the wire, though
				// the reader's switch accepts either order.
				if (SiloChangeList != null && __isset.SiloChangeList && SiloChangeList.Count != 0) {
					field.Name = "SiloChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 3;
					oprot.WriteFieldBegin(field);
					{
						oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, SiloChangeList.Count));
						foreach (SiloChangeBase _iter11 in SiloChangeList)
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
				// Balances the increment made at the start of Write, even when a nested element
				// throws.
				oprot.DecrementRecursionDepth();
			}
		}

	}

}
