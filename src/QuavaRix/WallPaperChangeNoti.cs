/*
 * Serializes a notification holding a list of WallPaperChangeBase entries at field 1. Read creates
 * a new list and reads the element count from the list header. It then lets each fresh entry read
 * its own struct, appending entries in wire order. Write sends the list only when it is flagged,
 * non-null and non-empty. As a result, an empty list and an unset one look the same on the wire
 * and both read back as a null list.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
	public class WallPaperChangeNoti : NotiBase, TBase
	{
		private List<WallPaperChangeBase> _WallPaperChangeList;
		private Isset __isset;

		public List<WallPaperChangeBase> WallPaperChangeList
		{
			get
			{
				return _WallPaperChangeList;
			}
			set
			{
				__isset.WallPaperChangeList = true;
				this._WallPaperChangeList = value;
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
							if (field.Type == TType.List) {
								{
									// A new list replaces any earlier one, so a repeated field 1
									// discards the first. A header count of 0 leaves an empty but
									// present list.
									WallPaperChangeList = new List<WallPaperChangeBase>();
									TList _list320 = ip.ReadListBegin();
									for( int _i321 = 0; _i321 < _list320.Count; ++_i321)
									{
										WallPaperChangeBase _elem322;
										_elem322 = new WallPaperChangeBase();
										_elem322.Read(ip);
										WallPaperChangeList.Add(_elem322);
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
				TStruct struc = new TStruct("WallPaperChangeNoti");
				op.WriteStructBegin(struc);
				TField field = new TField();
				if (__isset.WallPaperChangeList && WallPaperChangeList != null && WallPaperChangeList.Count != 0) {
					field.Name = "WallPaperChangeList";
					field.Type = TType.List;
					field.ID = 1;
					op.WriteFieldBegin(field);
					{
						// The header carries the element type and count. For example, three
						// entries give TList(Struct, 3) followed by three struct bodies.
						op.WriteListBegin(new TList(TType.Struct, WallPaperChangeList.Count));
						foreach (WallPaperChangeBase _iter323 in WallPaperChangeList)
						{
							_iter323.Write(op);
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

		struct Isset {
			public bool WallPaperChangeList;
		}
	}

}
