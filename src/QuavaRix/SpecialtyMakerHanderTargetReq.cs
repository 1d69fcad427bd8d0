/*
 * Serializes a two-field request: a maker number and a target value of the
 * SpecialtyMakerHanderTargetType enum, both as Thrift 32-bit integers under field IDs 1 and 2.
 * Each property setter marks its field present in Isset, and Read assigns through those setters.
 * Write emits only the marked fields, so an unset field is absent on the wire rather than sent as
 * 0.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
	/// <summary>
	/// (변경시) 양조장 설정(활성화 + 원하는 농작물)
	/// (c -> S)
	/// </summary>
	public class SpecialtyMakerHanderTargetReq : ReqBase, TBase
	{
		private int _SpecialtyMakerNo;
		private SpecialtyMakerHanderTargetType _HanderTarget;
		private Isset __isset;

		public SpecialtyMakerHanderTargetReq()
		{
		}

		/// <summary>
		/// 작물가공기 No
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

		/// <summary>
		/// 타겟 농작물
		/// ~SpecialtyMakerHanderTargetType
		/// </summary>
		public SpecialtyMakerHanderTargetType HanderTarget
		{
			get
			{
				return _HanderTarget;
			}
			set
			{
				__isset.HanderTarget = true;
				this._HanderTarget = value;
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
								SpecialtyMakerNo = ip.ReadI32();
							} else { 
								// A field with the expected ID but a different wire type is
								// skipped, and the property and its flag stay untouched.
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.I32) {
								// The integer is cast straight to the enum with no range check, so
								// a value outside the defined members is kept as it is.
								HanderTarget = (SpecialtyMakerHanderTargetType)ip.ReadI32();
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
				TStruct struc = new TStruct("SpecialtyMakerHanderTargetReq");
				op.WriteStructBegin(struc);
				// One TField instance is reused. Every block overwrites Name, Type and ID before
				// writing, so a block can be reordered or removed without affecting the others.
				TField field = new TField();
				if (__isset.SpecialtyMakerNo) {
					field.Name = "SpecialtyMakerNo";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					op.WriteI32(SpecialtyMakerNo);
					op.WriteFieldEnd();
				}
				if (__isset.HanderTarget) {
					field.Name = "HanderTarget";
					field.Type = TType.I32;
					field.ID = 2;
					op.WriteFieldBegin(field);
					op.WriteI32((int)HanderTarget);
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
			public bool HanderTarget;
		}
	}

}
