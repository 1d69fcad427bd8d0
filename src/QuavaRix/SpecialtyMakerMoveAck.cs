/*
 * Carries a result code and a list of maker change entries from server to client. Read rebuilds
 * the list by creating one SpecialtyMakerChangeBase per announced element and letting each element
 * read itself. Write does the reverse, handing each element to its own Write. Field presence is
 * tracked in Isset, and the list is written only when its flag is set and the list is neither null
 * nor empty.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
	/// <summary>
	/// (이동시) 양조장 설정(활성화 + 원하는 농작물)
	/// (c <- S)
	/// </summary>
	public class SpecialtyMakerMoveAck : AckBase, TBase
	{
		private SpecialtyResult _Result;
		private List<SpecialtyMakerChangeBase> _SpecialtyMakerChangeList;
		private Isset __isset;

		public SpecialtyMakerMoveAck()
		{
		}

		/// <summary>
		/// 결과
		/// ~SpecialtyResult
		/// </summary>
		public SpecialtyResult Result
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

		/// <summary>
		/// 작물가공기 변화 목록
		/// </summary>
		public List<SpecialtyMakerChangeBase> SpecialtyMakerChangeList
		{
			get
			{
				return _SpecialtyMakerChangeList;
			}
			set
			{
				__isset.SpecialtyMakerChangeList = true;
				this._SpecialtyMakerChangeList = value;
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
								Result = (SpecialtyResult)ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.List) {
								{
									// A fresh list replaces any earlier one, so if field 2 arrives
									// twice only the last copy survives.
									SpecialtyMakerChangeList = new List<SpecialtyMakerChangeBase>();
									TList _list126 = ip.ReadListBegin();
									// The loop runs exactly the count announced by the list
									// header. For a count of 3, it reads three element structs in
									// order and then expects the list end.
									for( int _i127 = 0; _i127 < _list126.Count; ++_i127)
									{
										SpecialtyMakerChangeBase _elem128 = new SpecialtyMakerChangeBase();
										_elem128.Read(ip);
										SpecialtyMakerChangeList.Add(_elem128);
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
				ip.DecrementRecursionDepth();
			}
		}

		public void Write(TProtocol op)
		{
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("SpecialtyMakerMoveAck");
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
				if (SpecialtyMakerChangeList != null && __isset.SpecialtyMakerChangeList) {
					// An empty list is written as nothing at all, so a receiver's Read leaves
					// SpecialtyMakerChangeList null instead of empty. Readers should treat null
					// and empty alike.
					if (SpecialtyMakerChangeList.Count != 0)
					{
						field.Name = "SpecialtyMakerChangeList";
						field.Type = TType.List;
						field.ID = 2;
						op.WriteFieldBegin(field);
						{
							// The header's element type is Struct and its count is taken before
							// iterating, so the list must not change while it is being written.
							op.WriteListBegin(new TList(TType.Struct, SpecialtyMakerChangeList.Count));
							foreach (SpecialtyMakerChangeBase _iter38 in SpecialtyMakerChangeList)
							{
								_iter38.Write(op);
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
			public bool SpecialtyMakerChangeList;
		}
	}

}
