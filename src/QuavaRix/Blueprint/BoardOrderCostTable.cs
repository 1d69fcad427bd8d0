/*
 * Holds BoardOrderCost entries in a dictionary keyed by int ID and encodes or decodes the whole
 * dictionary as one Thrift struct, with a map under field ID 1. Reading walks the stream's fields,
 * rebuilds the dictionary when that map appears and parses each cost entry through
 * BoardOrderCost.Read. Writing emits the same map, with keys as I32 and values as structs. The set
 * flag, raised by the property setter, gates Write together with a null check.
 */
using System;

namespace QuavaRix.Blueprint
{
    public class BoardOrderCostTable : Thrift.Protocol.TBase
    {
        public BoardOrderCostTable()
        {
        }

        /// <summary>
        /// Gives null when no entry has the key. Callers need a non-null Records to index.
        /// </summary>
        public BoardOrderCost this[int key]
        {
            get
            {
                BoardOrderCost ret;
                return this.Records.TryGetValue(key, out ret) ? ret : null;
            }
        }

        private System.Collections.Generic.Dictionary<int, BoardOrderCost> _Records;

        /// <summary>
        /// ID為key
        ///ID為key
        /// </summary>
        public System.Collections.Generic.Dictionary<int, BoardOrderCost> Records
        {
            get
            {
                return _Records;
            }
            set
            {
                // The set flag is raised even for null; Write still checks for null.
                this.__isset.Records = true;
                this._Records = value;
            }
        }


        /// <summary>
        /// Read can be called on a table that already holds data. A map field replaces Records,
        /// while a stream without one leaves it unchanged.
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
                            // Only map-typed data under ID 1 is decoded; any other type for that
                            // ID is skipped.
                            if (field.Type == Thrift.Protocol.TType.Map) {
                                {
                                    Records = new System.Collections.Generic.Dictionary<int, BoardOrderCost>();
                                    Thrift.Protocol.TMap _map77 = ip.ReadMapBegin();
                                    // Pairs are read in stream order. For example, a header count
                                    // of 4 reads a key and a cost four times.
                                    for( int _i78 = 0; _i78 < _map77.Count; ++_i78)
                                    {
                                        int _key79;
                                        BoardOrderCost _val80;
                                        _key79 = ip.ReadI32();
                                        _val80 = new BoardOrderCost();
                                        _val80.Read(ip);
                                        // A duplicate key throws from Dictionary.Add and aborts
                                        // the read with Records partly filled.
                                        Records.Add(_key79, _val80);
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
                    // Runs after both decoded and skipped fields, before the next field header.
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
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("BoardOrderCostTable");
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
                        // The count written is Records.Count, and the loop writes exactly that
                        // many pairs.
                        op.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Records.Count));
                        foreach (int _iter81 in Records.Keys)
                        {
                            op.WriteI32(_iter81);
                            Records[_iter81].Write(op);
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
                // The finally block keeps op's depth count matched even when writing fails.
                op.DecrementRecursionDepth();
            }
        }

        private Isset __isset;
        private struct Isset {
            public bool Records;
        }
    }
}
