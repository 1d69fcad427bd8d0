/*
 * Carries a SiloResult code and a list of SiloChangeBase entries as a Thrift struct with field IDs
 * 1 and 2, the same field layout as SiloItemAddHackAck under a different struct name. Read casts
 * the integer result to the enum and rebuilds the list element by element. Write emits the result
 * when it is flagged, and the list only when it is flagged, non-null and non-empty.
 */
using System.Collections.Generic;

using UnityEngine;

namespace QuavaRix {
	/// <summary>
	/// 아이템 모두 제거
	/// </summary>
	public class SiloItemRemoveAllAck : AckBase, Thrift.Protocol.TBase
	{
		private SiloResult _Result;
		/// <summary>
		/// Stays null until it is assigned or read. Callers get null both when nothing was sent and
		/// when the sender's list was empty.
		/// </summary>
		private List<SiloChangeBase> _SiloChangeList;
		private Isset __isset;

		public SiloItemRemoveAllAck() {
		}

		public SiloResult Result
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

		public List<SiloChangeBase> SiloChangeList
		{
			get
			{
				return _SiloChangeList;
			}
			set
			{
				__isset.SiloChangeList = true;
				this._SiloChangeList = value;
			}
		}


		private struct Isset {
			public bool Result;
			public bool SiloChangeList;
		}

		public void Read (Thrift.Protocol.TProtocol iprot)
		{
			iprot.IncrementRecursionDepth();
			try
			{
				Thrift.Protocol.TField field;
				iprot.ReadStructBegin();
				while (true)
				{
					field = iprot.ReadFieldBegin();
					if (field.Type == Thrift.Protocol.TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == Thrift.Protocol.TType.I32) {
								// Any integer is cast into SiloResult without a range check, so
								// unknown codes survive decoding.
								Result = (SiloResult)iprot.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									SiloChangeList = new List<SiloChangeBase>();
									Thrift.Protocol.TList _list0 = iprot.ReadListBegin();
									for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
									{
										// Each element reads its own struct, which raises the
										// nesting depth again inside this Read's depth.
										SiloChangeBase _elem2 = new SiloChangeBase();
										_elem2.Read(iprot);
										SiloChangeList.Add(_elem2);
									}
									iprot.ReadListEnd();
								}
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						default: 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							break;
					}
					iprot.ReadFieldEnd();
				}
				iprot.ReadStructEnd();
			}
			finally
			{
				iprot.DecrementRecursionDepth();
			}
		}

		public void Write(Thrift.Protocol.TProtocol oprot) {
			oprot.IncrementRecursionDepth();
			try
			{
				// Only the name differs from SiloItemAddHackAck. The field IDs and types match, so
				// the field data alone does not tell the two apart.
				var struc = new Thrift.Protocol.TStruct("SiloItemRemoveAllAck");
				oprot.WriteStructBegin(struc);
				var field = new Thrift.Protocol.TField();
				if (__isset.Result) {
					field.Name = "Result";
					field.Type = Thrift.Protocol.TType.I32;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					oprot.WriteI32((int)Result);
					oprot.WriteFieldEnd();
				}
				if (SiloChangeList != null && __isset.SiloChangeList && SiloChangeList.Count != 0) {
					field.Name = "SiloChangeList";
					field.Type = Thrift.Protocol.TType.List;
					field.ID = 2;
					oprot.WriteFieldBegin(field);
					{
						oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, SiloChangeList.Count));
						foreach (SiloChangeBase _iter3 in SiloChangeList)
						{
							_iter3.Write(oprot);
						}
						oprot.WriteListEnd();
					}
					oprot.WriteFieldEnd();
				}
				oprot.WriteFieldStop();
				oprot.WriteStructEnd();
			}
			finally
			{
				oprot.DecrementRecursionDepth();
			}
		}

	}

}
