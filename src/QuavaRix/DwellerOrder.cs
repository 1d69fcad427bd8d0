/*
 * Holds an order record made of a group reference, a reward time and a list of reward integers,
 * and moves it to and from a Thrift protocol stream. Each property setter raises a matching flag
 * in __isset. Write emits only flagged fields, so a value never assigned is left out rather than
 * sent as its default. Read walks the fields by ID until the stop marker and assigns through the
 * setters, which raises the same flags on the receiving side.
 */
namespace QuavaRix {
	using System;
	using System.Collections.Generic;
	using Thrift;
	using Thrift.Collections;
	using Thrift.Protocol;
	using Thrift.Transport;
	
	
	public class DwellerOrder : TBase
	{

		private int _DwellerGroupRef;

		public int DwellerGroupRef
		{
			get
			{
				return _DwellerGroupRef;
			}
			set
			{
				__isset.DwellerGroupRef = true;
				this._DwellerGroupRef = value;
			}
		}

		private DateTime _RewardAt;

		public DateTime RewardAt
		{
			get
			{
				return _RewardAt;
			}
			set
			{
				__isset.RewardAt = true;
				this._RewardAt = value;
			}
		}

		private List<int> _RewardList;

		public List<int> RewardList
		{
			get
			{
				return _RewardList;
			}
			set
			{
				__isset.RewardList = true;
				this._RewardList = value;
			}
		}


		/// <summary>
		/// Fields absent from the input keep their earlier value and flag, since Read never clears
		/// them. A field with the wrong wire type is skipped, not rejected.
		/// </summary>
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
								DwellerGroupRef = ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.I64) {
								// The DateTime(long) constructor yields Kind Unspecified, so only
								// the tick count survives. Ticks outside the DateTime range make
								// it throw.
								RewardAt = new DateTime(ip.ReadI64());
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == TType.List) {
								{
									// A header count of 2 followed by 5 and 7 gives a new list [5,
									// 7], which replaces any earlier one.
									RewardList = new List<int>();
									TList _list9 = ip.ReadListBegin();
									for( int _i10 = 0; _i10 < _list9.Count; ++_i10)
									{
										int _elem11 = 0;
										_elem11 = ip.ReadI32();
										RewardList.Add(_elem11);
									}
									ip.ReadListEnd();
								}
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
				TStruct struc = new TStruct("DwellerOrder");
				op.WriteStructBegin(struc);
				TField field = new TField();
				if (__isset.DwellerGroupRef) {
					field.Name = "DwellerGroupRef";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(DwellerGroupRef);
					op.WriteFieldEnd();
				}
				if (__isset.RewardAt) {
					field.Name = "RewardAt";
					field.Type = TType.I64;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI64(RewardAt.Ticks);
					op.WriteFieldEnd();
				}
				// An empty list is dropped, so the receiver ends with RewardList null and
				// unflagged instead of empty.
				if (RewardList != null && __isset.RewardList && RewardList.Count != 0) {
					field.Name = "RewardList";
					field.Type = TType.List;
					field.ID = 3;
					op.WriteFieldBegin(field);
					{
						op.WriteListBegin(new TList(TType.I32, RewardList.Count));
						foreach (int _iter12 in RewardList)
						{
							op.WriteI32(_iter12);
						}
						op.WriteListEnd();
					}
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

		struct Isset {
			public bool DwellerGroupRef;
			public bool RewardAt;
			public bool RewardList;
		}
		Isset __isset;

	}

}
