/*
 * Keeps RandomBoxSetCoinExp entries in an int-keyed dictionary and moves that dictionary across a
 * Thrift protocol as a struct whose field 1 is a map. On input, each map pair is an I32 key
 * followed by a value struct parsed by RandomBoxSetCoinExp.Read. On output, the keys are
 * enumerated and each value writes itself after its key. Records and its set flag are the shared
 * state: Read assigns through the setter, and Write checks both before emitting.
 */
using System;

namespace QuavaRix.Blueprint
{
    public class RandomBoxSetCoinExpTable : Thrift.Protocol.TBase
    {
        public RandomBoxSetCoinExpTable()
        {
        }

        /// <summary>
        /// An absent key produces null, not an exception. A map must be assigned or read into
        /// Records first.
        /// </summary>
        public RandomBoxSetCoinExp this[int key]
        {
            get
            {
                RandomBoxSetCoinExp ret;
                return this.Records.TryGetValue(key, out ret) ? ret : null;
            }
        }

        private System.Collections.Generic.Dictionary<int, RandomBoxSetCoinExp> _Records;

        /// <summary>
        /// ID為key
        ///ID為key
        /// </summary>
        public System.Collections.Generic.Dictionary<int, RandomBoxSetCoinExp> Records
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


        /// <summary>
        /// Unrecognized fields, and a field 1 of the wrong type, are skipped, so only a map under
        /// ID 1 changes this table.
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
                            if (field.Type == Thrift.Protocol.TType.Map) {
                                {
                                    // The map is created before its header is read, so even a
                                    // zero-entry field leaves Records non-null and set.
                                    Records = new System.Collections.Generic.Dictionary<int, RandomBoxSetCoinExp>();
                                    Thrift.Protocol.TMap _map91 = ip.ReadMapBegin();
                                    for( int _i92 = 0; _i92 < _map91.Count; ++_i92)
                                    {
                                        int _key93;
                                        RandomBoxSetCoinExp _val94;
                                        _key93 = ip.ReadI32();
                                        // Each value is a new instance filled from the stream, so
                                        // no two entries share an object.
                                        _val94 = new RandomBoxSetCoinExp();
                                        _val94.Read(ip);
                                        // A repeated key in the stream makes Add throw, and the
                                        // read then ends through the finally block.
                                        Records.Add(_key93, _val94);
                                    }
                                    ip.ReadMapEnd();
                                }
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        default: 
                            // Consumes the unknown field by its wire type, so the next
                            // ReadFieldBegin starts at a field header.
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
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("RandomBoxSetCoinExpTable");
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
                        op.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Records.Count));
                        foreach (int _iter95 in Records.Keys)
                        {
                            op.WriteI32(_iter95);
                            // For example, keys 1 and 2 are written as 1 and its struct, then 2
                            // and its struct, in enumeration order.
                            Records[_iter95].Write(op);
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
