/*
 * Defines message types that read and write themselves through the Thrift protocol API: a survey
 * record, request and acknowledgement pairs for buying and exchanging in a theme shop, a wrapper
 * that holds one nested change record, and a ticket reference with a count. Every class follows
 * the same pattern. Each property setter records in a private Isset struct that its field was
 * assigned. Read walks the incoming fields until a Stop marker and assigns the known IDs through
 * those setters. Write emits only the flagged fields, in ID order, then a Stop marker. Nested
 * structs and list elements call their own Read and Write on the same protocol, inside paired
 * recursion-depth calls.
 */
namespace QuavaRix
{

    /// <summary>
    /// Holds a start and end time, a survey type and a link string, with field IDs 1 to 4. The two
    /// times travel as 64-bit tick counts, the type travels as a 32-bit integer and the link
    /// travels as a string.
    /// </summary>
    public class Survey : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
    {
        /// <summary>
        /// Backing fields hold their default values until a setter or Read assigns them. A DateTime
        /// defaults to zero ticks, and the reference-typed link defaults to null.
        /// </summary>
        private System.DateTime _StartAt;
        private System.DateTime _EndAt;
        /// <summary>
        /// Stored as the enum type, but it crosses the wire only as its underlying integer value.
        /// </summary>
        private QuavaRix.Blueprint.SurveyType _Type;
        private string _LinkUrl;

        /// <summary>
        /// Assigning this property, even to its current or default value, sets the StartAt flag,
        /// and from then on Write emits field 1. Reading the property never touches the flag.
        /// </summary>
        public System.DateTime StartAt
        {
            get
            {
                return _StartAt;
            }
            set
            {
                // Nothing clears the flag once it is set. To stop a field being written, the
                // maintainer needs a fresh instance.
                __isset.StartAt = true;
                this._StartAt = value;
            }
        }

        /// <summary>
        /// Same pattern as StartAt, but it drives field 2. No check ties EndAt to StartAt, so an
        /// end earlier than the start is stored and written as given.
        /// </summary>
        public System.DateTime EndAt
        {
            get
            {
                return _EndAt;
            }
            set
            {
                __isset.EndAt = true;
                this._EndAt = value;
            }
        }

        /// <summary>
        /// Any integer cast to the enum can be stored here. Write sends whatever value it holds.
        /// </summary>
        public QuavaRix.Blueprint.SurveyType Type
        {
            get
            {
                return _Type;
            }
            set
            {
                __isset.Type = true;
                this._Type = value;
            }
        }

        /// <summary>
        /// Setting null or an empty string still sets the flag. Write then suppresses the field
        /// anyway, as its string check shows.
        /// </summary>
        public string LinkUrl
        {
            get
            {
                return _LinkUrl;
            }
            set
            {
                __isset.LinkUrl = true;
                this._LinkUrl = value;
            }
        }

        /// <summary>
        /// A new instance has every Isset flag false. Writing it untouched produces only the struct
        /// begin, the Stop marker and the struct end.
        /// </summary>
        public Survey()
        {
        }


        /// <summary>
        /// A value-type struct embedded in the object, so its flags start all false. They change
        /// only through the property setters, including those that Read calls.
        /// </summary>
        private Isset __isset;
        private struct Isset
        {
            public bool StartAt;
            public bool EndAt;
            public bool Type;
            public bool LinkUrl;
        }

        /// <summary>
        /// Fills this instance from the protocol. Fields that are absent from the stream keep
        /// whatever value and flag they already had, so reading into a reused object can mix old
        /// and new data. When an ID repeats, the last occurrence wins.
        /// </summary>
        public void Read(Thrift.Protocol.TProtocol ip)
        {
            // Paired with the decrement in finally. This lets the protocol count nesting depth
            // across struct reads and apply its recursion limit.
            ip.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TField field;
                ip.ReadStructBegin();
                // Fields may arrive in any order. Only the Stop type ends the loop, so a stream
                // that never sends Stop keeps this loop reading until the protocol fails.
                while (true)
                {
                    field = ip.ReadFieldBegin();
                    if (field.Type == Thrift.Protocol.TType.Stop)
                    {
                        break;
                    }
                    // Each known ID is accepted only with its expected wire type. A mismatched
                    // type is skipped rather than misread, which keeps the stream position aligned
                    // for the next field header.
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == Thrift.Protocol.TType.I64)
                            {
                                // DateTime(long) treats the value as ticks and gives an
                                // Unspecified Kind. A negative count, or one above
                                // DateTime.MaxValue's ticks, makes the constructor throw
                                // ArgumentOutOfRangeException and ends the read.
                                StartAt = new System.DateTime(ip.ReadI64());
                            }
                            else
                            {
                                // Skip consumes the whole value of the mismatched type, including
                                // nested contents, so the next ReadFieldBegin starts at a field
                                // boundary.
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 2:
                            if (field.Type == Thrift.Protocol.TType.I64)
                            {
                                // Decoded the same way as StartAt, through the setter, so the
                                // EndAt flag is set as well.
                                EndAt = new System.DateTime(ip.ReadI64());
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 3:
                            if (field.Type == Thrift.Protocol.TType.I32)
                            {
                                // The cast does not check that the integer names a defined member.
                                // An unknown number such as 999 is stored as is and written back
                                // unchanged.
                                Type = (QuavaRix.Blueprint.SurveyType)ip.ReadI32();
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 4:
                            if (field.Type == Thrift.Protocol.TType.String)
                            {
                                // Assigning through the setter sets the flag even when the
                                // received string is empty. Because Write skips empty strings, a
                                // sender never produces that case.
                                LinkUrl = ip.ReadString();
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        // Unknown IDs are skipped, so a newer sender can add fields without
                        // breaking this reader.
                        default:
                            Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            break;
                    }
                    // Every field branch, including the skip paths, reaches this call, so the
                    // protocol sees a matching end for each field it began.
                    ip.ReadFieldEnd();
                }
                ip.ReadStructEnd();
            }
            finally
            {
                // Runs even when a read throws, so the depth count does not creep upward after a
                // failed message.
                ip.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// Serialises the flagged fields in ID order and ends with a Stop marker so that Read's
        /// loop terminates. Unflagged fields are omitted entirely, not written as defaults.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                // The struct name goes to the protocol. The field IDs and types, not the names,
                // are what Read matches on.
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Survey");
                op.WriteStructBegin(struc);
                // Only the flag decides this field. A StartAt of zero ticks is still written when
                // the flag is set.
                if (__isset.StartAt)
                {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "StartAt";
                    field.Type = Thrift.Protocol.TType.I64;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    // Only the tick count is sent, so the Kind is lost. A Utc value with 100 ticks
                    // reads back as an Unspecified value with 100 ticks.
                    op.WriteI64(StartAt.Ticks);
                    op.WriteFieldEnd();
                }
                if (__isset.EndAt)
                {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "EndAt";
                    field.Type = Thrift.Protocol.TType.I64;
                    field.ID = 2;
                    op.WriteFieldBegin(field);
                    op.WriteI64(EndAt.Ticks);
                    op.WriteFieldEnd();
                }
                if (__isset.Type)
                {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "Type";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 3;
                    op.WriteFieldBegin(field);
                    // The enum is narrowed to its integer form, matching the I32 type that Read
                    // requires for ID 3.
                    op.WriteI32((int)Type);
                    op.WriteFieldEnd();
                }
                if (__isset.LinkUrl)
                {
                    // Both the flag and a non-empty value are required. For example, LinkUrl = ""
                    // sets the flag but writes nothing, so a receiver reading into a fresh object
                    // leaves LinkUrl null and unflagged.
                    if (!string.IsNullOrEmpty(LinkUrl))
                    {
                        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                        field.Name = "LinkUrl";
                        field.Type = Thrift.Protocol.TType.String;
                        field.ID = 4;
                        op.WriteFieldBegin(field);
                        op.WriteString(LinkUrl);
                        op.WriteFieldEnd();
                    }
                }
                // Must follow the last field. Without it, Read on the other side would treat the
                // following bytes as another field header.
                op.WriteFieldStop();
                op.WriteStructEnd();
            }
            finally
            {
                // Balances the increment above on both normal and exceptional exits.
                op.DecrementRecursionDepth();
            }
        }

    }

    /// <summary>
    /// Acknowledgement for a theme shop purchase. It carries a result code (ID 1), a list of
    /// integer references (ID 2) and five lists of change records (IDs 3 to 7), each element being
    /// a struct with its own Read and Write.
    /// </summary>
    public class ThemeShopBuyAck : AckBase, Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
    {
        /// <summary>
        /// An enum sent as a 32-bit integer. Its default is the enum's zero value until it is
        /// assigned.
        /// </summary>
        private ThemeShopResult _Result;
        /// <summary>
        /// Each list defaults to null. After a read, a list is non-null only if its field arrived
        /// with the List wire type.
        /// </summary>
        private System.Collections.Generic.List<int> _PickedSetItemRefList;
        private System.Collections.Generic.List<ArtifactChangeBase> _ArtifactChangeList;
        private System.Collections.Generic.List<SpecialtyChangeBase> _SpecialtyChangeList;
        private System.Collections.Generic.List<TicketChangeBase> _TicketChangeList;
        private System.Collections.Generic.List<GoalItemEventChangeBase> _GoalItemEventChangeList;
        private System.Collections.Generic.List<GoalAchieveEventChangeBase> _GoalAchieveEventChangeList;

        public ThemeShopResult Result
        {
            get
            {
                return _Result;
            }
            set
            {
                __isset.Result = true;
                this._Result = value;
            }
        }

        /// <summary>
        /// The setter stores the given list object itself. Later changes a caller makes to that
        /// list are visible here and in any later Write.
        /// </summary>
        public System.Collections.Generic.List<int> PickedSetItemRefList
        {
            get
            {
                return _PickedSetItemRefList;
            }
            set
            {
                __isset.PickedSetItemRefList = true;
                this._PickedSetItemRefList = value;
            }
        }

        public System.Collections.Generic.List<ArtifactChangeBase> ArtifactChangeList
        {
            get
            {
                return _ArtifactChangeList;
            }
            set
            {
                __isset.ArtifactChangeList = true;
                this._ArtifactChangeList = value;
            }
        }

        public System.Collections.Generic.List<SpecialtyChangeBase> SpecialtyChangeList
        {
            get
            {
                return _SpecialtyChangeList;
            }
            set
            {
                __isset.SpecialtyChangeList = true;
                this._SpecialtyChangeList = value;
            }
        }

        public System.Collections.Generic.List<TicketChangeBase> TicketChangeList
        {
            get
            {
                return _TicketChangeList;
            }
            set
            {
                __isset.TicketChangeList = true;
                this._TicketChangeList = value;
            }
        }

        public System.Collections.Generic.List<GoalItemEventChangeBase> GoalItemEventChangeList
        {
            get
            {
                return _GoalItemEventChangeList;
            }
            set
            {
                __isset.GoalItemEventChangeList = true;
                this._GoalItemEventChangeList = value;
            }
        }

        public System.Collections.Generic.List<GoalAchieveEventChangeBase> GoalAchieveEventChangeList
        {
            get
            {
                return _GoalAchieveEventChangeList;
            }
            set
            {
                __isset.GoalAchieveEventChangeList = true;
                this._GoalAchieveEventChangeList = value;
            }
        }

        public ThemeShopBuyAck()
        {
        }


        /// <summary>
        /// One flag per property. For lists the flag is only the first of three conditions Write
        /// checks.
        /// </summary>
        private Isset __isset;
        private struct Isset
        {
            public bool Result;
            public bool PickedSetItemRefList;
            public bool ArtifactChangeList;
            public bool SpecialtyChangeList;
            public bool TicketChangeList;
            public bool GoalItemEventChangeList;
            public bool GoalAchieveEventChangeList;
        }

        /// <summary>
        /// Rebuilds each list that arrives. A list field replaces any list previously held, so a
        /// repeated ID keeps only the last occurrence's elements rather than merging them.
        /// </summary>
        public void Read(Thrift.Protocol.TProtocol ip)
        {
            ip.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TField field;
                ip.ReadStructBegin();
                while (true)
                {
                    field = ip.ReadFieldBegin();
                    if (field.Type == Thrift.Protocol.TType.Stop)
                    {
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == Thrift.Protocol.TType.I32)
                            {
                                // Unchecked cast, as in Survey: undefined result numbers are kept
                                // as raw values.
                                Result = (ThemeShopResult)ip.ReadI32();
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 2:
                            if (field.Type == Thrift.Protocol.TType.List)
                            {
                                {
                                    // A fresh list is created before the header is read, so even a
                                    // list field with zero elements leaves an empty, non-null list
                                    // and sets the flag.
                                    PickedSetItemRefList = new System.Collections.Generic.List<int>();
                                    // The element count comes from the list header and drives the
                                    // loop. Each element is then read as an I32.
                                    Thrift.Protocol.TList _list18 = ip.ReadListBegin();
                                    for (int _i19 = 0; _i19 < _list18.Count; ++_i19)
                                    {
                                        int _elem20;
                                        _elem20 = ip.ReadI32();
                                        // Elements are appended in wire order, so the list keeps
                                        // the sender's ordering.
                                        PickedSetItemRefList.Add(_elem20);
                                    }
                                    ip.ReadListEnd();
                                }
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 3:
                            if (field.Type == Thrift.Protocol.TType.List)
                            {
                                {
                                    // Replaces any earlier list for this ID, the same way as field
                                    // 2.
                                    ArtifactChangeList = new System.Collections.Generic.List<ArtifactChangeBase>();
                                    Thrift.Protocol.TList _list21 = ip.ReadListBegin();
                                    for (int _i22 = 0; _i22 < _list21.Count; ++_i22)
                                    {
                                        ArtifactChangeBase _elem23;
                                        // Each element is a new instance filled by its own Read,
                                        // which nests one level deeper in the protocol's recursion
                                        // count.
                                        _elem23 = new ArtifactChangeBase();
                                        _elem23.Read(ip);
                                        ArtifactChangeList.Add(_elem23);
                                    }
                                    ip.ReadListEnd();
                                }
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 4:
                            if (field.Type == Thrift.Protocol.TType.List)
                            {
                                {
                                    // Same shape as field 3: the list is created, the header count
                                    // drives the loop, and each element is read through its own
                                    // Read.
                                    SpecialtyChangeList = new System.Collections.Generic.List<SpecialtyChangeBase>();
                                    Thrift.Protocol.TList _list24 = ip.ReadListBegin();
                                    for (int _i25 = 0; _i25 < _list24.Count; ++_i25)
                                    {
                                        SpecialtyChangeBase _elem26;
                                        _elem26 = new SpecialtyChangeBase();
                                        _elem26.Read(ip);
                                        SpecialtyChangeList.Add(_elem26);
                                    }
                                    ip.ReadListEnd();
                                }
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 5:
                            if (field.Type == Thrift.Protocol.TType.List)
                            {
                                {
                                    // Each TicketChangeBase element reads its own nested struct in
                                    // turn, so each ticket change adds two levels of nesting under
                                    // this message.
                                    TicketChangeList = new System.Collections.Generic.List<TicketChangeBase>();
                                    Thrift.Protocol.TList _list27 = ip.ReadListBegin();
                                    for (int _i28 = 0; _i28 < _list27.Count; ++_i28)
                                    {
                                        TicketChangeBase _elem29;
                                        _elem29 = new TicketChangeBase();
                                        _elem29.Read(ip);
                                        TicketChangeList.Add(_elem29);
                                    }
                                    ip.ReadListEnd();
                                }
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 6:
                            if (field.Type == Thrift.Protocol.TType.List)
                            {
                                {
                                    // The same list-of-structs decoding, for ID 6.
                                    GoalItemEventChangeList = new System.Collections.Generic.List<GoalItemEventChangeBase>();
                                    Thrift.Protocol.TList _list30 = ip.ReadListBegin();
                                    for (int _i31 = 0; _i31 < _list30.Count; ++_i31)
                                    {
                                        GoalItemEventChangeBase _elem32;
                                        _elem32 = new GoalItemEventChangeBase();
                                        _elem32.Read(ip);
                                        GoalItemEventChangeList.Add(_elem32);
                                    }
                                    ip.ReadListEnd();
                                }
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 7:
                            if (field.Type == Thrift.Protocol.TType.List)
                            {
                                {
                                    // The same list-of-structs decoding, for ID 7, the last known
                                    // field. Higher IDs fall to the default branch.
                                    GoalAchieveEventChangeList = new System.Collections.Generic.List<GoalAchieveEventChangeBase>();
                                    Thrift.Protocol.TList _list33 = ip.ReadListBegin();
                                    for (int _i34 = 0; _i34 < _list33.Count; ++_i34)
                                    {
                                        GoalAchieveEventChangeBase _elem35;
                                        _elem35 = new GoalAchieveEventChangeBase();
                                        _elem35.Read(ip);
                                        GoalAchieveEventChangeList.Add(_elem35);
                                    }
                                    ip.ReadListEnd();
                                }
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        // Unknown IDs, and list fields whose element layout is unknown here, are
                        // consumed by Skip without being stored.
                        default:
                            Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            break;
                    }
                    // Reached after every branch, keeping field begins and ends paired.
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
        /// Writes the result and then each list in ID order. A list is emitted only when it is
        /// flagged, non-null and has at least one element.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ThemeShopBuyAck");
                op.WriteStructBegin(struc);
                // The result depends only on its flag, so a zero enum value is still sent once it
                // has been assigned.
                if (__isset.Result)
                {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "Result";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    op.WriteI32((int)Result);
                    op.WriteFieldEnd();
                }
                // Three checks in turn: flag, non-null, then non-empty. An assigned empty list and
                // an assigned null are both omitted, so the receiver reading into a fresh object
                // sees this property as null and unflagged.
                if (__isset.PickedSetItemRefList)
                {
                    if (PickedSetItemRefList != null)
                    {
                        if (PickedSetItemRefList.Count > 0)
                        {
                            Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                            field.Name = "PickedSetItemRefList";
                            field.Type = Thrift.Protocol.TType.List;
                            field.ID = 2;
                            op.WriteFieldBegin(field);
                            {
                                // The header declares I32 elements and the current count. Changing
                                // the list from another thread between this line and the loop
                                // would make the header and the elements disagree.
                                op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.I32, PickedSetItemRefList.Count));
                                foreach (int _iter36 in PickedSetItemRefList)
                                {
                                    // Written in list order, which Read restores by appending.
                                    op.WriteI32(_iter36);
                                }
                                op.WriteListEnd();
                            }
                            op.WriteFieldEnd();
                        }
                    }
                }
                if (__isset.ArtifactChangeList)
                {
                    if (ArtifactChangeList != null)
                    {
                        if (ArtifactChangeList.Count > 0)
                        {
                            Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                            field.Name = "ArtifactChangeList";
                            field.Type = Thrift.Protocol.TType.List;
                            field.ID = 3;
                            op.WriteFieldBegin(field);
                            {
                                // The header declares Struct elements. Each element then writes
                                // its own field set and its own Stop marker.
                                op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, ArtifactChangeList.Count));
                                foreach (ArtifactChangeBase _iter37 in ArtifactChangeList)
                                {
                                    // A null element in the list would fail here, because Write is
                                    // called on each element without a check.
                                    _iter37.Write(op);
                                }
                                op.WriteListEnd();
                            }
                            op.WriteFieldEnd();
                        }
                    }
                }
                if (__isset.SpecialtyChangeList)
                {
                    if (SpecialtyChangeList != null)
                    {
                        if (SpecialtyChangeList.Count > 0)
                        {
                            Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                            field.Name = "SpecialtyChangeList";
                            field.Type = Thrift.Protocol.TType.List;
                            field.ID = 4;
                            op.WriteFieldBegin(field);
                            {
                                // Same three-way guard and struct-list encoding as field 3, for ID
                                // 4.
                                op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, SpecialtyChangeList.Count));
                                foreach (SpecialtyChangeBase _iter38 in SpecialtyChangeList)
                                {
                                    _iter38.Write(op);
                                }
                                op.WriteListEnd();
                            }
                            op.WriteFieldEnd();
                        }
                    }
                }
                if (__isset.TicketChangeList)
                {
                    if (TicketChangeList != null)
                    {
                        if (TicketChangeList.Count > 0)
                        {
                            Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                            field.Name = "TicketChangeList";
                            field.Type = Thrift.Protocol.TType.List;
                            field.ID = 5;
                            op.WriteFieldBegin(field);
                            {
                                // For ID 5, each element's Write also writes its nested
                                // TicketItemChangeCount when that one is set.
                                op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, TicketChangeList.Count));
                                foreach (TicketChangeBase _iter39 in TicketChangeList)
                                {
                                    _iter39.Write(op);
                                }
                                op.WriteListEnd();
                            }
                            op.WriteFieldEnd();
                        }
                    }
                }
                if (__isset.GoalItemEventChangeList)
                {
                    if (GoalItemEventChangeList != null)
                    {
                        if (GoalItemEventChangeList.Count > 0)
                        {
                            Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                            field.Name = "GoalItemEventChangeList";
                            field.Type = Thrift.Protocol.TType.List;
                            field.ID = 6;
                            op.WriteFieldBegin(field);
                            {
                                // Same encoding, for ID 6.
                                op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, GoalItemEventChangeList.Count));
                                foreach (GoalItemEventChangeBase _iter40 in GoalItemEventChangeList)
                                {
                                    _iter40.Write(op);
                                }
                                op.WriteListEnd();
                            }
                            op.WriteFieldEnd();
                        }
                    }
                }
                if (__isset.GoalAchieveEventChangeList)
                {
                    if (GoalAchieveEventChangeList != null)
                    {
                        if (GoalAchieveEventChangeList.Count > 0)
                        {
                            Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                            field.Name = "GoalAchieveEventChangeList";
                            field.Type = Thrift.Protocol.TType.List;
                            field.ID = 7;
                            op.WriteFieldBegin(field);
                            {
                                // Same encoding, for ID 7, the last field before the Stop marker.
                                op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, GoalAchieveEventChangeList.Count));
                                foreach (GoalAchieveEventChangeBase _iter41 in GoalAchieveEventChangeList)
                                {
                                    _iter41.Write(op);
                                }
                                op.WriteListEnd();
                            }
                            op.WriteFieldEnd();
                        }
                    }
                }
                // Ends the struct so that the receiver's read loop stops here.
                op.WriteFieldStop();
                op.WriteStructEnd();
            }
            finally
            {
                // Balances the depth increment even if an element's Write throws.
                op.DecrementRecursionDepth();
            }
        }

    }

    /// <summary>
    /// Request naming a theme shop and a pick within it, as two 32-bit integer fields (ID 1 for the
    /// pick, ID 2 for the shop).
    /// </summary>
    public class ThemeShopBuyReq : ReqBase, Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
    {
        /// <summary>
        /// Both default to zero. Zero is written only when the matching setter has been called.
        /// </summary>
        private int _ThemeShopPickRef;
        private int _ThemeShopRef;

        public int ThemeShopPickRef
        {
            get
            {
                return _ThemeShopPickRef;
            }
            set
            {
                __isset.ThemeShopPickRef = true;
                this._ThemeShopPickRef = value;
            }
        }

        public int ThemeShopRef
        {
            get
            {
                return _ThemeShopRef;
            }
            set
            {
                __isset.ThemeShopRef = true;
                this._ThemeShopRef = value;
            }
        }

        public ThemeShopBuyReq()
        {
        }


        /// <summary>
        /// Tracks which of the two integers were assigned, so an unassigned zero and an assigned
        /// zero are told apart on Write.
        /// </summary>
        private Isset __isset;
        private struct Isset
        {
            public bool ThemeShopPickRef;
            public bool ThemeShopRef;
        }

        /// <summary>
        /// Reads the two integer fields. If one is missing, its value and flag stay as they were
        /// before the call.
        /// </summary>
        public void Read(Thrift.Protocol.TProtocol ip)
        {
            ip.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TField field;
                ip.ReadStructBegin();
                while (true)
                {
                    field = ip.ReadFieldBegin();
                    if (field.Type == Thrift.Protocol.TType.Stop)
                    {
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == Thrift.Protocol.TType.I32)
                            {
                                // Accepted only with the I32 wire type. Any other type for ID 1 is
                                // skipped, and the property stays unset.
                                ThemeShopPickRef = ip.ReadI32();
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 2:
                            if (field.Type == Thrift.Protocol.TType.I32)
                            {
                                ThemeShopRef = ip.ReadI32();
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        // Unknown IDs are consumed and ignored.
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

        /// <summary>
        /// Writes the pick reference as ID 1 and the shop reference as ID 2, each only when
        /// flagged, then the Stop marker.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ThemeShopBuyReq");
                op.WriteStructBegin(struc);
                // An instance where only ThemeShopRef was set writes just field 2, so the receiver
                // sees no pick reference at all.
                if (__isset.ThemeShopPickRef)
                {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "ThemeShopPickRef";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    op.WriteI32(ThemeShopPickRef);
                    op.WriteFieldEnd();
                }
                if (__isset.ThemeShopRef)
                {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "ThemeShopRef";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 2;
                    op.WriteFieldBegin(field);
                    op.WriteI32(ThemeShopRef);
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

    }

    /// <summary>
    /// Acknowledgement for an exchange. It carries a result code (ID 1) and two lists of change
    /// records. Here the artifact list is ID 2 and the specialty list is ID 3, one lower than in
    /// the purchase acknowledgement, so each class needs its own mapping.
    /// </summary>
    public class ThemeShopExchangeAck : AckBase, Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
    {
        private ThemeShopResult _Result;
        private System.Collections.Generic.List<ArtifactChangeBase> _ArtifactChangeList;
        private System.Collections.Generic.List<SpecialtyChangeBase> _SpecialtyChangeList;

        public ThemeShopResult Result
        {
            get
            {
                return _Result;
            }
            set
            {
                __isset.Result = true;
                this._Result = value;
            }
        }

        /// <summary>
        /// The setter stores the caller's list object directly and sets the flag, even when the
        /// value is null.
        /// </summary>
        public System.Collections.Generic.List<ArtifactChangeBase> ArtifactChangeList
        {
            get
            {
                return _ArtifactChangeList;
            }
            set
            {
                __isset.ArtifactChangeList = true;
                this._ArtifactChangeList = value;
            }
        }

        public System.Collections.Generic.List<SpecialtyChangeBase> SpecialtyChangeList
        {
            get
            {
                return _SpecialtyChangeList;
            }
            set
            {
                __isset.SpecialtyChangeList = true;
                this._SpecialtyChangeList = value;
            }
        }

        public ThemeShopExchangeAck()
        {
        }


        /// <summary>
        /// One flag per property. Write also requires each list to be non-null and non-empty.
        /// </summary>
        private Isset __isset;
        private struct Isset
        {
            public bool Result;
            public bool ArtifactChangeList;
            public bool SpecialtyChangeList;
        }

        /// <summary>
        /// Decodes the result and the two struct lists. Any other ID, including IDs 4 and above
        /// that the purchase acknowledgement uses, is skipped.
        /// </summary>
        public void Read(Thrift.Protocol.TProtocol ip)
        {
            ip.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TField field;
                ip.ReadStructBegin();
                while (true)
                {
                    field = ip.ReadFieldBegin();
                    if (field.Type == Thrift.Protocol.TType.Stop)
                    {
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == Thrift.Protocol.TType.I32)
                            {
                                // Undefined enum numbers pass through unchanged.
                                Result = (ThemeShopResult)ip.ReadI32();
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 2:
                            if (field.Type == Thrift.Protocol.TType.List)
                            {
                                {
                                    // A new list replaces any previous one. A zero-count list
                                    // still leaves an empty, flagged list.
                                    ArtifactChangeList = new System.Collections.Generic.List<ArtifactChangeBase>();
                                    Thrift.Protocol.TList _list43 = ip.ReadListBegin();
                                    for (int _i44 = 0; _i44 < _list43.Count; ++_i44)
                                    {
                                        ArtifactChangeBase _elem45;
                                        _elem45 = new ArtifactChangeBase();
                                        // Each element fills itself through its own Read, one
                                        // nesting level deeper.
                                        _elem45.Read(ip);
                                        ArtifactChangeList.Add(_elem45);
                                    }
                                    ip.ReadListEnd();
                                }
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 3:
                            if (field.Type == Thrift.Protocol.TType.List)
                            {
                                {
                                    // Same decoding as field 2, for the specialty change records
                                    // under ID 3.
                                    SpecialtyChangeList = new System.Collections.Generic.List<SpecialtyChangeBase>();
                                    Thrift.Protocol.TList _list46 = ip.ReadListBegin();
                                    for (int _i47 = 0; _i47 < _list46.Count; ++_i47)
                                    {
                                        SpecialtyChangeBase _elem48;
                                        _elem48 = new SpecialtyChangeBase();
                                        _elem48.Read(ip);
                                        SpecialtyChangeList.Add(_elem48);
                                    }
                                    ip.ReadListEnd();
                                }
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        // Keeps the reader tolerant of extra fields from the sender.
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

        /// <summary>
        /// Writes the result if flagged, then each list that is flagged, non-null and non-empty, in
        /// ID order, then the Stop marker.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ThemeShopExchangeAck");
                op.WriteStructBegin(struc);
                if (__isset.Result)
                {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "Result";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    op.WriteI32((int)Result);
                    op.WriteFieldEnd();
                }
                // A list set to empty is left out, so the receiver gets null rather than an empty
                // list.
                if (__isset.ArtifactChangeList)
                {
                    if (ArtifactChangeList != null)
                    {
                        if (ArtifactChangeList.Count > 0)
                        {
                            Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                            field.Name = "ArtifactChangeList";
                            field.Type = Thrift.Protocol.TType.List;
                            field.ID = 2;
                            op.WriteFieldBegin(field);
                            {
                                // The header count is taken from the list at this moment and must
                                // match the number of elements written in the loop below.
                                op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, ArtifactChangeList.Count));
                                foreach (ArtifactChangeBase _iter49 in ArtifactChangeList)
                                {
                                    _iter49.Write(op);
                                }
                                op.WriteListEnd();
                            }
                            op.WriteFieldEnd();
                        }
                    }
                }
                if (__isset.SpecialtyChangeList)
                {
                    if (SpecialtyChangeList != null)
                    {
                        // Same guard as the artifact list. An empty specialty list is never sent.
                        if (SpecialtyChangeList.Count > 0)
                        {
                            Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                            field.Name = "SpecialtyChangeList";
                            field.Type = Thrift.Protocol.TType.List;
                            field.ID = 3;
                            op.WriteFieldBegin(field);
                            {
                                op.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, SpecialtyChangeList.Count));
                                foreach (SpecialtyChangeBase _iter50 in SpecialtyChangeList)
                                {
                                    _iter50.Write(op);
                                }
                                op.WriteListEnd();
                            }
                            op.WriteFieldEnd();
                        }
                    }
                }
                // Terminates the field sequence for the receiver's loop.
                op.WriteFieldStop();
                op.WriteStructEnd();
            }
            finally
            {
                op.DecrementRecursionDepth();
            }
        }

    }

    /// <summary>
    /// Request carrying a single 32-bit exchange reference as field 1.
    /// </summary>
    public class ThemeShopExchangeReq : ReqBase, Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
    {
        private int _ThemeShopExchangeRef;

        public int ThemeShopExchangeRef
        {
            get
            {
                return _ThemeShopExchangeRef;
            }
            set
            {
                __isset.ThemeShopExchangeRef = true;
                this._ThemeShopExchangeRef = value;
            }
        }

        public ThemeShopExchangeReq()
        {
        }


        /// <summary>
        /// Holds the one flag that decides whether Write sends the reference.
        /// </summary>
        private Isset __isset;
        private struct Isset
        {
            public bool ThemeShopExchangeRef;
        }

        /// <summary>
        /// Reads field 1 if it arrives as I32. Anything else, including field 1 with another type,
        /// is skipped.
        /// </summary>
        public void Read(Thrift.Protocol.TProtocol ip)
        {
            ip.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TField field;
                ip.ReadStructBegin();
                while (true)
                {
                    field = ip.ReadFieldBegin();
                    if (field.Type == Thrift.Protocol.TType.Stop)
                    {
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == Thrift.Protocol.TType.I32)
                            {
                                // Assigned through the setter, so a received zero is still flagged
                                // and will be written again if this object is re-sent.
                                ThemeShopExchangeRef = ip.ReadI32();
                            }
                            else
                            {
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

        /// <summary>
        /// Emits field 1 only when flagged. An untouched instance writes just the Stop marker.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ThemeShopExchangeReq");
                op.WriteStructBegin(struc);
                if (__isset.ThemeShopExchangeRef)
                {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "ThemeShopExchangeRef";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    op.WriteI32(ThemeShopExchangeRef);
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

    }

    /// <summary>
    /// Wrapper around one nested TicketItemChangeCount struct sent as field 1. It is the element
    /// type of the purchase acknowledgement's ticket change list.
    /// </summary>
    public class TicketChangeBase : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
    {
        /// <summary>
        /// Null until assigned or until a Struct field with ID 1 is read.
        /// </summary>
        private TicketItemChangeCount _TicketItemChangeCount;

        /// <summary>
        /// The setter stores the given object itself and sets the flag. Assigning null sets the
        /// flag too, but Write then omits the field.
        /// </summary>
        public TicketItemChangeCount TicketItemChangeCount
        {
            get
            {
                return _TicketItemChangeCount;
            }
            set
            {
                __isset.TicketItemChangeCount = true;
                this._TicketItemChangeCount = value;
            }
        }

        public TicketChangeBase()
        {
        }


        /// <summary>
        /// A single flag. Write also requires the nested object to be non-null.
        /// </summary>
        private Isset __isset;
        private struct Isset
        {
            public bool TicketItemChangeCount;
        }

        /// <summary>
        /// Reads the nested struct when ID 1 arrives with the Struct type, and skips everything
        /// else.
        /// </summary>
        public void Read(Thrift.Protocol.TProtocol ip)
        {
            ip.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TField field;
                ip.ReadStructBegin();
                while (true)
                {
                    field = ip.ReadFieldBegin();
                    if (field.Type == Thrift.Protocol.TType.Stop)
                    {
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == Thrift.Protocol.TType.Struct)
                            {
                                // A fresh nested object is assigned before its fields are read. If
                                // its Read throws, this property already refers to a partly filled
                                // object and the flag is set.
                                TicketItemChangeCount = new TicketItemChangeCount();
                                // Delegates to the nested type's own Read, which runs one
                                // recursion level deeper on the same protocol.
                                TicketItemChangeCount.Read(ip);
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        // Unknown IDs are discarded by Skip.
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

        /// <summary>
        /// Writes the nested struct as field 1 only when it is flagged and non-null, then the Stop
        /// marker.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("TicketChangeBase");
                op.WriteStructBegin(struc);
                if (__isset.TicketItemChangeCount)
                {
                    // Guards against a flagged null, so the nested Write is never called on a
                    // missing object.
                    if (TicketItemChangeCount != null)
                    {
                        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                        field.Name = "TicketItemChangeCount";
                        field.Type = Thrift.Protocol.TType.Struct;
                        field.ID = 1;
                        op.WriteFieldBegin(field);
                        // The nested object writes its own begin, fields, Stop and end between
                        // this field's begin and end markers.
                        TicketItemChangeCount.Write(op);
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

    }

    /// <summary>
    /// Pairs a ticket reference (ID 1) with a count (ID 2), both as 32-bit integers.
    /// </summary>
    public class TicketItem : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
    {
        private int _TicketRef;
        /// <summary>
        /// No range check is applied, so negative counts are stored and sent as given.
        /// </summary>
        private int _Count;

        public int TicketRef
        {
            get
            {
                return _TicketRef;
            }
            set
            {
                __isset.TicketRef = true;
                this._TicketRef = value;
            }
        }

        public int Count
        {
            get
            {
                return _Count;
            }
            set
            {
                __isset.Count = true;
                this._Count = value;
            }
        }

        public TicketItem()
        {
        }


        /// <summary>
        /// Separate flags let a message carry only the reference or only the count.
        /// </summary>
        private Isset __isset;
        private struct Isset
        {
            public bool TicketRef;
            public bool Count;
        }

        /// <summary>
        /// Reads the reference and count when they arrive as I32 and skips any other type or ID.
        /// Absent fields keep their earlier value and flag.
        /// </summary>
        public void Read(Thrift.Protocol.TProtocol ip)
        {
            ip.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TField field;
                ip.ReadStructBegin();
                while (true)
                {
                    field = ip.ReadFieldBegin();
                    if (field.Type == Thrift.Protocol.TType.Stop)
                    {
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == Thrift.Protocol.TType.I32)
                            {
                                TicketRef = ip.ReadI32();
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 2:
                            if (field.Type == Thrift.Protocol.TType.I32)
                            {
                                // A count of zero read from the stream still sets the flag, so it
                                // is written back on re-send.
                                Count = ip.ReadI32();
                            }
                            else
                            {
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

        /// <summary>
        /// Writes the reference, then the count, each only when flagged, followed by the Stop
        /// marker.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("TicketItem");
                op.WriteStructBegin(struc);
                if (__isset.TicketRef)
                {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "TicketRef";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    op.WriteI32(TicketRef);
                    op.WriteFieldEnd();
                }
                // An instance with only Count set sends field 2 alone, and the receiver's
                // TicketRef stays at its default and unflagged.
                if (__isset.Count)
                {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "Count";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 2;
                    op.WriteFieldBegin(field);
                    op.WriteI32(Count);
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

    }

}
