/*
 * Carries a list of WallPaper structs at field 1 for a replace-style wallpaper change. Read
 * rebuilds the list from the header count, having each new WallPaper read its own struct in order.
 * Write sends the header and then every element, but skips the field entirely when the list is
 * unset, null or empty. So a replace with an empty list reads back as a null WallPaperList.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
	public class WallPaperChangeReplace : TBase
	{
		private List<WallPaper> _WallPaperList;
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
									// The list is created before the header is read, so even a
									// zero-count list yields a non-null, flagged property.
									WallPaperList = new List<WallPaper>();
									TList _list294 = ip.ReadListBegin();
									// The loop runs exactly the count from the header; each
									// element's Read must consume its own struct, including the
									// stop marker, before the next begins.
									for( int _i295 = 0; _i295 < _list294.Count; ++_i295)
									{
										WallPaper _elem296;
										_elem296 = new WallPaper();
										_elem296.Read(ip);
										WallPaperList.Add(_elem296);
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
				TStruct struc = new TStruct("WallPaperChangeReplace");
				op.WriteStructBegin(struc);
				TField field = new TField();
				// All three conditions must hold; a set but empty list is dropped here, not
				// written with count 0.
				if (__isset.WallPaperList && WallPaperList != null && WallPaperList.Count != 0) {
					field.Name = "WallPaperList";
					field.Type = TType.List;
					field.ID = 1;
					op.WriteFieldBegin(field);
					{
						op.WriteListBegin(new TList(TType.Struct, WallPaperList.Count));
						foreach (WallPaper _iter297 in WallPaperList)
						{
							_iter297.Write(op);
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
