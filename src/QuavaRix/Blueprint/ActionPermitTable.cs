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
	public class ActionPermitTable : TBase
	{
		private Dictionary<int, ActionPermit> _Records;
		private Isset __isset;

		public ActionPermit this[int key]
		{
			get
			{
				ActionPermit value;
				return this.Records.TryGetValue(key, out value) ? value : null;
			}
		}

		public Dictionary<int, ActionPermit> Records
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
									Records = new Dictionary<int, ActionPermit>();
									TMap _map30 = iprot.ReadMapBegin();
									for( int _i31 = 0; _i31 < _map30.Count; ++_i31)
									{
										int _key32;
										ActionPermit _val33;
										_key32 = iprot.ReadI32();
										_val33 = new ActionPermit();
										_val33.Read(iprot);
										Records.Add(_key32, _val33);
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
				TStruct struc = new TStruct("ActionPermitTable");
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
						foreach (int _iter34 in Records.Keys)
						{
							oprot.WriteI32(_iter34);
							Records[_iter34].Write(oprot);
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
