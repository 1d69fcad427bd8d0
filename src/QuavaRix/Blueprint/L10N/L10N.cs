/*
 * Serializes eleven keyed lookup tables to and from a Thrift protocol stream. Each table wraps one
 * dictionary that travels as struct field 1: a map whose 32-bit integer keys point to nested
 * struct records. Read walks the incoming fields until the Stop marker, rebuilds the dictionary
 * from field 1 and skips every other field, and each record parses its own bytes from the same
 * stream. Write emits the dictionary back as field 1, but only when it has been assigned and is
 * non-null, then closes with Stop. A private Isset flag, raised by the Records setter, is the
 * state shared between assignment, reading and writing.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix.Blueprint.L10N
{
    /// <summary>
    /// Keeps Shellfish records keyed by an int id. The key is written as a Thrift I32 and each
    /// value as a nested struct, so every value in the dictionary must be non-null before Write
    /// runs.
    /// </summary>
    public class ShellfishTable : TBase
    {
        /// <summary>
        /// Backing store for Records. It stays null until the setter runs or until Read meets a
        /// map-typed field 1.
        /// </summary>
        private Dictionary<int, Shellfish> _Records;
        /// <summary>
        /// Records whether Records has been assigned. Write checks this flag together with a null
        /// check, so assigning null marks the field as set but still writes nothing.
        /// </summary>
        private Isset __isset;
        public Dictionary<int, Shellfish> Records
        {
            get
            {
                return _Records;
            }
            set
            {
                // The flag is raised before the value is stored, and nothing in this class ever
                // clears it, so once set it stays set for the life of the instance.
                __isset.Records = true;
                this._Records = value;
            }
        }

        /// <summary>
        /// Looks up a record by id and returns null for a missing key instead of throwing, so
        /// callers must null-check the result. Records itself must already be non-null; otherwise
        /// TryGetValue is called on null and throws NullReferenceException.
        /// </summary>
        public Shellfish this[int key]
        {
            get
            {
                Shellfish item;
                return Records.TryGetValue(key, out item) ? item : null;
            }
        }

        /// <summary>
        /// Fills Records from a struct on ip, which must be positioned at the start of that struct.
        /// Fields arrive as (type, id) headers until Stop, and only id 1 with type Map is
        /// understood.
        /// </summary>
        public void Read(TProtocol ip)
        {
            // Counts this nesting level so the protocol can enforce its recursion limit. The
            // finally block below undoes the count even when parsing throws.
            ip.IncrementRecursionDepth();
            try
            {
                TField field;
                ip.ReadStructBegin();
                // No field order is assumed: the loop accepts fields in any sequence and ends only
                // when it reads Stop.
                while (true)
                {
                    field = ip.ReadFieldBegin();
                    if (field.Type == TType.Stop)
                    {
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == TType.Map)
                            {
                                // A fresh dictionary replaces any earlier contents, so reading
                                // into a reused instance drops its old records, and a second field
                                // 1 in the same struct wins over the first. Assigning through the
                                // property also raises the flag, so a table that was read will
                                // write its map back out.
                                Records = new Dictionary<int, Shellfish>();
                                // Example: a map header with Count 2 makes the loop read key 7,
                                // then record a, then key 9, then record b, leaving {7: a, 9: b}.
                                TMap _map0 = ip.ReadMapBegin();
                                for (int _i1 = 0; _i1 < _map0.Count; ++_i1)
                                {
                                    int _key2;
                                    Shellfish _val3;
                                    _key2 = ip.ReadI32();
                                    _val3 = new Shellfish();
                                    // Each record consumes its own bytes from the same stream
                                    // before the next key is read, so keys and values must be read
                                    // strictly in this alternating order.
                                    _val3.Read(ip);
                                    // Add throws ArgumentException if the map repeats a key, which
                                    // aborts the whole Read; the depth counter is still restored
                                    // by the finally block.
                                    Records.Add(_key2, _val3);
                                }
                                ip.ReadMapEnd();
                            }
                            else
                            {
                                // A field 1 of any other type is skipped, and Records keeps
                                // whatever it held before this call, which is null on a new
                                // instance.
                                TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        default:
                            // Unknown field ids are skipped whole, so a stream carrying extra
                            // fields still parses.
                            TProtocolUtil.Skip(ip, field.Type);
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

        /// <summary>
        /// Emits field 1 whenever Records is set and non-null, even when it is empty, then always
        /// ends with a Stop field.
        /// </summary>
        public void Write(TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                TStruct struc = new TStruct("ShellfishTable");
                op.WriteStructBegin(struc);
                if (__isset.Records && (Records != null))
                {
                    {
                        TField field = new TField();
                        field.Name = "Records";
                        field.Type = TType.Map;
                        field.ID = 1;
                        op.WriteFieldBegin(field);
                        // The map header declares I32 keys, struct values and the entry count up
                        // front. Example: {7: a, 9: b} gives the header (I32, Struct, 2), followed
                        // by 7, a, 9, b.
                        op.WriteMapBegin(new TMap(TType.I32, TType.Struct, Records.Count));
                        // Entries go out in the dictionary's enumeration order, and each value is
                        // fetched again by its key.
                        foreach (int _iter4 in Records.Keys)
                        {
                            op.WriteI32(_iter4);
                            Records[_iter4].Write(op);
                        }
                        op.WriteMapEnd();
                        op.WriteFieldEnd();
                    }
                }
                // Stop is written unconditionally, so an instance with nothing set still produces
                // a valid empty struct.
                op.WriteFieldStop();
                op.WriteStructEnd();
            }
            finally
            {
                op.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// Holds the per-field presence flags. As a struct field it starts out all false, so a
        /// newly built table reports Records as unset.
        /// </summary>
        private struct Isset
        {
            public bool Records;
        }
    }

    /// <summary>
    /// Has the same layout as the int-keyed tables, except that the map key is the PushStringType
    /// enum, carried on the wire as its int value.
    /// </summary>
    public class PushStringTable : TBase
    {
        /// <summary>
        /// Backing store whose keys are enum values, compared by their underlying number.
        /// </summary>
        private Dictionary<PushStringType, PushString> _Records;
        private Isset __isset;
        public Dictionary<PushStringType, PushString> Records
        {
            get
            {
                return _Records;
            }
            set
            {
                __isset.Records = true;
                this._Records = value;
            }
        }

        /// <summary>
        /// Enum-keyed lookup. A key with no entry yields null, and a null Records makes this throw
        /// NullReferenceException.
        /// </summary>
        public PushString this[PushStringType key]
        {
            get
            {
                PushString item;
                return Records.TryGetValue(key, out item) ? item : null;
            }
        }

        /// <summary>
        /// Parses a struct on ip. Field 1, when typed Map, becomes a new enum-keyed dictionary;
        /// every other field is skipped.
        /// </summary>
        public void Read(TProtocol ip)
        {
            ip.IncrementRecursionDepth();
            try
            {
                TField field;
                ip.ReadStructBegin();
                while (true)
                {
                    field = ip.ReadFieldBegin();
                    if (field.Type == TType.Stop)
                    {
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == TType.Map)
                            {
                                // Replaces whatever Records held and marks it as set, so a read
                                // never merges with earlier contents.
                                Records = new Dictionary<PushStringType, PushString>();
                                TMap _map27 = ip.ReadMapBegin();
                                for (int _i28 = 0; _i28 < _map27.Count; ++_i28)
                                {
                                    PushStringType _key29;
                                    PushString _val30;
                                    // The cast from int does not check the value against the
                                    // enum's declared members. An unknown number from the stream
                                    // is stored as an enum value that has no name.
                                    _key29 = (PushStringType)ip.ReadI32();
                                    _val30 = new PushString();
                                    _val30.Read(ip);
                                    // Two entries with the same int key collide here, and Add
                                    // throws ArgumentException.
                                    Records.Add(_key29, _val30);
                                }
                                ip.ReadMapEnd();
                            }
                            else
                            {
                                // A field 1 of the wrong type is skipped and leaves Records
                                // untouched.
                                TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        default:
                            TProtocolUtil.Skip(ip, field.Type);
                            break;
                    }
                    ip.ReadFieldEnd();
                }
                ip.ReadStructEnd();
            }
            finally
            {
                // Balances the increment made at entry, whether Read finishes or throws.
                ip.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// Mirrors Read: writes one map field keyed by the enum's int value, then Stop.
        /// </summary>
        public void Write(TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                TStruct struc = new TStruct("PushStringTable");
                op.WriteStructBegin(struc);
                // Set and non-null are both required before field 1 is written; an empty map is
                // written, so a reader gets an empty map back.
                if (__isset.Records && (Records != null))
                {
                    {
                        TField field = new TField();
                        field.Name = "Records";
                        field.Type = TType.Map;
                        field.ID = 1;
                        op.WriteFieldBegin(field);
                        // The header count is taken from the dictionary before the loop runs.
                        // Changing the dictionary during the loop makes its enumerator throw
                        // InvalidOperationException.
                        op.WriteMapBegin(new TMap(TType.I32, TType.Struct, Records.Count));
                        foreach (PushStringType _iter33 in Records.Keys)
                        {
                            // Each key is written as its int value, which Read casts back to the
                            // same enum key.
                            op.WriteI32((int)_iter33);
                            Records[_iter33].Write(op);
                        }
                        op.WriteMapEnd();
                        op.WriteFieldEnd();
                    }
                }
                op.WriteFieldStop();
                op.WriteStructEnd();
            }
            finally
            {
                op.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// Presence flag for field 1; it stays false until the Records setter runs.
        /// </summary>
        private struct Isset
        {
            public bool Records;
        }
    }

    /// <summary>
    /// Int-keyed table of AttendanceEvent records. It is wire-compatible with any struct whose
    /// field 1 is a map from I32 to struct.
    /// </summary>
    public class AttendanceEventTable : TBase
    {
        private Dictionary<int, AttendanceEvent> _Records;
        private Isset __isset;
        /// <summary>
        /// Assigning any value, including null or an empty dictionary, marks the field as set.
        /// </summary>
        public Dictionary<int, AttendanceEvent> Records
        {
            get
            {
                return _Records;
            }
            set
            {
                __isset.Records = true;
                this._Records = value;
            }
        }

        /// <summary>
        /// Returns null for an id with no entry. Indexing before Records exists throws.
        /// </summary>
        public AttendanceEvent this[int key]
        {
            get
            {
                AttendanceEvent item;
                return Records.TryGetValue(key, out item) ? item : null;
            }
        }

        /// <summary>
        /// Rebuilds Records only from a map-typed field 1. If the stream has no such field, Records
        /// keeps its prior value and its set flag.
        /// </summary>
        public void Read(TProtocol ip)
        {
            ip.IncrementRecursionDepth();
            try
            {
                TField field;
                ip.ReadStructBegin();
                while (true)
                {
                    field = ip.ReadFieldBegin();
                    if (field.Type == TType.Stop)
                    {
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == TType.Map)
                            {
                                Records = new Dictionary<int, AttendanceEvent>();
                                TMap _map36 = ip.ReadMapBegin();
                                // A Count of 0 runs the loop zero times and leaves an empty
                                // dictionary that is still marked set, so it is written back as an
                                // empty map.
                                for (int _i37 = 0; _i37 < _map36.Count; ++_i37)
                                {
                                    int _key38;
                                    AttendanceEvent _val39;
                                    _key38 = ip.ReadI32();
                                    _val39 = new AttendanceEvent();
                                    // The record reads its own struct from ip, so the stream must
                                    // be positioned right after the key.
                                    _val39.Read(ip);
                                    Records.Add(_key38, _val39);
                                }
                                ip.ReadMapEnd();
                            }
                            else
                            {
                                TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        default:
                            TProtocolUtil.Skip(ip, field.Type);
                            break;
                    }
                    // Each field, whether handled or skipped, is closed before the next header is
                    // read.
                    ip.ReadFieldEnd();
                }
                ip.ReadStructEnd();
            }
            finally
            {
                ip.DecrementRecursionDepth();
            }
        }

        public void Write(TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                TStruct struc = new TStruct("AttendanceEventTable");
                op.WriteStructBegin(struc);
                // Nothing is written for an unset or null Records; only the Stop marker is
                // emitted. An empty one is written, so a reader gets an empty map back.
                if (__isset.Records && (Records != null))
                {
                    {
                        TField field = new TField();
                        field.Name = "Records";
                        field.Type = TType.Map;
                        field.ID = 1;
                        op.WriteFieldBegin(field);
                        op.WriteMapBegin(new TMap(TType.I32, TType.Struct, Records.Count));
                        // Keys are written as I32, matching the header declared just above.
                        foreach (int _iter42 in Records.Keys)
                        {
                            op.WriteI32(_iter42);
                            // The value follows its key, which is the order Read consumes them in.
                            Records[_iter42].Write(op);
                        }
                        op.WriteMapEnd();
                        op.WriteFieldEnd();
                    }
                }
                op.WriteFieldStop();
                op.WriteStructEnd();
            }
            finally
            {
                op.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// Created zero-initialized along with the instance, so the flag starts false.
        /// </summary>
        private struct Isset
        {
            public bool Records;
        }
    }

    /// <summary>
    /// Holds AttendanceComebackEvent records by int id, with the same Read and Write shape as the
    /// other tables.
    /// </summary>
    public class AttendanceComebackEventTable : TBase
    {
        /// <summary>
        /// Stays null until it is assigned or read.
        /// </summary>
        private Dictionary<int, AttendanceComebackEvent> _Records;
        private Isset __isset;
        public Dictionary<int, AttendanceComebackEvent> Records
        {
            get
            {
                return _Records;
            }
            set
            {
                __isset.Records = true;
                this._Records = value;
            }
        }

        /// <summary>
        /// A stored null value and a missing key both come back from this lookup as null.
        /// </summary>
        public AttendanceComebackEvent this[int key]
        {
            get
            {
                AttendanceComebackEvent item;
                return Records.TryGetValue(key, out item) ? item : null;
            }
        }

        /// <summary>
        /// Reads one table struct. Exceptions from the protocol or from a record's Read propagate
        /// to the caller after the depth counter is restored.
        /// </summary>
        public void Read(TProtocol ip)
        {
            ip.IncrementRecursionDepth();
            try
            {
                TField field;
                ip.ReadStructBegin();
                while (true)
                {
                    field = ip.ReadFieldBegin();
                    if (field.Type == TType.Stop)
                    {
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == TType.Map)
                            {
                                // The dictionary is assigned before the map header is read. If
                                // reading fails midway, Records is left holding the entries read
                                // so far.
                                Records = new Dictionary<int, AttendanceComebackEvent>();
                                TMap _map50 = ip.ReadMapBegin();
                                // The loop trusts the header count and reads exactly that many key
                                // and record pairs.
                                for (int _i51 = 0; _i51 < _map50.Count; ++_i51)
                                {
                                    int _key52;
                                    AttendanceComebackEvent _val53;
                                    _key52 = ip.ReadI32();
                                    _val53 = new AttendanceComebackEvent();
                                    _val53.Read(ip);
                                    Records.Add(_key52, _val53);
                                }
                                ip.ReadMapEnd();
                            }
                            else
                            {
                                TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        default:
                            TProtocolUtil.Skip(ip, field.Type);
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

        /// <summary>
        /// Writes field 1 only when it is set and non-null, then writes Stop.
        /// </summary>
        public void Write(TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                TStruct struc = new TStruct("AttendanceComebackEventTable");
                op.WriteStructBegin(struc);
                // A table filled by Read passes this check, because Read assigns through the
                // setter.
                if (__isset.Records && (Records != null))
                {
                    {
                        TField field = new TField();
                        field.Name = "Records";
                        field.Type = TType.Map;
                        field.ID = 1;
                        op.WriteFieldBegin(field);
                        op.WriteMapBegin(new TMap(TType.I32, TType.Struct, Records.Count));
                        foreach (int _iter56 in Records.Keys)
                        {
                            op.WriteI32(_iter56);
                            // A null record here throws NullReferenceException after part of the
                            // map has already been written to op.
                            Records[_iter56].Write(op);
                        }
                        op.WriteMapEnd();
                        op.WriteFieldEnd();
                    }
                }
                op.WriteFieldStop();
                op.WriteStructEnd();
            }
            finally
            {
                op.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// Presence flag; only the Records setter sets it.
        /// </summary>
        private struct Isset
        {
            public bool Records;
        }
    }

    /// <summary>
    /// Table of BannerEvent records keyed by int id.
    /// </summary>
    public class BannerEventTable : TBase
    {
        private Dictionary<int, BannerEvent> _Records;
        private Isset __isset;
        /// <summary>
        /// Returns the stored dictionary itself, so changes a caller makes through it show up in
        /// the next Write.
        /// </summary>
        public Dictionary<int, BannerEvent> Records
        {
            get
            {
                return _Records;
            }
            set
            {
                __isset.Records = true;
                this._Records = value;
            }
        }

        /// <summary>
        /// A missing key gives null, and a null Records throws.
        /// </summary>
        public BannerEvent this[int key]
        {
            get
            {
                BannerEvent item;
                return Records.TryGetValue(key, out item) ? item : null;
            }
        }

        /// <summary>
        /// The loop ends only when ReadFieldBegin reports Stop.
        /// </summary>
        public void Read(TProtocol ip)
        {
            ip.IncrementRecursionDepth();
            try
            {
                TField field;
                ip.ReadStructBegin();
                while (true)
                {
                    field = ip.ReadFieldBegin();
                    if (field.Type == TType.Stop)
                    {
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == TType.Map)
                            {
                                // Replaces any earlier dictionary and raises the set flag.
                                Records = new Dictionary<int, BannerEvent>();
                                TMap _map64 = ip.ReadMapBegin();
                                for (int _i65 = 0; _i65 < _map64.Count; ++_i65)
                                {
                                    int _key66;
                                    BannerEvent _val67;
                                    _key66 = ip.ReadI32();
                                    _val67 = new BannerEvent();
                                    _val67.Read(ip);
                                    // A repeated key in the stream makes Add throw
                                    // ArgumentException.
                                    Records.Add(_key66, _val67);
                                }
                                ip.ReadMapEnd();
                            }
                            else
                            {
                                // A non-map field 1 is skipped, and the table keeps its previous
                                // state.
                                TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        default:
                            TProtocolUtil.Skip(ip, field.Type);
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

        /// <summary>
        /// Writes struct begin, then the optional field 1 with its map, then Stop, then struct end.
        /// A reader relies on Stop to leave its field loop.
        /// </summary>
        public void Write(TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                TStruct struc = new TStruct("BannerEventTable");
                op.WriteStructBegin(struc);
                if (__isset.Records && (Records != null))
                {
                    {
                        TField field = new TField();
                        field.Name = "Records";
                        field.Type = TType.Map;
                        field.ID = 1;
                        op.WriteFieldBegin(field);
                        op.WriteMapBegin(new TMap(TType.I32, TType.Struct, Records.Count));
                        // Each key is looked up again to fetch its record; no value may be null.
                        foreach (int _iter70 in Records.Keys)
                        {
                            op.WriteI32(_iter70);
                            Records[_iter70].Write(op);
                        }
                        op.WriteMapEnd();
                        op.WriteFieldEnd();
                    }
                }
                op.WriteFieldStop();
                op.WriteStructEnd();
            }
            finally
            {
                // Runs even if a record's Write throws, keeping the protocol's depth count
                // balanced for later calls.
                op.DecrementRecursionDepth();
            }
        }

        private struct Isset
        {
            public bool Records;
        }
    }

    /// <summary>
    /// Table of GoalAchieveEvent records keyed by int id.
    /// </summary>
    public class GoalAchieveEventTable : TBase
    {
        private Dictionary<int, GoalAchieveEvent> _Records;
        private Isset __isset;
        /// <summary>
        /// The setter raises the presence flag even for null, but Write still requires a non-null
        /// value before it emits the field.
        /// </summary>
        public Dictionary<int, GoalAchieveEvent> Records
        {
            get
            {
                return _Records;
            }
            set
            {
                __isset.Records = true;
                this._Records = value;
            }
        }

        /// <summary>
        /// Null for an unknown id. Records must be non-null before this is used.
        /// </summary>
        public GoalAchieveEvent this[int key]
        {
            get
            {
                GoalAchieveEvent item;
                return Records.TryGetValue(key, out item) ? item : null;
            }
        }

        /// <summary>
        /// Replaces Records from a map-typed field 1 and skips everything else until Stop.
        /// </summary>
        public void Read(TProtocol ip)
        {
            ip.IncrementRecursionDepth();
            try
            {
                TField field;
                ip.ReadStructBegin();
                while (true)
                {
                    field = ip.ReadFieldBegin();
                    if (field.Type == TType.Stop)
                    {
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == TType.Map)
                            {
                                // A later field 1 in the same struct would discard this dictionary
                                // and start over.
                                Records = new Dictionary<int, GoalAchieveEvent>();
                                TMap _map78 = ip.ReadMapBegin();
                                for (int _i79 = 0; _i79 < _map78.Count; ++_i79)
                                {
                                    int _key80;
                                    GoalAchieveEvent _val81;
                                    // Example: for the pair (12, record), 12 is read here as I32
                                    // and the record is parsed next.
                                    _key80 = ip.ReadI32();
                                    _val81 = new GoalAchieveEvent();
                                    _val81.Read(ip);
                                    Records.Add(_key80, _val81);
                                }
                                ip.ReadMapEnd();
                            }
                            else
                            {
                                // A field 1 carrying a non-map type is skipped instead of failing.
                                TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        default:
                            TProtocolUtil.Skip(ip, field.Type);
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

        /// <summary>
        /// Emits the map as field 1 when it is present, and always ends the struct with Stop.
        /// </summary>
        public void Write(TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                TStruct struc = new TStruct("GoalAchieveEventTable");
                op.WriteStructBegin(struc);
                if (__isset.Records && (Records != null))
                {
                    {
                        TField field = new TField();
                        field.Name = "Records";
                        field.Type = TType.Map;
                        field.ID = 1;
                        op.WriteFieldBegin(field);
                        // Example: an empty but set dictionary writes the header (I32, Struct, 0)
                        // and no pairs.
                        op.WriteMapBegin(new TMap(TType.I32, TType.Struct, Records.Count));
                        foreach (int _iter84 in Records.Keys)
                        {
                            op.WriteI32(_iter84);
                            Records[_iter84].Write(op);
                        }
                        op.WriteMapEnd();
                        op.WriteFieldEnd();
                    }
                }
                op.WriteFieldStop();
                op.WriteStructEnd();
            }
            finally
            {
                op.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// Starts false; the Records setter is the only place that sets it.
        /// </summary>
        private struct Isset
        {
            public bool Records;
        }
    }

    /// <summary>
    /// Table of GoalItemEvent records keyed by int id.
    /// </summary>
    public class GoalItemEventTable : TBase
    {
        private Dictionary<int, GoalItemEvent> _Records;
        private Isset __isset;
        /// <summary>
        /// Read assigns through this property too, so both assigning and reading mark the field as
        /// present.
        /// </summary>
        public Dictionary<int, GoalItemEvent> Records
        {
            get
            {
                return _Records;
            }
            set
            {
                __isset.Records = true;
                this._Records = value;
            }
        }

        /// <summary>
        /// Null when the id is absent. Throws if Records was never set.
        /// </summary>
        public GoalItemEvent this[int key]
        {
            get
            {
                GoalItemEvent item;
                return Records.TryGetValue(key, out item) ? item : null;
            }
        }

        /// <summary>
        /// Parses a struct from ip into a fresh dictionary when field 1 is a map.
        /// </summary>
        public void Read(TProtocol ip)
        {
            ip.IncrementRecursionDepth();
            try
            {
                TField field;
                ip.ReadStructBegin();
                while (true)
                {
                    field = ip.ReadFieldBegin();
                    if (field.Type == TType.Stop)
                    {
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == TType.Map)
                            {
                                // Built new on each field 1, so earlier contents are never merged
                                // in.
                                Records = new Dictionary<int, GoalItemEvent>();
                                TMap _map92 = ip.ReadMapBegin();
                                for (int _i93 = 0; _i93 < _map92.Count; ++_i93)
                                {
                                    int _key94;
                                    GoalItemEvent _val95;
                                    _key94 = ip.ReadI32();
                                    _val95 = new GoalItemEvent();
                                    // Each GoalItemEvent consumes exactly its own struct before
                                    // the loop reads the next key.
                                    _val95.Read(ip);
                                    Records.Add(_key94, _val95);
                                }
                                ip.ReadMapEnd();
                            }
                            else
                            {
                                // Leaves Records as it was when field 1 has an unexpected type.
                                TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        default:
                            // Unknown fields are skipped along with all their nested content.
                            TProtocolUtil.Skip(ip, field.Type);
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

        /// <summary>
        /// Writes field 1 as an I32-to-struct map when it is set and non-null, then writes Stop.
        /// </summary>
        public void Write(TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                TStruct struc = new TStruct("GoalItemEventTable");
                op.WriteStructBegin(struc);
                if (__isset.Records && (Records != null))
                {
                    {
                        TField field = new TField();
                        field.Name = "Records";
                        field.Type = TType.Map;
                        field.ID = 1;
                        op.WriteFieldBegin(field);
                        op.WriteMapBegin(new TMap(TType.I32, TType.Struct, Records.Count));
                        // Enumeration order decides the order on the wire, and Read does not
                        // depend on it.
                        foreach (int _iter98 in Records.Keys)
                        {
                            op.WriteI32(_iter98);
                            Records[_iter98].Write(op);
                        }
                        op.WriteMapEnd();
                        op.WriteFieldEnd();
                    }
                }
                op.WriteFieldStop();
                op.WriteStructEnd();
            }
            finally
            {
                op.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// The flag defaults to false for each new table.
        /// </summary>
        private struct Isset
        {
            public bool Records;
        }
    }

    /// <summary>
    /// Table of MoneyAccumulationEvent records keyed by int id.
    /// </summary>
    public class MoneyAccumulationEventTable : TBase
    {
        private Dictionary<int, MoneyAccumulationEvent> _Records;
        private Isset __isset;
        /// <summary>
        /// Holds the live dictionary; no copy is made on get or set.
        /// </summary>
        public Dictionary<int, MoneyAccumulationEvent> Records
        {
            get
            {
                return _Records;
            }
            set
            {
                __isset.Records = true;
                this._Records = value;
            }
        }

        /// <summary>
        /// Returns null for a missing id, and null as well when the stored value is null.
        /// </summary>
        public MoneyAccumulationEvent this[int key]
        {
            get
            {
                MoneyAccumulationEvent item;
                return Records.TryGetValue(key, out item) ? item : null;
            }
        }

        /// <summary>
        /// Reads a table struct. Nothing is cleared if field 1 is absent, so Records keeps whatever
        /// it held before.
        /// </summary>
        public void Read(TProtocol ip)
        {
            ip.IncrementRecursionDepth();
            try
            {
                TField field;
                ip.ReadStructBegin();
                while (true)
                {
                    field = ip.ReadFieldBegin();
                    if (field.Type == TType.Stop)
                    {
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == TType.Map)
                            {
                                // Replaces earlier contents and sets the presence flag through the
                                // setter.
                                Records = new Dictionary<int, MoneyAccumulationEvent>();
                                TMap _map106 = ip.ReadMapBegin();
                                for (int _i107 = 0; _i107 < _map106.Count; ++_i107)
                                {
                                    int _key108;
                                    MoneyAccumulationEvent _val109;
                                    _key108 = ip.ReadI32();
                                    _val109 = new MoneyAccumulationEvent();
                                    _val109.Read(ip);
                                    // A duplicate key makes Add throw ArgumentException, leaving a
                                    // partly filled dictionary behind.
                                    Records.Add(_key108, _val109);
                                }
                                ip.ReadMapEnd();
                            }
                            else
                            {
                                TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        default:
                            TProtocolUtil.Skip(ip, field.Type);
                            break;
                    }
                    ip.ReadFieldEnd();
                }
                // Called only after the Stop field has ended the loop.
                ip.ReadStructEnd();
            }
            finally
            {
                ip.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// Emits field 1 when it is set and non-null, then closes the struct.
        /// </summary>
        public void Write(TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                TStruct struc = new TStruct("MoneyAccumulationEventTable");
                op.WriteStructBegin(struc);
                if (__isset.Records && (Records != null))
                {
                    {
                        TField field = new TField();
                        field.Name = "Records";
                        field.Type = TType.Map;
                        field.ID = 1;
                        op.WriteFieldBegin(field);
                        // The count in the header must equal the number of pairs written, and it
                        // is taken from Records.Count.
                        op.WriteMapBegin(new TMap(TType.I32, TType.Struct, Records.Count));
                        foreach (int _iter112 in Records.Keys)
                        {
                            op.WriteI32(_iter112);
                            Records[_iter112].Write(op);
                        }
                        op.WriteMapEnd();
                        op.WriteFieldEnd();
                    }
                }
                op.WriteFieldStop();
                op.WriteStructEnd();
            }
            finally
            {
                op.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// Presence flag for Records.
        /// </summary>
        private struct Isset
        {
            public bool Records;
        }
    }

    /// <summary>
    /// Table of PaymentFirstEvent records keyed by int id.
    /// </summary>
    public class PaymentFirstEventTable : TBase
    {
        private Dictionary<int, PaymentFirstEvent> _Records;
        private Isset __isset;
        /// <summary>
        /// Setting this property, or reading a map-typed field 1, marks the field present for
        /// Write.
        /// </summary>
        public Dictionary<int, PaymentFirstEvent> Records
        {
            get
            {
                return _Records;
            }
            set
            {
                __isset.Records = true;
                this._Records = value;
            }
        }

        /// <summary>
        /// Gives null for an unknown id. A null Records throws.
        /// </summary>
        public PaymentFirstEvent this[int key]
        {
            get
            {
                PaymentFirstEvent item;
                return Records.TryGetValue(key, out item) ? item : null;
            }
        }

        /// <summary>
        /// Rebuilds Records from field 1 when it is a map and skips all other fields until Stop.
        /// </summary>
        public void Read(TProtocol ip)
        {
            ip.IncrementRecursionDepth();
            try
            {
                TField field;
                ip.ReadStructBegin();
                while (true)
                {
                    field = ip.ReadFieldBegin();
                    if (field.Type == TType.Stop)
                    {
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == TType.Map)
                            {
                                // Example: a map header with Count 0 produces an empty dictionary
                                // that is still flagged as set.
                                Records = new Dictionary<int, PaymentFirstEvent>();
                                TMap _map120 = ip.ReadMapBegin();
                                for (int _i121 = 0; _i121 < _map120.Count; ++_i121)
                                {
                                    int _key122;
                                    PaymentFirstEvent _val123;
                                    _key122 = ip.ReadI32();
                                    _val123 = new PaymentFirstEvent();
                                    // The record parses its own struct body from the same stream.
                                    _val123.Read(ip);
                                    Records.Add(_key122, _val123);
                                }
                                ip.ReadMapEnd();
                            }
                            else
                            {
                                // A field 1 of any non-map type is skipped without changing
                                // Records.
                                TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        default:
                            TProtocolUtil.Skip(ip, field.Type);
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

        /// <summary>
        /// Writes field 1, then Stop.
        /// </summary>
        public void Write(TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                TStruct struc = new TStruct("PaymentFirstEventTable");
                op.WriteStructBegin(struc);
                if (__isset.Records && (Records != null))
                {
                    {
                        TField field = new TField();
                        field.Name = "Records";
                        field.Type = TType.Map;
                        field.ID = 1;
                        op.WriteFieldBegin(field);
                        op.WriteMapBegin(new TMap(TType.I32, TType.Struct, Records.Count));
                        foreach (int _iter126 in Records.Keys)
                        {
                            op.WriteI32(_iter126);
                            // Each key is written before its record, as Read expects.
                            Records[_iter126].Write(op);
                        }
                        op.WriteMapEnd();
                        op.WriteFieldEnd();
                    }
                }
                op.WriteFieldStop();
                op.WriteStructEnd();
            }
            finally
            {
                op.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// Presence flag, false until Records is assigned.
        /// </summary>
        private struct Isset
        {
            public bool Records;
        }
    }

    /// <summary>
    /// Table of SpecialItemEvent records keyed by int id.
    /// </summary>
    public class SpecialItemEventTable : TBase
    {
        private Dictionary<int, SpecialItemEvent> _Records;
        private Isset __isset;
        /// <summary>
        /// Assigning any value marks the field present, including an empty dictionary, which is
        /// then written as an empty map.
        /// </summary>
        public Dictionary<int, SpecialItemEvent> Records
        {
            get
            {
                return _Records;
            }
            set
            {
                __isset.Records = true;
                this._Records = value;
            }
        }

        /// <summary>
        /// Returns null for an id that is not in the table. Requires a non-null Records.
        /// </summary>
        public SpecialItemEvent this[int key]
        {
            get
            {
                SpecialItemEvent item;
                return Records.TryGetValue(key, out item) ? item : null;
            }
        }

        /// <summary>
        /// Parses one table struct from ip, reading only a map-typed field 1.
        /// </summary>
        public void Read(TProtocol ip)
        {
            ip.IncrementRecursionDepth();
            try
            {
                TField field;
                ip.ReadStructBegin();
                while (true)
                {
                    field = ip.ReadFieldBegin();
                    if (field.Type == TType.Stop)
                    {
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == TType.Map)
                            {
                                // Replaces any earlier dictionary on each map-typed field 1.
                                Records = new Dictionary<int, SpecialItemEvent>();
                                TMap _map134 = ip.ReadMapBegin();
                                for (int _i135 = 0; _i135 < _map134.Count; ++_i135)
                                {
                                    int _key136;
                                    SpecialItemEvent _val137;
                                    _key136 = ip.ReadI32();
                                    _val137 = new SpecialItemEvent();
                                    _val137.Read(ip);
                                    // Throws ArgumentException on a repeated key.
                                    Records.Add(_key136, _val137);
                                }
                                ip.ReadMapEnd();
                            }
                            else
                            {
                                TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        default:
                            // Skips unknown fields so the struct can carry extras.
                            TProtocolUtil.Skip(ip, field.Type);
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

        /// <summary>
        /// Writes field 1 when it is set and non-null, then writes Stop unconditionally.
        /// </summary>
        public void Write(TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                TStruct struc = new TStruct("SpecialItemEventTable");
                op.WriteStructBegin(struc);
                if (__isset.Records && (Records != null))
                {
                    {
                        TField field = new TField();
                        field.Name = "Records";
                        field.Type = TType.Map;
                        field.ID = 1;
                        op.WriteFieldBegin(field);
                        op.WriteMapBegin(new TMap(TType.I32, TType.Struct, Records.Count));
                        foreach (int _iter140 in Records.Keys)
                        {
                            op.WriteI32(_iter140);
                            // Throws NullReferenceException if a stored record is null, after the
                            // earlier pairs have already been written.
                            Records[_iter140].Write(op);
                        }
                        op.WriteMapEnd();
                        op.WriteFieldEnd();
                    }
                }
                op.WriteFieldStop();
                op.WriteStructEnd();
            }
            finally
            {
                op.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// Defaults to false for each new table.
        /// </summary>
        private struct Isset
        {
            public bool Records;
        }
    }

    /// <summary>
    /// Table of FurnitureCollection records keyed by int id.
    /// </summary>
    public class FurnitureCollectionTable : TBase
    {
        private Dictionary<int, FurnitureCollection> _Records;
        private Isset __isset;
        /// <summary>
        /// Read and callers both assign through this setter, so either one raises the presence
        /// flag.
        /// </summary>
        public Dictionary<int, FurnitureCollection> Records
        {
            get
            {
                return _Records;
            }
            set
            {
                __isset.Records = true;
                this._Records = value;
            }
        }

        /// <summary>
        /// Null for a missing id. Records must already be non-null.
        /// </summary>
        public FurnitureCollection this[int key]
        {
            get
            {
                FurnitureCollection item;
                return Records.TryGetValue(key, out item) ? item : null;
            }
        }

        /// <summary>
        /// Reads field 1 as a map into a new dictionary and skips everything else until Stop.
        /// </summary>
        public void Read(TProtocol ip)
        {
            ip.IncrementRecursionDepth();
            try
            {
                TField field;
                ip.ReadStructBegin();
                while (true)
                {
                    field = ip.ReadFieldBegin();
                    if (field.Type == TType.Stop)
                    {
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == TType.Map)
                            {
                                // Discards anything held before, then fills the new dictionary
                                // entry by entry.
                                Records = new Dictionary<int, FurnitureCollection>();
                                TMap _map148 = ip.ReadMapBegin();
                                for (int _i149 = 0; _i149 < _map148.Count; ++_i149)
                                {
                                    int _key150;
                                    FurnitureCollection _val151;
                                    _key150 = ip.ReadI32();
                                    _val151 = new FurnitureCollection();
                                    _val151.Read(ip);
                                    // A duplicate key from the stream makes Add throw
                                    // ArgumentException.
                                    Records.Add(_key150, _val151);
                                }
                                ip.ReadMapEnd();
                            }
                            else
                            {
                                TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        default:
                            TProtocolUtil.Skip(ip, field.Type);
                            break;
                    }
                    ip.ReadFieldEnd();
                }
                ip.ReadStructEnd();
            }
            finally
            {
                // Restores the depth count on every exit from Read.
                ip.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// Writes the map as field 1 when it is present, then writes Stop and ends the struct.
        /// </summary>
        public void Write(TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                TStruct struc = new TStruct("FurnitureCollectionTable");
                op.WriteStructBegin(struc);
                if (__isset.Records && (Records != null))
                {
                    {
                        TField field = new TField();
                        field.Name = "Records";
                        field.Type = TType.Map;
                        field.ID = 1;
                        op.WriteFieldBegin(field);
                        // Example: {3: x} is written as the header (I32, Struct, 1), followed by 3
                        // and then x's struct.
                        op.WriteMapBegin(new TMap(TType.I32, TType.Struct, Records.Count));
                        foreach (int _iter154 in Records.Keys)
                        {
                            op.WriteI32(_iter154);
                            Records[_iter154].Write(op);
                        }
                        op.WriteMapEnd();
                        op.WriteFieldEnd();
                    }
                }
                op.WriteFieldStop();
                op.WriteStructEnd();
            }
            finally
            {
                // Runs even when a record's Write throws.
                op.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// Presence flag for Records, false until the Records setter runs.
        /// </summary>
        private struct Isset
        {
            public bool Records;
        }
    }
}
