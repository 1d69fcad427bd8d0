/*
 * Serializes the reply to a replace request. A WallPaperResult is sent as an I32 at field 1, and a
 * list of WallPaperChangeBase entries at field 2. Read dispatches on field ID and checks the wire
 * type, skipping anything that does not match. Write sends Result when flagged, then the list when
 * it is flagged, non-null and non-empty. Each list entry reads or writes itself, so the nested
 * structs pass through the same protocol and recursion counter.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
	public class WallPaperReplaceAck : AckBase, TBase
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
				__isset.Result = true;
				// The flag, not the value, decides whether Result is written, so an explicit
				// default is still sent.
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
								// Any integer is cast straight to the enum, so unexpected codes
								// pass through unchanged.
								Result = (WallPaperResult)ip.ReadI32();
							} else { 
								TProtocolUtil.Skip(ip, field.Type);
							}
							break;
						case 2:
							if (field.Type == TType.List) {
								{
									// A fresh list is created per field 2. With a header count of
									// 0 it stays empty but is still marked present.
									WallPaperChangeList = new List<WallPaperChangeBase>();
									TList _list308 = ip.ReadListBegin();
									for( int _i309 = 0; _i309 < _list308.Count; ++_i309)
									{
										WallPaperChangeBase _elem310;
										_elem310 = new WallPaperChangeBase();
										_elem310.Read(ip);
										WallPaperChangeList.Add(_elem310);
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
				TStruct struc = new TStruct("WallPaperReplaceAck");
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
				// Empty or null lists are left out, so a reader sees a null WallPaperChangeList
				// instead of an empty one.
				if (__isset.WallPaperChangeList && WallPaperChangeList != null && WallPaperChangeList.Count != 0) {
					field.Name = "WallPaperChangeList";
					field.Type = TType.List;
					field.ID = 2;
					op.WriteFieldBegin(field);
					{
						// The count in the header must match the number of entries the loop then
						// writes, which holds as long as the list is not changed during the write.
						op.WriteListBegin(new TList(TType.Struct, WallPaperChangeList.Count));
						foreach (WallPaperChangeBase _iter311 in WallPaperChangeList)
						{
							_iter311.Write(op);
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
