/*
 * Holds AvatarMakeItem records in an int-keyed dictionary and moves them to and from a Thrift
 * protocol as a struct with a single map field, ID 1. Read rebuilds the map and hands each value
 * to AvatarMakeItem.Read. Write walks the keys and calls each value's Write, so each value's own
 * encoding sits inside this struct. A private flag tracks whether Records was ever assigned, and
 * the indexer answers lookups once a map is present.
 */
using System;

namespace QuavaRix.Blueprint
{
    public class AvatarMakeItemTable : Thrift.Protocol.TBase
    {
        public AvatarMakeItemTable()
        {
        }

        /// <summary>
        /// Returns null for an absent key instead of throwing. Records must already hold a map,
        /// which happens only after Read sees a map in field 1 or a caller assigns one.
        /// </summary>
        public AvatarMakeItem this[int key]
        {
            get
            {
                AvatarMakeItem ret;
                return this.Records.TryGetValue(key, out ret) ? ret : null;
            }
        }

        private System.Collections.Generic.Dictionary<int, AvatarMakeItem> _Records;

        /// <summary>
        /// ID為key
        ///ID為key
        /// </summary>
        public System.Collections.Generic.Dictionary<int, AvatarMakeItem> Records
        {
            get
            {
                return _Records;
            }
            set
            {
                this.__isset.Records = true;
                this._Records = value;
            }
        }


        public void Read (Thrift.Protocol.TProtocol ip)
        {
            // This increment pairs with the decrement in finally, so the protocol's depth count
            // drops back even when a nested read throws.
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
                            if (field.Type == Thrift.Protocol.TType.Map) {
                                {
                                    // Assigning through the property sets the flag and replaces
                                    // any earlier map, so a second field 1 in the same stream
                                    // overwrites the first.
                                    Records = new System.Collections.Generic.Dictionary<int, AvatarMakeItem>();
                                    Thrift.Protocol.TMap _map58 = ip.ReadMapBegin();
                                    for( int _i59 = 0; _i59 < _map58.Count; ++_i59)
                                    {
                                        int _key60;
                                        AvatarMakeItem _val61;
                                        _key60 = ip.ReadI32();
                                        _val61 = new AvatarMakeItem();
                                        _val61.Read(ip);
                                        // Dictionary.Add throws on a repeated key, so a stream
                                        // that carries key 7 twice fails the read instead of
                                        // keeping one entry.
                                        Records.Add(_key60, _val61);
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
                ip.DecrementRecursionDepth();
            }
        }

        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AvatarMakeItemTable");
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
                        // The header declares I32 keys, struct values and the entry count. For
                        // example, two entries with keys 3 and 8 write a header with count 2, then
                        // each key followed by its struct, in the dictionary's enumeration order.
                        op.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Records.Count));
                        foreach (int _iter62 in Records.Keys)
                        {
                            op.WriteI32(_iter62);
                            Records[_iter62].Write(op);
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
        /// Starts false, so a freshly constructed table writes no Records field until the property
        /// is assigned or Read fills it.
        /// </summary>
        private Isset __isset;
        private struct Isset {
            public bool Records;
        }
    }
}
