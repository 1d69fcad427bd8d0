/*
 * Request carrying the list of WallPaper structs to apply as a replacement, at field ID 1. Read
 * builds a new list from the header count, with each WallPaper reading its own struct. Write emits
 * the header and then every element in list order. The field is left out when the list is unset,
 * null or empty, so an empty replacement cannot be distinguished from none on the wire.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
	public class WallPaperReplaceReq : ReqBase, TBase
	{
		private List<WallPaper> _WallPaperList;
		/// <summary>
		/// Set through the property only. Assigning null still flags the field, and Write's null
		/// check then drops it.
		/// </summary>
		private Isset __isset;

		public List<WallPaper> WallPaperList
		{
			get
			{
				return _WallPaperList;
			}
			set
			{
				__isset.WallPaperList = true;
				this._WallPaperList = value;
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
									// The list is built before the header is read, so a second
									// field 1 replaces rather than extends the first.
									WallPaperList = new List<WallPaper>();
									TList _list302 = ip.ReadListBegin();
									for( int _i303 = 0; _i303 < _list302.Count; ++_i303)
									{
										WallPaper _elem304;
										_elem304 = new WallPaper();
										_elem304.Read(ip);
										WallPaperList.Add(_elem304);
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
				TStruct struc = new TStruct("WallPaperReplaceReq");
				op.WriteStructBegin(struc);
				TField field = new TField();
				if (__isset.WallPaperList && WallPaperList != null && WallPaperList.Count != 0) {
					field.Name = "WallPaperList";
					field.Type = TType.List;
					field.ID = 1;
					op.WriteFieldBegin(field);
					{
						// Element type Struct is declared once in the header. For example, two
						// wallpapers produce TList(Struct, 2) followed by two WallPaper bodies.
						op.WriteListBegin(new TList(TType.Struct, WallPaperList.Count));
						foreach (WallPaper _iter305 in WallPaperList)
						{
							_iter305.Write(op);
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
			public bool WallPaperList;
		}
	}

}
