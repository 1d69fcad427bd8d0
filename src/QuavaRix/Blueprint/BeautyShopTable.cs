/*
 * Wraps an int-keyed dictionary of BeautyShop entries so it can be written to and read from a
 * Thrift protocol as a one-field struct, with field ID 1 holding a map. Read and Write mirror each
 * other: a map header, then alternating I32 keys and nested BeautyShop structs, then map end,
 * field end and stop. The set flag turns on whenever Records is assigned, including from Read.
 * Together with a null check, it decides whether Write emits the field.
 */
using System;

namespace QuavaRix.Blueprint
{
    public class BeautyShopTable : Thrift.Protocol.TBase
    {
        public BeautyShopTable()
        {
        }

        /// <summary>
        /// A miss returns null rather than throwing, so callers test for null. The lookup requires
        /// a populated Records.
        /// </summary>
        public BeautyShop this[int key]
        {
            get
            {
                BeautyShop ret;
                return this.Records.TryGetValue(key, out ret) ? ret : null;
            }
        }

        private System.Collections.Generic.Dictionary<int, BeautyShop> _Records;

        /// <summary>
        /// ID為key
        ///ID為key
        /// </summary>
        public System.Collections.Generic.Dictionary<int, BeautyShop> Records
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
        /// The struct may carry fields in any order and in any number; the loop ends only at a Stop
        /// field.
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
                                    Records = new System.Collections.Generic.Dictionary<int, BeautyShop>();
                                    Thrift.Protocol.TMap _map25 = ip.ReadMapBegin();
                                    // With a header count of 2, two key/value pairs are consumed,
                                    // each an I32 followed by a nested BeautyShop.
                                    for( int _i26 = 0; _i26 < _map25.Count; ++_i26)
                                    {
                                        int _key27;
                                        BeautyShop _val28;
                                        _key27 = ip.ReadI32();
                                        _val28 = new BeautyShop();
                                        // The value reads its own fields from the same stream, so
                                        // it must finish exactly at its end for the next key to
                                        // line up.
                                        _val28.Read(ip);
                                        Records.Add(_key27, _val28);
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
                    // Closes every field, skipped ones included, matching the protocol's begin/end
                    // pairing.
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
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("BeautyShopTable");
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
                        // Keys come out in the dictionary's enumeration order, so the wire order
                        // is not guaranteed to be sorted by ID.
                        foreach (int _iter29 in Records.Keys)
                        {
                            op.WriteI32(_iter29);
                            Records[_iter29].Write(op);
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
                // Runs even when a value's Write throws, so the depth count on op returns to its
                // earlier level.
                op.DecrementRecursionDepth();
            }
        }

        private Isset __isset;
        private struct Isset {
            public bool Records;
        }
    }
}
