/*
 * Stores AvatarPreference records keyed by AvatarPreferenceType and carries them over a Thrift
 * protocol as a struct whose only recognized field, ID 1, is a map. The enum keys travel as 32-bit
 * integers: Write casts each one to int and Read casts each integer back. Each value is encoded by
 * AvatarPreference's own Read and Write inside the map. Records is null until assigned or read,
 * and Write emits the map only when it is non-null and its set flag is up.
 */
using System;

namespace QuavaRix.Blueprint
{
    public class AvatarPreferenceTable : Thrift.Protocol.TBase
    {
        public AvatarPreferenceTable()
        {
        }

        /// <summary>
        /// Yields null when the preference type has no entry, but Records must already hold a map.
        /// </summary>
        public AvatarPreference this[AvatarPreferenceType key]
        {
            get
            {
                AvatarPreference ret;
                return this.Records.TryGetValue(key, out ret) ? ret : null;
            }
        }

        private System.Collections.Generic.Dictionary<AvatarPreferenceType, AvatarPreference> _Records;

        /// <summary>
        /// ID為key
        ///ID為key
        /// </summary>
        public System.Collections.Generic.Dictionary<AvatarPreferenceType, AvatarPreference> Records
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
        /// Loops field by field until Stop. Any ID other than 1, or ID 1 with a non-map type, is
        /// skipped so the stream stays aligned.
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
                                    Records = new System.Collections.Generic.Dictionary<AvatarPreferenceType, AvatarPreference>();
                                    Thrift.Protocol.TMap _map53 = ip.ReadMapBegin();
                                    for( int _i54 = 0; _i54 < _map53.Count; ++_i54)
                                    {
                                        AvatarPreferenceType _key55;
                                        AvatarPreference _val56;
                                        // The cast accepts any integer, so a value with no named
                                        // AvatarPreferenceType member still becomes a key and is
                                        // written back unchanged.
                                        _key55 = (AvatarPreferenceType)ip.ReadI32();
                                        _val56 = new AvatarPreference();
                                        _val56.Read(ip);
                                        // A key read twice makes Dictionary.Add throw, which ends
                                        // the read.
                                        Records.Add(_key55, _val56);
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
                // Runs on both normal exit and exceptions, which keeps the protocol's depth count
                // balanced with the increment above.
                ip.DecrementRecursionDepth();
            }
        }

        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AvatarPreferenceTable");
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
                        foreach (AvatarPreferenceType _iter57 in Records.Keys)
                        {
                            // For example, a key whose enum value is 4 is written as the integer
                            // 4, so a later Read recovers the same key.
                            op.WriteI32((int)_iter57);
                            Records[_iter57].Write(op);
                        }
                        op.WriteMapEnd();
                    }
                    op.WriteFieldEnd();
                }
                // Written even when Records was not, so the reader's field loop always finds its
                // end.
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
