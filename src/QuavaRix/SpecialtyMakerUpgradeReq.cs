/*
 * Wraps one optional maker number for an upgrade request and moves it to and from a Thrift struct
 * as field 1 of type I32. Read assigns through the property, so a received value is flagged
 * present, and Write sends the field only when that flag is set.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
	/// <summary>
	/// (업그레이드시) 작물가공기 설정(활성화 + 원하는 농작물)
	/// (c -> S)
	/// </summary>
	public class SpecialtyMakerUpgradeReq : ReqBase, TBase
	{
		private int _SpecialtyMakerNo;
		private Isset __isset;

		public SpecialtyMakerUpgradeReq()
		{
		}

		/// <summary>
		/// 작물 가공기 No
		/// </summary>
		public int SpecialtyMakerNo
		{
			get
			{
				return _SpecialtyMakerNo;
			}
			set
			{
				__isset.SpecialtyMakerNo = true;
				this._SpecialtyMakerNo = value;
			}
		}

		public void Read (TProtocol ip)
		{
			// Every struct read goes through the protocol's recursion counter, which the library
			// uses to reject input nested deeper than its limit. The finally block undoes the
			// increment.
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
								// The value is accepted as read, with no range check on the number
								// here.
								SpecialtyMakerNo = ip.ReadI32();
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
				TStruct struc = new TStruct("SpecialtyMakerUpgradeReq");
				op.WriteStructBegin(struc);
				TField field = new TField();
				if (__isset.SpecialtyMakerNo) {
					field.Name = "SpecialtyMakerNo";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(SpecialtyMakerNo);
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
			public bool SpecialtyMakerNo;
		}
	}

}
