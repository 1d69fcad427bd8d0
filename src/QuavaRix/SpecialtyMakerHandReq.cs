/*
 * Carries one optional integer, the maker number, in a Thrift struct. Read fills it from a
 * protocol, and Write emits it only if it was assigned, either by a caller or by an earlier Read.
 * Presence is tracked in the private Isset flags, which the property setter raises.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
	/// <summary>
	/// (변경시) 쉐프를 교체한다.
	/// (c -> S)
	/// </summary>
	public class SpecialtyMakerHandReq : ReqBase, TBase
	{
		private int _SpecialtyMakerNo;
		/// <summary>
		/// These are presence flags. A default value of 0 counts as absent until the setter runs.
		/// </summary>
		private Isset __isset;

		public SpecialtyMakerHandReq()
		{
		}

		/// <summary>
		/// 특수작물 가공기 No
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
			// This is paired with the decrement in finally, so the protocol's nesting counter is
			// restored even if reading throws.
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
				TStruct struc = new TStruct("SpecialtyMakerHandReq");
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
