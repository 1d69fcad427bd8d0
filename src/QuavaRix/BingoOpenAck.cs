/*
 * Carries the reply to a bingo open request: a BingoResult code in field 1 and an optional list of
 * BingoChangeBase records in field 2, serialized as a Thrift struct. Setters flag their fields,
 * and Read rebuilds the list by reading one new element per counted entry. Write sends Result
 * whenever it is flagged, but sends the list only when it is non-null, flagged and non-empty. An
 * empty list therefore arrives on the other side as null.
 */
namespace QuavaRix
{
    /// <summary>
    /// 빙고 보드 오픈
    /// </summary>
    public class BingoOpenAck : AckBase, global::Thrift.Protocol.TBase
    {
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
        /// Setting this to null or to an empty list marks it present, yet Write will still leave it
        /// out.
        /// </summary>
        private System.Collections.Generic.List<global::QuavaRix.BingoChangeBase> _BingoChangeList;

        /// <summary>
        /// 빙고의 모든 정보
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
        /// Isset
        /// </summary>
        private Isset __isset;
        private struct Isset
        {
            public bool Result;
            public bool BingoChangeList;
        }

        public BingoOpenAck()
        {
        }

        /// <summary>
        /// Reads until Stop. A field with the wrong wire type or an unknown ID is skipped, leaving
        /// the property and its flag as they were.
        /// </summary>
        public void Read(global::Thrift.Protocol.TProtocol iprot)
        {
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
                                // The 32-bit value is cast to BingoResult without a membership
                                // check.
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
                                    // A new list is created each time this field appears, so a
                                    // repeated field 2 replaces the list rather than appending to
                                    // it.
                                    BingoChangeList = new System.Collections.Generic.List<global::QuavaRix.BingoChangeBase>();
                                    global::Thrift.Protocol.TList _list15 = iprot.ReadListBegin();
                                    // The count in the header drives the loop; a header count of 0
                                    // yields an empty but flagged list.
                                    for( int _i16 = 0; _i16 < _list15.Count; ++_i16)
                                    {
                                        global::QuavaRix.BingoChangeBase _elem17;
                                        _elem17 = new global::QuavaRix.BingoChangeBase();
                                        _elem17.Read(iprot);
                                        BingoChangeList.Add(_elem17);
                                    }
                                    iprot.ReadListEnd();
                                }
                            }
                            else
                            {
                                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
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

        public void Write(global::Thrift.Protocol.TProtocol oprot)
        {
            oprot.IncrementRecursionDepth();
            try
            {
                global::Thrift.Protocol.TStruct struc = new global::Thrift.Protocol.TStruct("BingoOpenAck");
                oprot.WriteStructBegin(struc);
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
                // For example, a list of 2 items writes a header with count 2 followed by two
                // structs, while a list of 0 items writes nothing, not even the field header.
                if (BingoChangeList != null && __isset.BingoChangeList && BingoChangeList.Count != 0)
                {
                    field.Name = "BingoChangeList";
                    field.Type = global::Thrift.Protocol.TType.List;
                    field.ID = 2;
                    oprot.WriteFieldBegin(field);
                    {
                        oprot.WriteListBegin(new global::Thrift.Protocol.TList(global::Thrift.Protocol.TType.Struct, BingoChangeList.Count));
                        foreach (global::QuavaRix.BingoChangeBase _iter18 in BingoChangeList)
                        {
                            _iter18.Write(oprot);
                        }
                        oprot.WriteListEnd();
                    }
                    oprot.WriteFieldEnd();
                }
                // The Stop marker closes the struct so the reader's loop ends.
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
