/*
 * Sends a list of farm changes as a Thrift struct with one list field (ID 1) whose elements are
 * FarmChangeBase wrappers. Write leaves the field out when the list is null, unassigned or empty.
 * A notification with no changes therefore serializes as just the Stop marker, and Read then
 * leaves FarmChangeList null.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix {
	public class FarmChangeNoti : NotiBase, Thrift.Protocol.TBase
	{
		private List<FarmChangeBase> _FarmChangeList;
		public List<FarmChangeBase> FarmChangeList
		{
			get
			{
				return _FarmChangeList;
			}
			set
			{
				__isset.FarmChangeList = true;
				this._FarmChangeList = value;
			}
		}

		private Isset __isset;
		private struct Isset {
			public bool FarmChangeList;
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
							if (field.Type == TType.List) {
								{
									// Elements are read in stream order and appended, so each list
									// index matches the sender's order. The count comes from the
									// list header: a header count of 3 runs three nested
									// FarmChangeBase reads before ReadListEnd.
									FarmChangeList = new List<FarmChangeBase>();
									TList _list38 = ip.ReadListBegin();
									for( int _i39 = 0; _i39 < _list38.Count; ++_i39)
									{
										FarmChangeBase _elem40 = new FarmChangeBase();
										_elem40 = new FarmChangeBase();
										_elem40.Read(ip);
										FarmChangeList.Add(_elem40);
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

		public void Write(TProtocol op) {
			op.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("FarmChangeNoti");
				op.WriteStructBegin(struc);
				TField field = new TField();
				// The header count is taken from FarmChangeList.Count before the loop, so every
				// element must be non-null. A null entry would throw at its Write call and leave a
				// half-written struct on the protocol.
				if (FarmChangeList != null && __isset.FarmChangeList && FarmChangeList.Count != 0) {
					field.Name = "FarmChangeList";
					field.Type = TType.List;
					field.ID = 1;
					op.WriteFieldBegin(field);
					{
						op.WriteListBegin(new TList(TType.Struct, FarmChangeList.Count));
						foreach (FarmChangeBase _iter41 in FarmChangeList)
						{
							_iter41.Write(op);
						}
						op.WriteListEnd();
					}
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

	}

}
