/*
 * Holds BoardOrder records keyed by int and serializes them through Thrift as a struct with one
 * map field, ID 1, from I32 keys to struct values. Read decodes fields until Stop, rebuilds
 * Records only for that field and leaves each value to BoardOrder.Read. Write emits the map when
 * Records is non-null and marked set, then always closes the struct. Each method brackets its work
 * with the protocol's recursion-depth increment and a decrement in finally.
 */
using System;

namespace QuavaRix.Blueprint
{
    public class BoardOrderTable : Thrift.Protocol.TBase
    {
        public BoardOrderTable()
        {
        }

        /// <summary>
        /// TryGetValue keeps a miss from throwing, so the result is null for an absent key. Records
        /// must hold a map.
        /// </summary>
        public BoardOrder this[int key]
        {
            get
            {
                BoardOrder ret;
                return this.Records.TryGetValue(key, out ret) ? ret : null;
            }
        }

        private System.Collections.Generic.Dictionary<int, BoardOrder> _Records;

        /// <summary>
        /// ID為key
        ///ID為key
        /// </summary>
        public System.Collections.Generic.Dictionary<int, BoardOrder> Records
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
            // Increments before parsing; the finally block below restores the depth if parsing
            // throws.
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
                            // A field with ID 1 but another wire type is not treated as the map;
                            // it is consumed and ignored.
                            if (field.Type == Thrift.Protocol.TType.Map) {
                                {
                                    Records = new System.Collections.Generic.Dictionary<int, BoardOrder>();
                                    Thrift.Protocol.TMap _map87 = ip.ReadMapBegin();
                                    // With a count of 0, the loop does nothing and Records remains
                                    // an empty dictionary.
                                    for( int _i88 = 0; _i88 < _map87.Count; ++_i88)
                                    {
                                        int _key89;
                                        BoardOrder _val90;
                                        _key89 = ip.ReadI32();
                                        _val90 = new BoardOrder();
                                        _val90.Read(ip);
                                        // Entries are added as they are read, and a duplicate key
                                        // throws an ArgumentException from Dictionary.Add.
                                        Records.Add(_key89, _val90);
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
                // The struct name is passed to WriteStructBegin, but Read matches fields by ID,
                // not by name.
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("BoardOrderTable");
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
                        // The count in the header must equal the number of pairs that follow,
                        // which is why it comes from Records.Count just before the loop.
                        op.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Records.Count));
                        foreach (int _iter91 in Records.Keys)
                        {
                            op.WriteI32(_iter91);
                            Records[_iter91].Write(op);
                        }
                        op.WriteMapEnd();
                    }
                    op.WriteFieldEnd();
                }
                // Written whether or not the map field was, so Read on the other side always
                // reaches its loop exit.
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
