/*
 * Keeps BannerEvent records indexed by int ID and serializes that index through Thrift as a struct
 * with one map field numbered 1. Reading replaces Records with a fresh dictionary filled pair by
 * pair, and BannerEvent.Read parses each value. Writing emits a map header, then each key followed
 * by its value's Write output, then the closing markers. Unknown fields are skipped on input, and
 * the only state the two directions share is the map and its set flag.
 */
using System;

namespace QuavaRix.Blueprint
{
    public class BannerEventTable : Thrift.Protocol.TBase
    {
        public BannerEventTable()
        {
        }

        /// <summary>
        /// Looks up through TryGetValue, so a missing ID gives null. Records must be non-null
        /// before this is used.
        /// </summary>
        public BannerEvent this[int key]
        {
            get
            {
                BannerEvent ret;
                return this.Records.TryGetValue(key, out ret) ? ret : null;
            }
        }

        private System.Collections.Generic.Dictionary<int, BannerEvent> _Records;

        /// <summary>
        /// ID為key
        ///ID為key
        /// </summary>
        public System.Collections.Generic.Dictionary<int, BannerEvent> Records
        {
            get
            {
                return _Records;
            }
            set
            {
                // The set flag turns on even for null; Write still requires a non-null map.
                this.__isset.Records = true;
                this._Records = value;
            }
        }


        public void Read (Thrift.Protocol.TProtocol ip)
        {
            // Raises the protocol's nesting count for this struct; the matching decrement sits in
            // finally.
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
                            // Only a map under ID 1 is decoded. The same ID with another wire type
                            // goes to Skip, so the reader does not misread its bytes.
                            if (field.Type == Thrift.Protocol.TType.Map) {
                                {
                                    // Built before the header is read, so even a zero-count map
                                    // leaves Records non-null and marked as set.
                                    Records = new System.Collections.Generic.Dictionary<int, BannerEvent>();
                                    Thrift.Protocol.TMap _map104 = ip.ReadMapBegin();
                                    for( int _i105 = 0; _i105 < _map104.Count; ++_i105)
                                    {
                                        int _key106;
                                        BannerEvent _val107;
                                        _key106 = ip.ReadI32();
                                        _val107 = new BannerEvent();
                                        _val107.Read(ip);
                                        // Entries are added in wire order, and a repeated ID
                                        // throws from Add.
                                        Records.Add(_key106, _val107);
                                    }
                                    ip.ReadMapEnd();
                                }
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        default: 
                            // Fields this table does not define are consumed without being stored,
                            // which keeps the loop in step with the stream.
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
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("BannerEventTable");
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
                        // The count comes from Records.Count. For example, three banner entries
                        // give a header of I32 keys, struct values and 3.
                        op.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Records.Count));
                        foreach (int _iter108 in Records.Keys)
                        {
                            op.WriteI32(_iter108);
                            Records[_iter108].Write(op);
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

        private Isset __isset;
        private struct Isset {
            public bool Records;
        }
    }
}
