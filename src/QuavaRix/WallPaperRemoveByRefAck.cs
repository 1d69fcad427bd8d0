/*
 * Serializes the reply to a remove-by-reference request. Field 1 is a WallPaperResult sent as an
 * I32, and field 2 is a list of resulting WallPaperChangeBase entries. Read fills whichever fields
 * arrive with the expected wire type and skips the rest. Write emits Result whenever it is
 * flagged, and emits the list only if it is flagged, non-null and non-empty. An ack can therefore
 * carry a result with no changes.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
	public class WallPaperRemoveByRefAck : AckBase, TBase
	{
		private WallPaperResult _Result;
		private List<WallPaperChangeBase> _WallPaperChangeList;
		private Isset __isset;

		public WallPaperResult Result
		{
			get
			{
				return _Result;
			}
			set
			{
				// Result is a value type, so once flagged it is always written, even if it holds
				// the enum's default.
				__isset.Result = true;
				this._Result = value;
			}
		}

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
							if (field.Type == TType.I32) {
								// The cast accepts any integer, so a value with no named
								// WallPaperResult member is kept as that number.
								Result = (WallPaperResult)ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.List) {
								{
									// Replaces any list from an earlier field 2, then appends one
									// change per header count in the order received.
									WallPaperChangeList = new List<WallPaperChangeBase>();
									TList _list316 = ip.ReadListBegin();
									for( int _i317 = 0; _i317 < _list316.Count; ++_i317)
									{
										WallPaperChangeBase _elem318;
										_elem318 = new WallPaperChangeBase();
										_elem318.Read(ip);
										WallPaperChangeList.Add(_elem318);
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
				TStruct struc = new TStruct("WallPaperRemoveByRefAck");
				op.WriteStructBegin(struc);
				TField field = new TField();
				if (__isset.Result) {
					field.Name = "Result";
					field.Type = TType.I32;
					field.ID = 1;
					op.WriteFieldBegin(field);
					// Written as the enum's underlying integer, which mirrors the cast Read uses
					// on the receiving side.
					op.WriteI32((int)Result);
					op.WriteFieldEnd();
				}
				// An empty list is omitted, so a receiver cannot tell "no changes" from "list not
				// sent".
				if (__isset.WallPaperChangeList && WallPaperChangeList != null && WallPaperChangeList.Count != 0) {
					field.Name = "WallPaperChangeList";
					field.Type = TType.List;
					field.ID = 2;
					op.WriteFieldBegin(field);
					{
						op.WriteListBegin(new TList(TType.Struct, WallPaperChangeList.Count));
						foreach (WallPaperChangeBase _iter319 in WallPaperChangeList)
						{
							_iter319.Write(op);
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
			public bool Result;
			public bool WallPaperChangeList;
		}
	}

}
