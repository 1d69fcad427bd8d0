using System;
using System.Collections.Generic;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix.Blueprint
{
	#if UNITY
    [UnityEngine.Scripting.Preserve]
	#endif
	public class AdvertTable : TBase
	{
		private Dictionary<int, Advert> _Records;
		private Isset __isset;

		public Advert this[int key]
		{
			get
			{
				Advert value;
				return this.Records.TryGetValue(key, out value) ? value : null;
			}
		}

		public Dictionary<int, Advert> Records
		{
			get
			{
				return _Records;
			}
			set
			{
				__isset.Records = true;
				this._Records = value;
			}
		}

		public void Read (TProtocol iprot)
		{
			iprot.IncrementRecursionDepth();
			try
			{
				TField field;
				iprot.ReadStructBegin();
				while (true)
				{
					field = iprot.ReadFieldBegin();
					if (field.Type == TType.Stop) { 
						break;
					}
					switch (field.ID)
					{
						case 1:
							if (field.Type == TType.Map) {
								{
									Records = new Dictionary<int, Advert>();
									TMap _map10 = iprot.ReadMapBegin();
									for( int _i11 = 0; _i11 < _map10.Count; ++_i11)
									{
										int _key12;
										Advert _val13;
										_key12 = iprot.ReadI32();
										_val13 = new Advert();
										_val13.Read(iprot);
										Records.Add(_key12, _val13);
									}
									iprot.ReadMapEnd();
								}
							} else { 
								TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
						default: 
							TProtocolUtil.Skip(iprot, field.Type);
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

		public void Write(TProtocol oprot) {
			oprot.IncrementRecursionDepth();
			try
			{
				TStruct struc = new TStruct("AdvertTable");
				oprot.WriteStructBegin(struc);
				TField field = new TField();
				if (__isset.Records && Records != null)
				{
					field.Name = "Records";
					field.Type = TType.Map;
					field.ID = 1;
					oprot.WriteFieldBegin(field);
					{
						oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, Records.Count));
						foreach (int _iter14 in Records.Keys)
						{
							oprot.WriteI32(_iter14);
							Records[_iter14].Write(oprot);
						}
						oprot.WriteMapEnd();
					}
					oprot.WriteFieldEnd();
				}
				oprot.WriteFieldStop();
				oprot.WriteStructEnd();
			}
			finally
			{
				oprot.DecrementRecursionDepth();
			}
		}

		private struct Isset {
			public bool Records;
		}
	}
}
