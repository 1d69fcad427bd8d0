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
    public class AchievementTable : TBase
    {
        private Dictionary<int, Achievement> _Records;
        private Isset __isset;

        public Achievement this[int key]
        {
            get
            {
                Achievement value;
                return this.Records.TryGetValue(key, out value) ? value : null;
            }
        }

        public Dictionary<int, Achievement> Records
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
                                    Records = new Dictionary<int, Achievement>();
                                    TMap _map16 = iprot.ReadMapBegin();
                                    for( int _i17 = 0; _i17 < _map16.Count; ++_i17)
                                    {
                                        int _key18;
                                        Achievement _val19;
                                        _key18 = iprot.ReadI32();
                                        _val19 = new Achievement();
                                        _val19.Read(iprot);
                                        Records.Add(_key18, _val19);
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
                TStruct struc = new TStruct("AchievementTable");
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
                        foreach (int _iter20 in Records.Keys)
                        {
                            oprot.WriteI32(_iter20);
                            Records[_iter20].Write(oprot);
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
