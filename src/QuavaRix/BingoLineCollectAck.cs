/*
 * Carries the reply to a line-reward collection: a BingoResult code plus five optional lists of
 * change records, serialized as a Thrift struct with field IDs 1 to 6. Setters raise flags in the
 * private Isset struct. Read rebuilds each list from a counted sequence, creating one element per
 * entry and calling that element's own Read. Write sends Result whenever its flag is set, but
 * sends a list only when it is non-null, flagged and holds at least one element. As a result, an
 * empty list on the sending side arrives as a null property with its flag unset.
 */
namespace QuavaRix
{
    /// <summary>
    /// 라인이 꽉찼을 때의 보상 획득 응답.
    /// 각 보상에 따라 얻어지는 재화나 아이템이 다르기에 Change가 개별로 날라간다.
    /// </summary>
    public class BingoLineCollectAck : AckBase, global::Thrift.Protocol.TBase
    {
        /// <summary>
        /// Enum field 1. As a value type it has no null state, so only its flag decides whether
        /// Write sends it.
        /// </summary>
        private BingoResult _Result;

        public BingoResult Result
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
        /// Field 2. The setter accepts null and still raises the flag, but the null check in Write
        /// then leaves the field out.
        /// </summary>
        private System.Collections.Generic.List<global::QuavaRix.BingoChangeBase> _BingoChangeList;

        /// <summary>
        /// 빙고 정보 바뀜
        /// </summary>
        public System.Collections.Generic.List<global::QuavaRix.BingoChangeBase> BingoChangeList
        {
            get
            {
                return _BingoChangeList;
            }
            set
            {
                __isset.BingoChangeList = true;
                this._BingoChangeList = value;
            }
        }

        /// <summary>
        /// Fields 3 to 6 follow the same pattern as BingoChangeList, each typed to its own change
        /// record class.
        /// </summary>
        private System.Collections.Generic.List<global::QuavaRix.AvatarMoneyChangeBase> _MoneyChangeList;

        /// <summary>
        /// [보상형태] 
        /// </summary>
        public System.Collections.Generic.List<global::QuavaRix.AvatarMoneyChangeBase> MoneyChangeList
        {
            get
            {
                return _MoneyChangeList;
            }
            set
            {
                __isset.MoneyChangeList = true;
                this._MoneyChangeList = value;
            }
        }

        private System.Collections.Generic.List<global::QuavaRix.BarnChangeBase> _BarnChangeList;

        /// <summary>
        /// [보상형태] 
        /// </summary>
        public System.Collections.Generic.List<global::QuavaRix.BarnChangeBase> BarnChangeList
        {
            get
            {
                return _BarnChangeList;
            }
            set
            {
                __isset.BarnChangeList = true;
                this._BarnChangeList = value;
            }
        }

        private System.Collections.Generic.List<global::QuavaRix.SiloChangeBase> _SiloChangeList;

        /// <summary>
        /// [보상형태] 
        /// </summary>
        public System.Collections.Generic.List<global::QuavaRix.SiloChangeBase> SiloChangeList
        {
            get
            {
                return _SiloChangeList;
            }
            set
            {
                __isset.SiloChangeList = true;
                this._SiloChangeList = value;
            }
        }

        private System.Collections.Generic.List<global::QuavaRix.TicketChangeBase> _TicketChangeList;

        /// <summary>
        /// [보상형태] 
        /// </summary>
        public System.Collections.Generic.List<global::QuavaRix.TicketChangeBase> TicketChangeList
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

        /// <summary>
        /// Isset
        /// </summary>
        private Isset __isset;
        /// <summary>
        /// Six flags, all false at construction. Read sets a flag only for a field whose ID and
        /// wire type both match.
        /// </summary>
        private struct Isset
        {
            public bool Result;
            public bool BingoChangeList;
            public bool MoneyChangeList;
            public bool BarnChangeList;
            public bool SiloChangeList;
            public bool TicketChangeList;
        }

        public BingoLineCollectAck()
        {
        }

        /// <summary>
        /// Loops over incoming fields until Stop and dispatches by ID. Fields may arrive in any
        /// order. A repeated list ID replaces the earlier value, because each list case allocates a
        /// new list.
        /// </summary>
        public void Read(global::Thrift.Protocol.TProtocol iprot)
        {
            // Paired with DecrementRecursionDepth in the finally block. The element Reads below
            // add to the same depth count, and the count is restored if any of them throws.
            iprot.IncrementRecursionDepth();
            try
            {
                global::Thrift.Protocol.TField field;
                iprot.ReadStructBegin();
                while (true)
                {
                    field = iprot.ReadFieldBegin();
                    if (field.Type == global::Thrift.Protocol.TType.Stop)
                    {
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == global::Thrift.Protocol.TType.I32)
                            {
                                // Any 32-bit value is cast to BingoResult without being checked
                                // against the enum's members.
                                Result = (global::QuavaRix.BingoResult)iprot.ReadI32();
                            }
                            else
                            {
                                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 2:
                            if (field.Type == global::Thrift.Protocol.TType.List)
                            {
                                {
                                    // A fresh list replaces any earlier one. The setter marks the
                                    // field present even if the count read next is zero.
                                    BingoChangeList = new System.Collections.Generic.List<global::QuavaRix.BingoChangeBase>();
                                    // The element count comes from the list header. For a header
                                    // count of 3, the loop runs for indexes 0, 1 and 2 and reads
                                    // three structs back to back.
                                    global::Thrift.Protocol.TList _list22 = iprot.ReadListBegin();
                                    for( int _i23 = 0; _i23 < _list22.Count; ++_i23)
                                    {
                                        global::QuavaRix.BingoChangeBase _elem24;
                                        // Each element is a new instance that consumes its own
                                        // struct from the stream, so elements share no state.
                                        _elem24 = new global::QuavaRix.BingoChangeBase();
                                        _elem24.Read(iprot);
                                        BingoChangeList.Add(_elem24);
                                    }
                                    // Closes the list only after exactly Count elements have been
                                    // read, which keeps the stream aligned for the next field
                                    // header.
                                    iprot.ReadListEnd();
                                }
                            }
                            else
                            {
                                // A field 2 that is not a List is skipped whole. BingoChangeList
                                // then keeps its prior value, which is null on a new instance.
                                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 3:
                            if (field.Type == global::Thrift.Protocol.TType.List)
                            {
                                {
                                    // Same list pattern as field 2, here for money change records.
                                    MoneyChangeList = new System.Collections.Generic.List<global::QuavaRix.AvatarMoneyChangeBase>();
                                    global::Thrift.Protocol.TList _list25 = iprot.ReadListBegin();
                                    for( int _i26 = 0; _i26 < _list25.Count; ++_i26)
                                    {
                                        global::QuavaRix.AvatarMoneyChangeBase _elem27;
                                        _elem27 = new global::QuavaRix.AvatarMoneyChangeBase();
                                        _elem27.Read(iprot);
                                        MoneyChangeList.Add(_elem27);
                                    }
                                    iprot.ReadListEnd();
                                }
                            }
                            else
                            {
                                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 4:
                            if (field.Type == global::Thrift.Protocol.TType.List)
                            {
                                {
                                    BarnChangeList = new System.Collections.Generic.List<global::QuavaRix.BarnChangeBase>();
                                    global::Thrift.Protocol.TList _list28 = iprot.ReadListBegin();
                                    for( int _i29 = 0; _i29 < _list28.Count; ++_i29)
                                    {
                                        global::QuavaRix.BarnChangeBase _elem30;
                                        _elem30 = new global::QuavaRix.BarnChangeBase();
                                        _elem30.Read(iprot);
                                        BarnChangeList.Add(_elem30);
                                    }
                                    iprot.ReadListEnd();
                                }
                            }
                            else
                            {
                                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 5:
                            if (field.Type == global::Thrift.Protocol.TType.List)
                            {
                                {
                                    SiloChangeList = new System.Collections.Generic.List<global::QuavaRix.SiloChangeBase>();
                                    global::Thrift.Protocol.TList _list31 = iprot.ReadListBegin();
                                    for( int _i32 = 0; _i32 < _list31.Count; ++_i32)
                                    {
                                        global::QuavaRix.SiloChangeBase _elem33;
                                        _elem33 = new global::QuavaRix.SiloChangeBase();
                                        _elem33.Read(iprot);
                                        SiloChangeList.Add(_elem33);
                                    }
                                    iprot.ReadListEnd();
                                }
                            }
                            else
                            {
                                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 6:
                            if (field.Type == global::Thrift.Protocol.TType.List)
                            {
                                {
                                    TicketChangeList = new System.Collections.Generic.List<global::QuavaRix.TicketChangeBase>();
                                    global::Thrift.Protocol.TList _list34 = iprot.ReadListBegin();
                                    for( int _i35 = 0; _i35 < _list34.Count; ++_i35)
                                    {
                                        global::QuavaRix.TicketChangeBase _elem36;
                                        _elem36 = new global::QuavaRix.TicketChangeBase();
                                        _elem36.Read(iprot);
                                        TicketChangeList.Add(_elem36);
                                    }
                                    iprot.ReadListEnd();
                                }
                            }
                            else
                            {
                                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        // Unknown IDs are skipped according to their wire type, so the stream
                        // stays aligned for the next field header.
                        default: 
                            global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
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
        /// Writes the header, then Result and each qualifying list in ID order, then the Stop
        /// marker that ends the reader's loop.
        /// </summary>
        public void Write(global::Thrift.Protocol.TProtocol oprot)
        {
            oprot.IncrementRecursionDepth();
            try
            {
                global::Thrift.Protocol.TStruct struc = new global::Thrift.Protocol.TStruct("BingoLineCollectAck");
                oprot.WriteStructBegin(struc);
                // One TField instance is reused; each block sets Name, Type and ID before calling
                // WriteFieldBegin.
                global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
                if (__isset.Result)
                {
                    field.Name = "Result";
                    field.Type = global::Thrift.Protocol.TType.I32;
                    field.ID = 1;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI32((int)Result);
                    oprot.WriteFieldEnd();
                }
                // Three tests apply: non-null avoids a null dereference, the flag requires
                // explicit assignment, and the Count check drops empty lists. For example, a
                // flagged list with 0 entries writes nothing at all for field 2, not even the
                // field header.
                if (BingoChangeList != null && __isset.BingoChangeList && BingoChangeList.Count != 0)
                {
                    field.Name = "BingoChangeList";
                    field.Type = global::Thrift.Protocol.TType.List;
                    field.ID = 2;
                    oprot.WriteFieldBegin(field);
                    {
                        // The header declares Struct elements and the current count, and that
                        // count must match the number of Write calls in the loop. Modifying the
                        // list during this loop would make foreach throw.
                        oprot.WriteListBegin(new global::Thrift.Protocol.TList(global::Thrift.Protocol.TType.Struct, BingoChangeList.Count));
                        foreach (global::QuavaRix.BingoChangeBase _iter37 in BingoChangeList)
                        {
                            _iter37.Write(oprot);
                        }
                        oprot.WriteListEnd();
                    }
                    oprot.WriteFieldEnd();
                }
                // Fields 3 to 6 repeat the same three-part guard and list framing, each with its
                // own ID.
                if (MoneyChangeList != null && __isset.MoneyChangeList && MoneyChangeList.Count != 0)
                {
                    field.Name = "MoneyChangeList";
                    field.Type = global::Thrift.Protocol.TType.List;
                    field.ID = 3;
                    oprot.WriteFieldBegin(field);
                    {
                        oprot.WriteListBegin(new global::Thrift.Protocol.TList(global::Thrift.Protocol.TType.Struct, MoneyChangeList.Count));
                        foreach (global::QuavaRix.AvatarMoneyChangeBase _iter38 in MoneyChangeList)
                        {
                            _iter38.Write(oprot);
                        }
                        oprot.WriteListEnd();
                    }
                    oprot.WriteFieldEnd();
                }
                if (BarnChangeList != null && __isset.BarnChangeList && BarnChangeList.Count != 0)
                {
                    field.Name = "BarnChangeList";
                    field.Type = global::Thrift.Protocol.TType.List;
                    field.ID = 4;
                    oprot.WriteFieldBegin(field);
                    {
                        oprot.WriteListBegin(new global::Thrift.Protocol.TList(global::Thrift.Protocol.TType.Struct, BarnChangeList.Count));
                        foreach (global::QuavaRix.BarnChangeBase _iter39 in BarnChangeList)
                        {
                            _iter39.Write(oprot);
                        }
                        oprot.WriteListEnd();
                    }
                    oprot.WriteFieldEnd();
                }
                if (SiloChangeList != null && __isset.SiloChangeList && SiloChangeList.Count != 0)
                {
                    field.Name = "SiloChangeList";
                    field.Type = global::Thrift.Protocol.TType.List;
                    field.ID = 5;
                    oprot.WriteFieldBegin(field);
                    {
                        oprot.WriteListBegin(new global::Thrift.Protocol.TList(global::Thrift.Protocol.TType.Struct, SiloChangeList.Count));
                        foreach (global::QuavaRix.SiloChangeBase _iter40 in SiloChangeList)
                        {
                            _iter40.Write(oprot);
                        }
                        oprot.WriteListEnd();
                    }
                    oprot.WriteFieldEnd();
                }
                if (TicketChangeList != null && __isset.TicketChangeList && TicketChangeList.Count != 0)
                {
                    field.Name = "TicketChangeList";
                    field.Type = global::Thrift.Protocol.TType.List;
                    field.ID = 6;
                    oprot.WriteFieldBegin(field);
                    {
                        oprot.WriteListBegin(new global::Thrift.Protocol.TList(global::Thrift.Protocol.TType.Struct, TicketChangeList.Count));
                        foreach (global::QuavaRix.TicketChangeBase _iter41 in TicketChangeList)
                        {
                            _iter41.Write(oprot);
                        }
                        oprot.WriteListEnd();
                    }
                    oprot.WriteFieldEnd();
                }
                // This terminator ends the reader's field loop; without it the reader would go on
                // looking for further fields past this struct.
                oprot.WriteFieldStop();
                oprot.WriteStructEnd();
            }
            finally
            {
                oprot.DecrementRecursionDepth();
            }
        }

    }

}
