/*
 * Carries a result code and three optional lists of change records; each record is a nested struct
 * that reads and writes itself. Setters raise flags in the private Isset struct. Write emits the
 * result when it is flagged, and each list only when it is flagged, non-null and non-empty,
 * followed by a stop marker. Read rebuilds each list it finds as a new List that holds one new
 * element per entry, and stops at the stop marker.
 */
namespace QuavaRix
{
    /// <summary>
    /// Also derives from AckBase, but Read and Write here handle only the four fields declared in
    /// this class.
    /// </summary>
    public class SpecialtyMakerAddAck : AckBase, Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
        private SpecialtyResult _Result;
        /// <summary>
        /// The setters store the given list reference itself, so changes made to that list after
        /// assignment appear in the next Write.
        /// </summary>
        private System.Collections.Generic.List<SpecialtyChangeBase> _SpecialtyChangeList;
        private System.Collections.Generic.List<SpecialtyMakerChangeBase> _SpecialtyMakerChangeList;
        private System.Collections.Generic.List<FieldPointChangeBase> _FieldPointChangeList;

        
        public SpecialtyResult Result
        {
            get {
                return _Result;
            }
            set {
                __isset.Result = true;
                this._Result = value;
            }
        }
    
        public System.Collections.Generic.List<SpecialtyChangeBase> SpecialtyChangeList
        {
            get {
                return _SpecialtyChangeList;
            }
            set {
                __isset.SpecialtyChangeList = true;
                this._SpecialtyChangeList = value;
            }
        }
    
        public System.Collections.Generic.List<SpecialtyMakerChangeBase> SpecialtyMakerChangeList
        {
            get {
                return _SpecialtyMakerChangeList;
            }
            set {
                __isset.SpecialtyMakerChangeList = true;
                this._SpecialtyMakerChangeList = value;
            }
        }
    
        public System.Collections.Generic.List<FieldPointChangeBase> FieldPointChangeList
        {
            get {
                return _FieldPointChangeList;
            }
            set {
                __isset.FieldPointChangeList = true;
                this._FieldPointChangeList = value;
            }
        }


        /// <summary>
        /// Flags raised by the setters; Write also checks each list for null and emptiness, so a
        /// flag alone does not put a list on the wire.
        /// </summary>
        private Isset __isset;
        private struct Isset {
            public bool Result;
            public bool SpecialtyChangeList;
            public bool SpecialtyMakerChangeList;
            public bool FieldPointChangeList;
        }

        /// <summary>
        /// Replaces each list found in the stream with a newly built one; a list field absent from
        /// the stream keeps its current value, which may be null.
        /// </summary>
        public void Read (Thrift.Protocol.TProtocol iprot)
        {
            iprot.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TField field;
                iprot.ReadStructBegin();
                while (true)
                {
                    field = iprot.ReadFieldBegin();
                    if (field.Type == Thrift.Protocol.TType.Stop) { 
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == Thrift.Protocol.TType.I32) {
                                // The integer is cast to SpecialtyResult without range checking,
                                // so values the enum does not define are kept as they are.
                                Result = (SpecialtyResult)iprot.ReadI32();
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 2:
                            if (field.Type == Thrift.Protocol.TType.List) {
                                {
                                    // A new list is created before the header is read, so when
                                    // field 2 appears twice, the earlier entries are discarded
                                    // rather than appended to.
                                    SpecialtyChangeList = new System.Collections.Generic.List<SpecialtyChangeBase>();
                                    Thrift.Protocol.TList _list9 = iprot.ReadListBegin();
                                    // The element count comes from the list header; a count of 0
                                    // yields an empty, non-null list, and the field is still
                                    // flagged.
                                    for( int _i10 = 0; _i10 < _list9.Count; ++_i10)
                                    {
                                        QuavaRix.SpecialtyChangeBase _elem11;
                                        // Each element is a fresh SpecialtyChangeBase that
                                        // consumes its own nested struct from the stream.
                                        _elem11 = new QuavaRix.SpecialtyChangeBase();
                                        _elem11.Read(iprot);
                                        SpecialtyChangeList.Add(_elem11);
                                    }
                                    iprot.ReadListEnd();
                                }
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 3:
                            if (field.Type == Thrift.Protocol.TType.List) {
                                {
                                    // The property holds the new list before any element is read,
                                    // so if an element's Read throws, SpecialtyMakerChangeList is
                                    // left partly filled.
                                    SpecialtyMakerChangeList = new System.Collections.Generic.List<SpecialtyMakerChangeBase>();
                                    Thrift.Protocol.TList _list12 = iprot.ReadListBegin();
                                    for( int _i13 = 0; _i13 < _list12.Count; ++_i13)
                                    {
                                        QuavaRix.SpecialtyMakerChangeBase _elem14;
                                        _elem14 = new QuavaRix.SpecialtyMakerChangeBase();
                                        _elem14.Read(iprot);
                                        SpecialtyMakerChangeList.Add(_elem14);
                                    }
                                    iprot.ReadListEnd();
                                }
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 4:
                            if (field.Type == Thrift.Protocol.TType.List) {
                                {
                                    // Same steps as fields 2 and 3; each list is built
                                    // independently, so the three lists may have different
                                    // lengths.
                                    FieldPointChangeList = new System.Collections.Generic.List<FieldPointChangeBase>();
                                    Thrift.Protocol.TList _list15 = iprot.ReadListBegin();
                                    for( int _i16 = 0; _i16 < _list15.Count; ++_i16)
                                    {
                                        QuavaRix.FieldPointChangeBase _elem17;
                                        _elem17 = new QuavaRix.FieldPointChangeBase();
                                        _elem17.Read(iprot);
                                        FieldPointChangeList.Add(_elem17);
                                    }
                                    iprot.ReadListEnd();
                                }
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        // Unknown IDs are skipped, so extra fields from a wider sender do not stop
                        // the read.
                        default: 
                            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            break;
                    }
                    iprot.ReadFieldEnd();
                }
                iprot.ReadStructEnd();
            }
            finally
            {
                iprot.DecrementRecursionDepth();
            }
        }
        
        /// <summary>
        /// Writes the result first, then the three lists in ID order 2, 3 and 4, matching the IDs
        /// Read expects.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol oprot) {
            oprot.IncrementRecursionDepth();
            try
            {
                var struc = new Thrift.Protocol.TStruct("SpecialtyMakerAddAck");
                oprot.WriteStructBegin(struc);
                if (__isset.Result) {
                    var field = new Thrift.Protocol.TField();
                    field.Name = "Result";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 1;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI32((int)Result);
                    oprot.WriteFieldEnd();
                }
                // Empty lists are left out entirely, so a reader sees the property as null (never
                // assigned) rather than as an empty list; code reading this struct must treat null
                // and empty alike.
                if (SpecialtyChangeList != null && __isset.SpecialtyChangeList && SpecialtyChangeList.Count != 0) {
                    var field = new Thrift.Protocol.TField();
                    field.Name = "SpecialtyChangeList";
                    field.Type = Thrift.Protocol.TType.List;
                    field.ID = 2;
                    oprot.WriteFieldBegin(field);
                    {
                        // The header declares Struct elements and the current Count; changing the
                        // list while the loop below runs makes its enumerator throw
                        // InvalidOperationException.
                        oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, SpecialtyChangeList.Count));
                        foreach (QuavaRix.SpecialtyChangeBase _iter18 in SpecialtyChangeList) {
                            // Every element must be non-null, because each one's Write is called
                            // directly.
                            _iter18.Write(oprot);
                        }
                        oprot.WriteListEnd();
                    }
                    oprot.WriteFieldEnd();
                }
                if (SpecialtyMakerChangeList != null && __isset.SpecialtyMakerChangeList && SpecialtyMakerChangeList.Count != 0) {
                    var field = new Thrift.Protocol.TField();
                    field.Name = "SpecialtyMakerChangeList";
                    field.Type = Thrift.Protocol.TType.List;
                    field.ID = 3;
                    oprot.WriteFieldBegin(field);
                    {
                        oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, SpecialtyMakerChangeList.Count));
                        foreach (QuavaRix.SpecialtyMakerChangeBase _iter19 in SpecialtyMakerChangeList) {
                            _iter19.Write(oprot);
                        }
                        oprot.WriteListEnd();
                    }
                    oprot.WriteFieldEnd();
                }
                // Same condition as the other lists: a flagged list with zero entries writes
                // nothing.
                if (FieldPointChangeList != null && __isset.FieldPointChangeList && FieldPointChangeList.Count != 0) {
                    var field = new Thrift.Protocol.TField();
                    field.Name = "FieldPointChangeList";
                    field.Type = Thrift.Protocol.TType.List;
                    field.ID = 4;
                    oprot.WriteFieldBegin(field);
                    {
                        oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, FieldPointChangeList.Count));
                        foreach (QuavaRix.FieldPointChangeBase _iter20 in FieldPointChangeList) {
                            _iter20.Write(oprot);
                        }
                        oprot.WriteListEnd();
                    }
                    oprot.WriteFieldEnd();
                }
                // Ends the field sequence that Read's loop stops on.
                oprot.WriteFieldStop();
                oprot.WriteStructEnd();
            }
            finally
            {
                // Balances the increment above whether or not a nested element Write throws.
                oprot.DecrementRecursionDepth();
            }
        }
    }
}
