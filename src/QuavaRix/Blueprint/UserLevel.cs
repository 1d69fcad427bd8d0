/*
 * Describes one user level record, with three integer amounts, an experience value and four lists
 * of RewardItem entries, and reads and writes it through Thrift. Setters raise per-field flags in
 * Isset. Read assigns through those setters, and Write emits only flagged fields in ascending ID
 * order, so an integer never assigned is left out rather than written as 0. Each list is read and
 * written element by element by calling RewardItem's own Read and Write on the same protocol,
 * inside this struct's recursion-depth bracket.
 */
namespace QuavaRix.Blueprint
{
	public class UserLevel : Thrift.Protocol.TBase
	{
		private int _Coin;
		private int _Crystal;
		private int _Heart;
		private System.Collections.Generic.List<RewardItem> _StuffReward;
		private System.Collections.Generic.List<RewardItem> _FurnitureReward;
		private System.Collections.Generic.List<RewardItem> _ArtifactReward;
		private System.Collections.Generic.List<RewardItem> _TicketReward;
		private int _Exp;

		public UserLevel() {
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

		public int Crystal
		{
			get
			{
				return _Crystal;
			}
			set
			{
				__isset.Crystal = true;
				this._Crystal = value;
			}
		}

		public int Heart
		{
			get
			{
				return _Heart;
			}
			set
			{
				__isset.Heart = true;
				this._Heart = value;
			}
		}

		public System.Collections.Generic.List<RewardItem> StuffReward
		{
			get
			{
				return _StuffReward;
			}
			set
			{
				__isset.StuffReward = true;
				this._StuffReward = value;
			}
		}

		public System.Collections.Generic.List<RewardItem> FurnitureReward
		{
			get
			{
				return _FurnitureReward;
			}
			set
			{
				__isset.FurnitureReward = true;
				this._FurnitureReward = value;
			}
		}

		public System.Collections.Generic.List<RewardItem> ArtifactReward
		{
			get
			{
				return _ArtifactReward;
			}
			set
			{
				__isset.ArtifactReward = true;
				this._ArtifactReward = value;
			}
		}

		public System.Collections.Generic.List<RewardItem> TicketReward
		{
			get
			{
				return _TicketReward;
			}
			set
			{
				__isset.TicketReward = true;
				this._TicketReward = value;
			}
		}

		public int Exp
		{
			get
			{
				return _Exp;
			}
			set
			{
				__isset.Exp = true;
				this._Exp = value;
			}
		}


		/// <summary>
		/// Tracks which fields were assigned, by a setter or by Read. An integer left at its
		/// default 0 and never assigned is not written, while one explicitly assigned 0 is written.
		/// </summary>
		private Isset __isset;
		private struct Isset {
			public bool Coin;
			public bool Crystal;
			public bool Heart;
			public bool StuffReward;
			public bool FurnitureReward;
			public bool ArtifactReward;
			public bool TicketReward;
			public bool Exp;
		}

		public void Read (Thrift.Protocol.TProtocol ip)
		{
			// Raised before reading and lowered in the finally block, so nested RewardItem reads
			// count one level deeper. The count is restored even if a read throws.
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
					// Dispatches by field ID. A wrong wire type or an unknown ID is skipped whole,
					// so the stream stays aligned for the next header, and the property keeps its
					// earlier value and flag.
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Coin = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Crystal = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Heart = ip.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									// A new list replaces any earlier one, so a repeated field 4
									// keeps only its last occurrence. The list header's count
									// fixes how many RewardItem structs are read. A count of 0
									// gives an empty, flagged list rather than null.
									StuffReward = new System.Collections.Generic.List<RewardItem>();
									Thrift.Protocol.TList _list1 = ip.ReadListBegin();
									for( int _i2 = 0; _i2 < _list1.Count; ++_i2)
									{
										RewardItem _elem3;
										// Each element is a new RewardItem that reads only its own
										// struct, leaving the stream at the next element or at the
										// list end.
										_elem3 = new RewardItem();
										_elem3.Read(ip);
										StuffReward.Add(_elem3);
									}
									ip.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 5:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									FurnitureReward = new System.Collections.Generic.List<RewardItem>();
									Thrift.Protocol.TList _list4 = ip.ReadListBegin();
									for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
									{
										RewardItem _elem6;
										_elem6 = new RewardItem();
										_elem6.Read(ip);
										FurnitureReward.Add(_elem6);
									}
									ip.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 6:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									ArtifactReward = new System.Collections.Generic.List<RewardItem>();
									Thrift.Protocol.TList _list7 = ip.ReadListBegin();
									for( int _i8 = 0; _i8 < _list7.Count; ++_i8)
									{
										RewardItem _elem9;
										_elem9 = new RewardItem();
										_elem9.Read(ip);
										ArtifactReward.Add(_elem9);
									}
									ip.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 7:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									TicketReward = new System.Collections.Generic.List<RewardItem>();
									Thrift.Protocol.TList _list10 = ip.ReadListBegin();
									for( int _i11 = 0; _i11 < _list10.Count; ++_i11)
									{
										RewardItem _elem12;
										_elem12 = new RewardItem();
										_elem12.Read(ip);
										TicketReward.Add(_elem12);
									}
									ip.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 8:
							if (field.Type == Thrift.Protocol.TType.I32) {
								Exp = ip.ReadI32();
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
			// The depth bracket mirrors Read, so nested RewardItem writes count one level deeper,
			// and the finally block restores the count if a write throws.
			op.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("UserLevel");
				op.WriteStructBegin(struc);
				// One TField is reused for every field. Name, Type and ID are all overwritten
				// before each WriteFieldBegin, so nothing carries over from the previous field.
				Thrift.Protocol.TField field = new Thrift.Protocol.TField();
				if (__isset.Coin) {
					field.Name = "Coin";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(Coin);
					op.WriteFieldEnd();
				}
				if (__isset.Crystal) {
					field.Name = "Crystal";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32(Crystal);
					op.WriteFieldEnd();
				}
				if (__isset.Heart) {
					field.Name = "Heart";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI32(Heart);
					op.WriteFieldEnd();
				}
				// A list is written only when it is flagged and non-null, and an empty list is
				// still written as a header with count 0. For example, StuffReward holding two
				// items writes field 4, a Struct list header with count 2, then each item's Write
				// output in list order.
				if (StuffReward != null && __isset.StuffReward) {
					field.Name = "StuffReward";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 4;
					op.WriteFieldBegin(field);
					{
						op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, StuffReward.Count));
						foreach (RewardItem _iter13 in StuffReward)
						{
							_iter13.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (FurnitureReward != null && __isset.FurnitureReward) {
					field.Name = "FurnitureReward";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 5;
					op.WriteFieldBegin(field);
					{
						op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, FurnitureReward.Count));
						foreach (RewardItem _iter14 in FurnitureReward)
						{
							_iter14.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (ArtifactReward != null && __isset.ArtifactReward) {
					field.Name = "ArtifactReward";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 6;
					op.WriteFieldBegin(field);
					{
						op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, ArtifactReward.Count));
						foreach (RewardItem _iter15 in ArtifactReward)
						{
							_iter15.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (TicketReward != null && __isset.TicketReward) {
					field.Name = "TicketReward";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 7;
					op.WriteFieldBegin(field);
					{
						op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, TicketReward.Count));
						foreach (RewardItem _iter16 in TicketReward)
						{
							_iter16.Write(op);
						}
						op.WriteListEnd();
					}
					op.WriteFieldEnd();
				}
				if (__isset.Exp) {
					field.Name = "Exp";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 8;
					op.WriteFieldBegin(field);
					op.WriteI32(Exp);
					op.WriteFieldEnd();
				}
				// The Stop marker ends the field sequence, and Read's loop relies on it to finish.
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
