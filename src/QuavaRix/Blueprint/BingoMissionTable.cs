/*
 * Carries the BingoMission records of a table, keyed by int ID, through a Thrift protocol as a
 * struct with one map-typed field numbered 1. Read consumes fields until Stop, keeps only that map
 * and lets each BingoMission parse its own struct. Write produces the header, every key/value pair
 * and the closing markers in one pass. The dictionary and its set flag are the only state, and
 * both change only through the Records setter.
 */
using System;

namespace QuavaRix.Blueprint
{
    public class BingoMissionTable : Thrift.Protocol.TBase
    {
        public BingoMissionTable()
        {
        }

        /// <summary>
        /// Returns null for an unknown ID. Before Records is assigned or read, there is no map to
        /// search.
        /// </summary>
        public BingoMission this[int key]
        {
            get
            {
                BingoMission ret;
                return this.Records.TryGetValue(key, out ret) ? ret : null;
            }
        }

        private System.Collections.Generic.Dictionary<int, BingoMission> _Records;

        /// <summary>
        /// ID為key
        ///ID為key
        /// </summary>
        public System.Collections.Generic.Dictionary<int, BingoMission> Records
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
            // Counts this struct in the protocol's depth counter before any field is read.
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
                                    Records = new System.Collections.Generic.Dictionary<int, BingoMission>();
                                    // The header's count drives the loop below. With a count of 0,
                                    // no entries are read and the map end follows directly.
                                    Thrift.Protocol.TMap _map14 = ip.ReadMapBegin();
                                    for( int _i15 = 0; _i15 < _map14.Count; ++_i15)
                                    {
                                        int _key16;
                                        BingoMission _val17;
                                        // Keys are read as plain I32 values, so negative IDs and
                                        // zero are accepted like any other.
                                        _key16 = ip.ReadI32();
                                        _val17 = new BingoMission();
                                        _val17.Read(ip);
                                        // Add rejects a key that is already present with an
                                        // exception, which propagates out of Read after the
                                        // finally block runs.
                                        Records.Add(_key16, _val17);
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
                // Undoes the increment whether Read returns or throws.
                ip.DecrementRecursionDepth();
            }
        }

        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("BingoMissionTable");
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
                        // For example, a table of 5 missions writes a header of I32, Struct and 5,
                        // followed by five key/struct pairs.
                        op.WriteMapBegin(new Thrift.Protocol.TMap(Thrift.Protocol.TType.I32, Thrift.Protocol.TType.Struct, Records.Count));
                        foreach (int _iter18 in Records.Keys)
                        {
                            op.WriteI32(_iter18);
                            Records[_iter18].Write(op);
                        }
                        op.WriteMapEnd();
                    }
                    op.WriteFieldEnd();
                }
                // Ends the field list, so a reader's loop stops here.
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
