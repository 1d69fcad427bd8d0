/*
 * Stores BoardOrderLevel rows by int ID and converts the set to and from a Thrift protocol stream
 * as a struct holding a single map, field ID 1. Read and Write follow the same layout, so data
 * written by one is read back by the other. That layout is a map header, alternating I32 keys and
 * nested BoardOrderLevel structs, then the end markers and Stop. The indexer gives null-on-miss
 * lookups over the same dictionary that the setter assigns and Read rebuilds.
 */
using System;

namespace QuavaRix.Blueprint
{
    public class BoardOrderLevelTable : Thrift.Protocol.TBase
    {
        public BoardOrderLevelTable()
        {
        }

        /// <summary>
        /// A key with no row returns null. Records must have been assigned or read first.
        /// </summary>
        public BoardOrderLevel this[int key]
        {
            get
            {
                BoardOrderLevel ret;
                return this.Records.TryGetValue(key, out ret) ? ret : null;
            }
        }

        private System.Collections.Generic.Dictionary<int, BoardOrderLevel> _Records;

        /// <summary>
        /// ID為key
        ///ID為key
        /// </summary>
        public System.Collections.Generic.Dictionary<int, BoardOrderLevel> Records
        {
            get
            {
                return _Records;
            }
            set
            {
                // The flag turns on for any assignment, so setting an empty dictionary still makes
                // Write emit an empty map.
                this.__isset.Records = true;
                this._Records = value;
            }
        }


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
                    // Every struct ends with a Stop field, which Write below always emits.
                    if (field.Type == Thrift.Protocol.TType.Stop) { 
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == Thrift.Protocol.TType.Map) {
                                {
                                    Records = new System.Collections.Generic.Dictionary<int, BoardOrderLevel>();
                                    Thrift.Protocol.TMap _map82 = ip.ReadMapBegin();
                                    for( int _i83 = 0; _i83 < _map82.Count; ++_i83)
                                    {
                                        int _key84;
                                        BoardOrderLevel _val85;
                                        // In each pair, the I32 key comes before its value,
                                        // matching the order Write uses.
                                        _key84 = ip.ReadI32();
                                        _val85 = new BoardOrderLevel();
                                        _val85.Read(ip);
                                        // A key repeated within one map makes Add throw. Across
                                        // two map fields, the later map replaces the earlier one.
                                        Records.Add(_key84, _val85);
                                    }
                                    ip.ReadMapEnd();
                                }
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        default: 
                            // Skips any field this table does not define, using its wire type to
                            // know how much to consume.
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
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("BoardOrderLevelTable");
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
                        // Iteration follows the dictionary's enumeration order, and each key is
                        // used to fetch its value for writing.
                        foreach (int _iter86 in Records.Keys)
                        {
                            op.WriteI32(_iter86);
                            // The nested Write emits the value's whole struct, so the reader must
                            // call the value's Read at this point.
                            Records[_iter86].Write(op);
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
