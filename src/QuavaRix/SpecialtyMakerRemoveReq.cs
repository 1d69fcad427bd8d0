/*
 * Holds the number of the maker to remove and moves it through a Thrift struct as optional field
 * 1, the same single-field layout used by the hand and upgrade requests.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
	/// <summary>
	/// (정리시) 작물가공기 설정(활성화 + 원하는 농작물)
	/// (c -> S)
	/// </summary>
	public class SpecialtyMakerRemoveReq : ReqBase, TBase
	{
		private int _SpecialtyMakerNo;
		private Isset __isset;

		public SpecialtyMakerRemoveReq()
		{
		}

		public int SpecialtyMakerNo
		{
			get
			{
				return _SpecialtyMakerNo;
			}
			set
			{
				// Setting any value, including 0, marks the field present so that Write will send
				// it. An instance that was never assigned sends an empty struct.
				__isset.SpecialtyMakerNo = true;
				this._SpecialtyMakerNo = value;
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
						// A missing field 1 leaves SpecialtyMakerNo at 0 with its flag false. A
						// sent 0 sets the flag, but the flag is private, so callers cannot tell an
						// absent field from a 0.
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
				TStruct struc = new TStruct("SpecialtyMakerRemoveReq");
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
