/*
 * Holds an ID, a list of MaterialItem entries, an NPC ID and coin and XP amounts, and serialises
 * them over a Thrift protocol. Setters flag each property as assigned. Read parses fields by ID
 * through those setters, decoding the list element by element with MaterialItem.Read. Write emits
 * the flagged fields, encoding the list through MaterialItem.Write. The list is the only field
 * whose presence on the wire also depends on its contents.
 */
using System.Collections.Generic;
namespace QuavaRix.Blueprint
{
	/// <summary>
	/// 路标订单
	/// </summary>
	public class EarlyBoardOrder : Thrift.Protocol.TBase
	{
		private int _ID;
		private List<MaterialItem> _Order;
		private int _NpcID;
		private int _Coin;
		private int _XP;

		public EarlyBoardOrder() {
		}

		public int ID
		{
			get
			{
				return _ID;
			}
			set
			{
				__isset.ID = true;
				this._ID = value;
			}
		}

		/// <summary>
		/// The setter stores the caller's list reference itself, so later changes to that list show
		/// up in what Write emits.
		/// </summary>
		public List<MaterialItem> Order
		{
			get
			{
				return _Order;
			}
			set
			{
				__isset.Order = true;
				this._Order = value;
			}
		}

		public int NpcID
		{
			get
			{
				return _NpcID;
			}
			set
			{
				__isset.NpcID = true;
				this._NpcID = value;
			}
		}

		public int Coin
		{
			get
			{
				return _Coin;
			}
			set
			{
				__isset.Coin = true;
				this._Coin = value;
			}
		}

		public int XP
		{
			get
			{
				return _XP;
			}
			set
			{
				__isset.XP = true;
				this._XP = value;
			}
		}


		private Isset __isset;
		private struct Isset {
			public bool ID;
			public bool Order;
			public bool NpcID;
			public bool Coin;
			public bool XP;
		}

		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// Depth stays raised for the whole read, including the nested MaterialItem reads, and
			// the finally block restores it even if parsing throws.
			ip.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				ip.ReadStructBegin();
				while (true)
				{
					field = ip.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32) {
								ID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									// A new list is created for each Order field read, so a
									// duplicated field replaces the earlier list instead of
									// appending to it.
									Order = new List<MaterialItem>();
									Thrift.Protocol.TList _list9 = ip.ReadListBegin();
									// The element count comes from the list header; with a count
									// of 0 the loop does nothing and Order ends up as an empty,
									// non-null list.
									for( int _i10 = 0; _i10 < _list9.Count; ++_i10)
									{
										MaterialItem _elem11;
										_elem11 = new MaterialItem();
										_elem11.Read(ip);
										Order.Add(_elem11);
									}
									ip.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.I32) {
								NpcID = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Coin = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.I32) {
								XP = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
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

		public void Write(Thrift.Protocol.TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("EarlyBoardOrder");
				op.WriteStructBegin(struc);
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.ID) {
					field.Name = "ID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(ID);
					op.WriteFieldEnd();
				}
				// A null, unassigned or empty list is left out entirely, so an empty Order that is
				// written and read back returns as null with its flag unset.
				if (Order != null && __isset.Order && Order.Count != 0) {
					field.Name = "Order";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 2;
					op.WriteFieldBegin(field);
					{
						// The header carries the element type Struct and the count; with three
						// items it announces 3 and the loop then writes exactly three nested
						// structs.
						op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, Order.Count));
						foreach (MaterialItem _iter12 in Order)
						{
							_iter12.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (__isset.NpcID) {
					field.Name = "NpcID";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI32(NpcID);
					op.WriteFieldEnd();
				}
				if (__isset.Coin) {
					field.Name = "Coin";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 4;
					op.WriteFieldBegin(field);
					op.WriteI32(Coin);
					op.WriteFieldEnd();
				}
				if (__isset.XP) {
					field.Name = "XP";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 5;
					op.WriteFieldBegin(field);
					op.WriteI32(XP);
					op.WriteFieldEnd();
				}
				// The stop marker closes the struct so a reader's field loop can end.
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}

	}

}
