/*
 * Serializes a request that names a maker by number, together with a GrPos position and a
 * Blueprint Direction, as Thrift fields 1 to 3. Setters flag each field present in Isset. Read
 * assigns through the setters, and Write sends only the flagged fields. The nested GrPos is handed
 * its own Read and Write, so its layout stays inside that type.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
	/// <summary>
	/// (이동시) 작물가공기 설정(활성화 + 원하는 농작물)
	/// (c -> S)
	/// </summary>
	public class SpecialtyMakerMoveReq : ReqBase, TBase
	{
		private int _SpecialtyMakerNo;
		private GrPos _Pos;
		private QuavaRix.Blueprint.Direction _Direction;
		private Isset __isset;

		public SpecialtyMakerMoveReq()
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

		/// <summary>
		/// 위치
		/// </summary>
		public GrPos Pos
		{
			get
			{
				return _Pos;
			}
			set
			{
				__isset.Pos = true;
				this._Pos = value;
			}
		}

		/// <summary>
		/// 방향
		/// </summary>
		public QuavaRix.Blueprint.Direction Direction
		{
			get
			{
				return _Direction;
			}
			set
			{
				__isset.Direction = true;
				this._Direction = value;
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
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.Struct) {
								// A new GrPos is created and assigned before its Read runs. If the
								// nested read throws, Pos already points at a partly filled object
								// and its flag is already set.
								Pos = new GrPos();
								Pos.Read(ip);
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == TType.I32) {
								// Direction is cast from the raw integer without checking that it
								// names a defined member.
								Direction = (QuavaRix.Blueprint.Direction)ip.ReadI32();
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
				TStruct struc = new TStruct("SpecialtyMakerMoveReq");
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
				// This field needs both a non-null reference and the flag. Assigning null through
				// the setter marks the field set but still writes nothing, whereas the value-type
				// fields here check only the flag.
				if (Pos != null && __isset.Pos) {
					field.Name = "Pos";
					field.Type = TType.Struct;
					field.ID = 2;
					op.WriteFieldBegin(field);
					Pos.Write(op);
					op.WriteFieldEnd();
				}
				if (__isset.Direction) {
					field.Name = "Direction";
					field.Type = TType.I32;
					field.ID = 3;
					op.WriteFieldBegin(field);
					op.WriteI32((int)Direction);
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
			public bool Pos;
			public bool Direction;
		}
	}

}
