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
    public class DwellerActionSlotTable : TBase
    {
        private Dictionary<int, DwellerActionSlot> _Records;
        private Isset __isset;

        public DwellerActionSlot this[int key]
        {
            get
            {
                DwellerActionSlot value;
                return this.Records.TryGetValue(key, out value) ? value : null;
            }
        }

        public Dictionary<int, DwellerActionSlot> Records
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
                                    Records = new Dictionary<int, DwellerActionSlot>();
                                    TMap _map1 = iprot.ReadMapBegin();
                                    for( int _i2 = 0; _i2 < _map1.Count; ++_i2)
                                    {
                                        int _key3;
                                        DwellerActionSlot _val4;
                                        _key3 = iprot.ReadI32();
                                        _val4 = new DwellerActionSlot();
                                        _val4.Read(iprot);
                                        Records.Add(_key3, _val4);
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
                TStruct struc = new TStruct("DwellerActionSlotTable");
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
                        foreach (int _iter5 in Records.Keys)
                        {
                            oprot.WriteI32(_iter5);
                            Records[_iter5].Write(oprot);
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
