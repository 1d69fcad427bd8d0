/*
 * Carries the server's answer to a remove request: a result code plus three independent change
 * lists of SpecialtyChangeBase, SpecialtyMakerChangeBase and FieldPointChangeBase, under Thrift
 * field IDs 1 to 4. Read walks fields until the stop marker, dispatches by ID and hands each list
 * element to its own Read. Write emits the result if it is flagged, and each list only when it is
 * flagged, non-null and non-empty. The Isset flags are raised by every setter, including the calls
 * made from Read, and both directions rely on them.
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
	/// (정리시) 작물가공기 설정(활성화 + 원하는 농작물)
	/// (c <- S)
	/// </summary>
	public class SpecialtyMakerRemoveAck : AckBase, TBase
	{
		private SpecialtyResult _Result;
		private List<SpecialtyChangeBase> _SpecialtyChangeList;
		private List<SpecialtyMakerChangeBase> _SpecialtyMakerChangeList;
		private List<FieldPointChangeBase> _FieldPointChangeList;
		/// <summary>
		/// These are the presence flags for the four fields. Nothing here clears them, so once a
		/// property has been assigned, a new instance is needed to leave it absent.
		/// </summary>
		private Isset __isset;

		public SpecialtyMakerRemoveAck()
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
		/// 농작물 변화 목록
		/// </summary>
		public List<SpecialtyChangeBase> SpecialtyChangeList
		{
			get
			{
				return _SpecialtyChangeList;
			}
			set
			{
				__isset.SpecialtyChangeList = true;
				this._SpecialtyChangeList = value;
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

		/// <summary>
		/// 은행, 창고, 상점 공간 변화 목록
		/// </summary>
		public List<FieldPointChangeBase> FieldPointChangeList
		{
			get
			{
				return _FieldPointChangeList;
			}
			set
			{
				__isset.FieldPointChangeList = true;
				this._FieldPointChangeList = value;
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
					// The stop marker is the only exit from the loop. Fields may arrive in any
					// order, and each is handled by its ID on its own.
					if (field.Type == TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == TType.I32) {
								// Any 32-bit value is accepted into SpecialtyResult through the
								// cast, whether or not it is a defined member.
								Result = (SpecialtyResult)ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.List) {
								{
									// Each list case allocates its own list before reading
									// elements, so contents never mix across fields or across
									// repeated occurrences of the same ID.
									SpecialtyChangeList = new List<SpecialtyChangeBase>();
									TList _list108 = ip.ReadListBegin();
									for( int _i109 = 0; _i109 < _list108.Count; ++_i109)
									{
										SpecialtyChangeBase _elem110 = new SpecialtyChangeBase();
										_elem110.Read(ip);
										SpecialtyChangeList.Add(_elem110);
									}
									ip.ReadListEnd();
								}
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 3:
							if (field.Type == TType.List) {
								{
									SpecialtyMakerChangeList = new List<SpecialtyMakerChangeBase>();
									TList _list111 = ip.ReadListBegin();
									for( int _i112 = 0; _i112 < _list111.Count; ++_i112)
									{
										SpecialtyMakerChangeBase _elem113 = new SpecialtyMakerChangeBase();
										_elem113.Read(ip);
										SpecialtyMakerChangeList.Add(_elem113);
									}
									ip.ReadListEnd();
								}
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 4:
							if (field.Type == TType.List) {
								{
									FieldPointChangeList = new List<FieldPointChangeBase>();
									TList _list114 = ip.ReadListBegin();
									for( int _i115 = 0; _i115 < _list114.Count; ++_i115)
									{
										FieldPointChangeBase _elem116 = new FieldPointChangeBase();
										_elem116.Read(ip);
										FieldPointChangeList.Add(_elem116);
									}
									ip.ReadListEnd();
								}
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						default: 
							// IDs other than 1 to 4, such as fields added by a newer peer, are
							// consumed with Skip so the stream stays aligned for the next field
							// header.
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
				TStruct struc = new TStruct("SpecialtyMakerRemoveAck");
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
				// Null, unset and empty lists all produce no field. For example, a reply with a
				// Result and three empty lists is written as field 1 followed by the stop marker,
				// and the reader sees all three lists as null.
				if (SpecialtyChangeList != null && __isset.SpecialtyChangeList) {
					if (SpecialtyChangeList.Count != 0)
					{
						field.Name = "SpecialtyChangeList";
						field.Type = TType.List;
						field.ID = 2;
						op.WriteFieldBegin(field);
						{
							op.WriteListBegin(new TList(TType.Struct, SpecialtyChangeList.Count));
							foreach (SpecialtyChangeBase _iter117 in SpecialtyChangeList)
							{
								_iter117.Write(op);
							}
							op.WriteListEnd();
						}
						op.WriteFieldEnd();
					}
				}
				if (SpecialtyMakerChangeList != null && __isset.SpecialtyMakerChangeList) {
					if (SpecialtyMakerChangeList.Count != 0)
					{
						field.Name = "SpecialtyMakerChangeList";
						field.Type = TType.List;
						field.ID = 3;
						op.WriteFieldBegin(field);
						{
							op.WriteListBegin(new TList(TType.Struct, SpecialtyMakerChangeList.Count));
							foreach (SpecialtyMakerChangeBase _iter118 in SpecialtyMakerChangeList)
							{
								_iter118.Write(op);
							}
							op.WriteListEnd();
						}
						op.WriteFieldEnd();
					}
				}
				if (FieldPointChangeList != null && __isset.FieldPointChangeList) {
					if (FieldPointChangeList.Count != 0)
					{
						field.Name = "FieldPointChangeList";
						field.Type = TType.List;
						field.ID = 4;
						op.WriteFieldBegin(field);
						{
							op.WriteListBegin(new TList(TType.Struct, FieldPointChangeList.Count));
							foreach (FieldPointChangeBase _iter119 in FieldPointChangeList)
							{
								_iter119.Write(op);
							}
							op.WriteListEnd();
						}
						op.WriteFieldEnd();
					}
				}
				// The stop marker ends the struct for the reader's loop, and it must follow the
				// last optional field however many fields were written.
				op.WriteFieldStop();
				op.WriteStructEnd();
			}
			finally
			{
				// This runs on every exit, including an exception from an element's Write, so the
				// depth counter returns to its value before the call.
				op.DecrementRecursionDepth();
			}
		}

		private struct Isset {
			public bool Result;
			public bool SpecialtyChangeList;
			public bool SpecialtyMakerChangeList;
			public bool FieldPointChangeList;
		}
	}

}
