/*
 * Holds a reply made of a SiloResult code and a list of SiloChangeBase entries, serialized as a
 * Thrift struct. The result travels as a 32-bit integer and is cast back to the enum on read. List
 * elements are created empty, and each one reads its own struct from the protocol. Write emits the
 * result when it is flagged, and the list only when it is flagged, non-null and non-empty.
 */
using System.Collections.Generic;

using UnityEngine;

namespace QuavaRix {
	/// <summary>
	/// 아이템 추가 해킹버전
	/// 
	/// SilotInfo에 Item을 직접 추가함
	/// 크래커에 비해 제한조건이 데이터에 추가될 수 있으므로
	/// 별도의 Addhack 함수를 만듬
	/// </summary>
	public class SiloItemAddHackAck : AckBase, Thrift.Protocol.TBase
	{
		private SiloResult _Result;
		private List<SiloChangeBase> _SiloChangeList;
		private Isset __isset;

		public SiloItemAddHackAck() {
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
								// The cast accepts any integer, so a code the enum does not define
								// is stored as is rather than rejected.
								Result = (SiloResult)iprot.ReadI32();
							} else { 
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						case 2:
							if (field.Type == Thrift.Protocol.TType.List) {
								{
									// A new list is allocated for each occurrence of the field,
									// and the loop reads as many elements as the list header
									// states.
									SiloChangeList = new List<SiloChangeBase>();
									Thrift.Protocol.TList _list0 = iprot.ReadListBegin();
									for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
									{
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
				var struc = new Thrift.Protocol.TStruct("SiloItemAddHackAck");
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
				// Null and empty lists are both left off the wire, so readers cannot tell an empty
				// change list from an absent one.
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
				// Depth is lowered in finally so that a failure inside a nested element's Write
				// does not leave the counter raised.
				oprot.DecrementRecursionDepth();
			}
		}

	}

}
