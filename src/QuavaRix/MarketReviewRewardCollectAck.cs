/*
 * Carries a response with a MarketReviewResult code and a list of AvatarMoneyChangeBase entries,
 * encoded as a Thrift struct with IDs 1 and 2. Result travels as its I32 enum value, and the list
 * travels as a Thrift list of structs whose elements serialize themselves. Setters flag assigned
 * fields in Isset, and Write sends only flagged fields, also skipping the list when it is null or
 * empty.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
	public class MarketReviewRewardCollectAck : AckBase, TBase
	{
		private MarketReviewResult _Result;
		private List<AvatarMoneyChangeBase> _MoneyChangeList;
		private Isset __isset;

		public MarketReviewRewardCollectAck()
		{
		}

		public MarketReviewResult Result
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
							Result = (MarketReviewResult)ip.ReadI32();
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
						case 2:
						if (field.Type == TType.List) {
							{
								// For example, a header count of 3 makes the loop create, read and
								// append three AvatarMoneyChangeBase objects, in wire order, into
								// a new list that replaces any earlier one.
								MoneyChangeList = new List<AvatarMoneyChangeBase>();
								TList _list36 = ip.ReadListBegin();
								for( int _i37 = 0; _i37 < _list36.Count; ++_i37)
								{
									AvatarMoneyChangeBase _elem38 = new AvatarMoneyChangeBase();
									_elem38 = new AvatarMoneyChangeBase();
									_elem38.Read(ip);
									MoneyChangeList.Add(_elem38);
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
				// The finally keeps the recursion depth balanced even when an element read fails
				// partway, which leaves MoneyChangeList assigned but only partly filled.
				ip.DecrementRecursionDepth();
			}
		}

		public void Write(TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("MarketReviewRewardCollectAck");
				op.WriteStructBegin(struc);
				TField field = new TField();
				if (__isset.Result) {
					field.Name = "Result";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32((int)Result);
					op.WriteFieldEnd();
				}
				if (__isset.MoneyChangeList) {
					if (MoneyChangeList != null && MoneyChangeList.Count != 0) {
						field.Name = "MoneyChangeList";
						field.Type = TType.List;
						field.ID = 2;
						op.WriteFieldBegin(field);
						{
							// The header declares the element type as Struct and the current
							// count, which the reading side uses as its loop bound.
							op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
							foreach (AvatarMoneyChangeBase _iter39 in MoneyChangeList)
							{
								_iter39.Write(op);
							}
							op.WriteListEnd();
						}
						op.WriteFieldEnd();
					}
				}
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				op.DecrementRecursionDepth();
			}
		}

		private struct Isset {
			public bool Result;
			public bool MoneyChangeList;
		}
	}
}
