/*
 * Carries a request naming one MarketType as an I32 field with ID 1 of a Thrift struct. The setter
 * flags the value, Write sends it only when flagged, and Read casts an I32 under that ID to the
 * enum and skips every other field.
 */
using System;
using Thrift;
using Thrift.Protocol;

namespace QuavaRix
{
	public class MarketReviewRewardCollectReq : ReqBase, TBase
	{
		private MarketType _Type;
		private Isset __isset;

		public MarketReviewRewardCollectReq()
		{
		}

		public MarketType Type
		{
			get
			{
				return _Type;
			}
			set
			{
				__isset.Type = true;
				this._Type = value;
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
							// No check limits the integer to defined MarketType members.
							Type = (MarketType)ip.ReadI32();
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
				TStruct struc = new TStruct("MarketReviewRewardCollectReq");
				op.WriteStructBegin(struc);
				TField field = new TField();
				// An unassigned Type is left out entirely rather than sent as the enum default of
				// 0.
				if (__isset.Type) {
					field.Name = "Type";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32((int)Type);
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

		private struct Isset {
			public bool Type;
		}
	}
}
