/*
 * Carries the server's reply to an upgrade request: a result code and three change lists for
 * makers, field points and barns, as Thrift fields 1 to 4. Read creates each list anew and fills
 * it by constructing one element per announced entry and letting that element read itself. Write
 * mirrors this and omits any list that is unset, null or empty. Every setter raises a flag in
 * Isset, and Write checks those flags, so a property reaches the wire only after it has been
 * assigned.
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
	/// (업그레이드시) 작물가공기 설정(활성화 + 원하는 농작물)
	/// (c <- S)
	/// </summary>
	public class SpecialtyMakerUpgradeAck : AckBase, TBase
	{
		private SpecialtyResult _Result;
		private List<SpecialtyMakerChangeBase> _SpecialtyMakerChangeList;
		private List<FieldPointChangeBase> _FieldPointChangeList;
		private List<BarnChangeBase> _BarnChangeList;
		private Isset __isset;

		public SpecialtyMakerUpgradeAck()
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

		/// <summary>
		/// 양조자동화기 변화 목록
		/// </summary>
		public List<BarnChangeBase> BarnChangeList
		{
			get
			{
				return _BarnChangeList;
			}
			set
			{
				__isset.BarnChangeList = true;
				this._BarnChangeList = value;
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
					// Only a Stop-typed field ends reading. If the input never sends one, the loop
					// keeps reading until the protocol itself fails.
					if (field.Type == TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == TType.I32) {
								// The result code is cast from the raw integer without a check.
								Result = (SpecialtyResult)ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.List) {
								{
									// Assigning through the property flags the list as present
									// even when the announced count is 0. Such a list would still
									// be omitted if this object were written back.
									SpecialtyMakerChangeList = new List<SpecialtyMakerChangeBase>();
									TList _list127 = ip.ReadListBegin();
									// For a header announcing 2 entries, two
									// SpecialtyMakerChangeBase objects are read and appended in
									// wire order, so the list order matches the sender's order.
									for( int _i128 = 0; _i128 < _list127.Count; ++_i128)
									{
										SpecialtyMakerChangeBase _elem129 = new SpecialtyMakerChangeBase();
										_elem129.Read(ip);
										SpecialtyMakerChangeList.Add(_elem129);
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
									FieldPointChangeList = new List<FieldPointChangeBase>();
									TList _list130 = ip.ReadListBegin();
									for( int _i131 = 0; _i131 < _list130.Count; ++_i131)
									{
										FieldPointChangeBase _elem132 = new FieldPointChangeBase();
										_elem132.Read(ip);
										FieldPointChangeList.Add(_elem132);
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
									// Field 4 carries BarnChangeBase entries. The pairing of IDs
									// to element types here must match the one in Write below, or
									// entries would be read as the wrong type.
									BarnChangeList = new List<BarnChangeBase>();
									TList _list133 = ip.ReadListBegin();
									for( int _i134 = 0; _i134 < _list133.Count; ++_i134)
									{
										BarnChangeBase _elem135 = new BarnChangeBase();
										_elem135.Read(ip);
										BarnChangeList.Add(_elem135);
									}
									ip.ReadListEnd();
								}
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						default: 
							// Unknown IDs, and known IDs that arrive with the wrong wire type, are
							// both consumed with Skip rather than rejected.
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
				TStruct struc = new TStruct("SpecialtyMakerUpgradeAck");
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
					// A list that is set but empty writes no field header at all. This keeps the
					// message short, but the receiver cannot tell an empty list from one that was
					// never sent.
					if (SpecialtyMakerChangeList.Count != 0)
					{
						field.Name = "SpecialtyMakerChangeList";
						field.Type = TType.List;
						field.ID = 2;
						op.WriteFieldBegin(field);
						{
							// The count goes into the list header before the elements, so it must
							// equal the number of elements the loop then writes.
							op.WriteListBegin(new TList(TType.Struct, SpecialtyMakerChangeList.Count));
							foreach (SpecialtyMakerChangeBase _iter136 in SpecialtyMakerChangeList)
							{
								_iter136.Write(op);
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
						field.ID = 3;
						op.WriteFieldBegin(field);
						{
							op.WriteListBegin(new TList(TType.Struct, FieldPointChangeList.Count));
							foreach (FieldPointChangeBase _iter137 in FieldPointChangeList)
							{
								_iter137.Write(op);
							}
							op.WriteListEnd();
						}
						op.WriteFieldEnd();
					}
				}
				if (BarnChangeList != null && __isset.BarnChangeList) {
					if (BarnChangeList.Count != 0)
					{
						field.Name = "BarnChangeList";
						field.Type = TType.List;
						field.ID = 4;
						op.WriteFieldBegin(field);
						{
							op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
							foreach (BarnChangeBase _iter138 in BarnChangeList)
							{
								_iter138.Write(op);
							}
							op.WriteListEnd();
						}
						op.WriteFieldEnd();
					}
				}
				// Write always puts the fields on the wire in the order 1, 2, 3, 4, though Read
				// accepts them in any order.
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
			public bool FieldPointChangeList;
			public bool BarnChangeList;
		}
	}

}
