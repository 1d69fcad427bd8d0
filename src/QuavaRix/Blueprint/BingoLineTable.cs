/*
 * Maps int IDs to BingoLine records and converts that map to and from Thrift's struct encoding,
 * using a single field with ID 1 and type map. On the way in, each pair is an I32 key followed by
 * a BingoLine decoded by its own Read. On the way out, Write produces the same layout by walking
 * Records.Keys. Both directions wrap their work in a recursion-depth increment and a
 * finally-guarded decrement on the protocol object.
 */
using System;

namespace QuavaRix.Blueprint
{
    public class BingoLineTable : Thrift.Protocol.TBase
    {
        public BingoLineTable()
        {
        }

        /// <summary>
        /// A missing ID yields null, and TryGetValue avoids the exception that a plain dictionary
        /// index would raise.
        /// </summary>
        public BingoLine this[int key]
        {
            get
            {
                BingoLine ret;
                return this.Records.TryGetValue(key, out ret) ? ret : null;
            }
        }

        private System.Collections.Generic.Dictionary<int, BingoLine> _Records;

        /// <summary>
        /// ID為key
        ///ID為key
        /// </summary>
        public System.Collections.Generic.Dictionary<int, BingoLine> Records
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
        /// Expects ReadStructBegin to come first and ReadStructEnd only after the Stop field,
        /// matching the layout Write produces.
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
                            // A mismatched type for ID 1 is dropped rather than read as a map, so
                            // Records keeps its prior value.
                            if (field.Type == Thrift.Protocol.TType.Map) {
                                {
                                    // Because the map is replaced rather than cleared, a
                                    // dictionary obtained from an earlier Records is not altered
                                    // by this read.
                                    Records = new System.Collections.Generic.Dictionary<int, BingoLine>();
                                    Thrift.Protocol.TMap _map19 = ip.ReadMapBegin();
                                    for( int _i20 = 0; _i20 < _map19.Count; ++_i20)
                                    {
                                        int _key21;
                                        BingoLine _val22;
                                        _key21 = ip.ReadI32();
                                        _val22 = new BingoLine();
                                        _val22.Read(ip);
                                        // Two pairs with the same key, such as 12 and 12, make Add
                                        // throw, and the read stops partway.
                                        Records.Add(_key21, _val22);
                                    }
                                    ip.ReadMapEnd();
                                }
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        default: 
                            // Unknown field IDs are consumed by type, so the following field
                            // header is read at the right position.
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
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("BingoLineTable");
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
                        foreach (int _iter23 in Records.Keys)
                        {
                            op.WriteI32(_iter23);
                            // Each value writes its full struct right after its key, mirroring the
                            // Read loop.
                            Records[_iter23].Write(op);
                        }
                        op.WriteMapEnd();
                    }
                    op.WriteFieldEnd();
                }
                // Marks the end of the fields whether or not Records was written.
                op.WriteFieldStop();
                op.WriteStructEnd();
            }
            finally
            {
                op.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// Stays false until the Records setter runs, and Write needs it true.
        /// </summary>
        private Isset __isset;
        private struct Isset {
            public bool Records;
        }
    }
}
