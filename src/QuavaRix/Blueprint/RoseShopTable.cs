/*
 * Stores RoseShop entries by int ID and reads or writes the collection as a Thrift struct holding
 * one map, field ID 1. Read scans fields until Stop, rebuilds Records from that map with
 * RoseShop.Read parsing each value, and skips everything else. Write emits the map as I32 keys
 * with struct values, then the Stop field. Both methods raise the protocol's recursion depth on
 * entry and lower it in a finally block.
 */
using System;

namespace QuavaRix.Blueprint
{
    public class RoseShopTable : Thrift.Protocol.TBase
    {
        public RoseShopTable()
        {
        }

        /// <summary>
        /// A missing ID gives null, and a map must be present in Records before lookups.
        /// </summary>
        public RoseShop this[int key]
        {
            get
            {
                RoseShop ret;
                return this.Records.TryGetValue(key, out ret) ? ret : null;
            }
        }

        private System.Collections.Generic.Dictionary<int, RoseShop> _Records;

        /// <summary>
        /// ID為key
        ///ID為key
        /// </summary>
        public System.Collections.Generic.Dictionary<int, RoseShop> Records
        {
            get
            {
                return _Records;
            }
            set
            {
                // The flag is set even when value is null; Write still skips a null map.
                this.__isset.Records = true;
                this._Records = value;
            }
        }


        /// <summary>
        /// Calling Read again on the same table replaces Records only if the new stream contains
        /// the map field.
        /// </summary>
        public void Read (Thrift.Protocol.TProtocol ip)
        {
            ip.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TField field;
                ip.ReadStructBegin();
                while (true)
                {
                    field = ip.ReadFieldBegin();
                    if (field.Type == Thrift.Protocol.TType.Stop) { 
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            // The type test keeps a field 1 of another wire type from being read
                            // as a map; such a field is skipped.
                            if (field.Type == Thrift.Protocol.TType.Map) {
                                {
                                    Records = new System.Collections.Generic.Dictionary<int, RoseShop>();
                                    Thrift.Protocol.TMap _map29 = ip.ReadMapBegin();
                                    // Loops exactly the header's count. For example, a count of 3
                                    // reads three key and RoseShop pairs.
                                    for( int _i30 = 0; _i30 < _map29.Count; ++_i30)
                                    {
                                        int _key31;
                                        RoseShop _val32;
                                        _key31 = ip.ReadI32();
                                        _val32 = new RoseShop();
                                        _val32.Read(ip);
                                        // Dictionary.Add throws if the same key arrives twice in
                                        // one map.
                                        Records.Add(_key31, _val32);
                                    }
                                    ip.ReadMapEnd();
                                }
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        default: 
                            Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            break;
                    }
                    ip.ReadFieldEnd();
                }
                ip.ReadStructEnd();
            }
            finally
            {
                // Lowers the depth even when parsing throws, so a later call on ip starts from the
                // same level.
                ip.DecrementRecursionDepth();
            }
        }

        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("RoseShopTable");
                op.WriteStructBegin(struc);
                Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                // A null or unset map writes no field; an empty one is written, so a reader gets
                // an empty map back.
                if (Records != null && __isset.Records) {
                    field.Name = "Records";
                    field.Type = Thrift.Protocol.TType.Map;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    {
                        // The header carries the I32 and Struct type codes with Records.Count, and
                        // Read relies on this layout when decoding.
                        op.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Records.Count));
                        foreach (int _iter33 in Records.Keys)
                        {
                            op.WriteI32(_iter33);
                            Records[_iter33].Write(op);
                        }
                        op.WriteMapEnd();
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

        /// <summary>
        /// Defaults to false, and only the Records setter raises it, so a new table writes no field
        /// besides Stop.
        /// </summary>
        private Isset __isset;
        private struct Isset {
            public bool Records;
        }
    }
}
