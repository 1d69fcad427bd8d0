/*
 * Describes one market option as a Thrift struct with an option type, a market type and an Active
 * switch under field IDs 1 to 3. The two enums travel as I32 values and Active as a Thrift bool;
 * each setter flags its field in Isset, Write sends only flagged fields, and Read assigns matching
 * fields through the setters.
 */
using System;
using Thrift;
using Thrift.Protocol;

namespace QuavaRix
{
	public class MarketOption : TBase
	{
		private MarketOptionType _OptionType;
		private MarketType _MarketType;
		private bool _Active;
		private Isset __isset;

		public MarketOption()
		{
		}

		public MarketOptionType OptionType
		{
			get
			{
				return _OptionType;
			}
			set
			{
				__isset.OptionType = true;
				this._OptionType = value;
			}
		}

		public MarketType MarketType
		{
			get
			{
				return _MarketType;
			}
			set
			{
				__isset.MarketType = true;
				this._MarketType = value;
			}
		}

		public bool Active
		{
			get
			{
				return _Active;
			}
			set
			{
				__isset.Active = true;
				this._Active = value;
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
							// Enum values are cast from the raw integer without validation, so an
							// undefined number is accepted and stored as it is.
							OptionType = (MarketOptionType)ip.ReadI32();
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
						case 2:
						if (field.Type == TType.I32) {
							MarketType = (MarketType)ip.ReadI32();
						} else { 
							TProtocolUtil.Skip(ip, field.Type);
						}
						break;
						case 3:
						if (field.Type == TType.Bool) {
							Active = ip.ReadBool();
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
				TStruct struc = new TStruct("MarketOption");
				op.WriteStructBegin(struc);
				TField field = new TField();
				if (__isset.OptionType) {
					field.Name = "OptionType";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32((int)OptionType);
					op.WriteFieldEnd();
				}
				if (__isset.MarketType) {
					field.Name = "MarketType";
					field.Type = TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32((int)MarketType);
					op.WriteFieldEnd();
				}
				// The flag rather than the value decides emission, so Active = false is sent when
				// assigned but omitted when never set; on the reading side both cases leave the
				// property reading false, since Isset is private.
				if (__isset.Active) {
					field.Name = "Active";
					field.Type = TType.Bool;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteBool(Active);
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

		/// <summary>
		/// One flag per property, set only by the setters; nothing in the class clears them.
		/// </summary>
		private struct Isset {
			public bool OptionType;
			public bool MarketType;
			public bool Active;
		}
	}
}
