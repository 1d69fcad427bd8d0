/*
 * Wraps order-board change records as a Thrift struct with four optional nested-struct fields: an
 * item list add, an item state change, an item update and special info. Each setter raises a flag.
 * Read allocates a fresh nested object for each matching field and lets that object read its own
 * bytes. Write emits, in ID order 1 to 4, each nested object that is both non-null and flagged.
 * Nothing here limits how many of the four are set at once, so a receiver may see any combination,
 * including none.
 */
namespace QuavaRix
{
    /// <summary>
    /// 주문판 Change
    /// 1. Add
    /// 2. UpdateItemState Slot
    /// 3. UpdateItem Slot
    /// </summary>
    public class BoardOrderChangeBase : global::Thrift.Protocol.TBase
    {
        /// <summary>
        /// Field ID 1, a nested struct. Assigning null still raises the flag, but Write then skips
        /// the field.
        /// </summary>
        private QuavaRix.BoardOrderChangeItemAdd _BoardOrderChangeItemAdd;
        public QuavaRix.BoardOrderChangeItemAdd BoardOrderChangeItemAdd
        {
            get
            {
                return _BoardOrderChangeItemAdd;
            }
            set
            {
                __isset.BoardOrderChangeItemAdd = true;
                this._BoardOrderChangeItemAdd = value;
            }
        }

        private QuavaRix.BoardOrderChangeItemState _BoardOrderChangeItemState;
        /// <summary>
        /// 아이템 상태 업데이트
        /// </summary>
        public QuavaRix.BoardOrderChangeItemState BoardOrderChangeItemState
        {
            get
            {
                return _BoardOrderChangeItemState;
            }
            set
            {
                __isset.BoardOrderChangeItemState = true;
                this._BoardOrderChangeItemState = value;
            }
        }

        private QuavaRix.BoardOrderChangeItemUpdate _BoardOrderChangeItemUpdate;
        /// <summary>
        /// 주문 아이템(아이템, 요청 수량만) 업데이트
        /// </summary>
        public QuavaRix.BoardOrderChangeItemUpdate BoardOrderChangeItemUpdate
        {
            get
            {
                return _BoardOrderChangeItemUpdate;
            }
            set
            {
                __isset.BoardOrderChangeItemUpdate = true;
                this._BoardOrderChangeItemUpdate = value;
            }
        }

        private QuavaRix.BoardOrderChangeSpecialInfo _BoardOrderChangeSpecialInfo;
        /// <summary>
        /// 특별한 주문 정보
        /// </summary>
        public QuavaRix.BoardOrderChangeSpecialInfo BoardOrderChangeSpecialInfo
        {
            get
            {
                return _BoardOrderChangeSpecialInfo;
            }
            set
            {
                __isset.BoardOrderChangeSpecialInfo = true;
                this._BoardOrderChangeSpecialInfo = value;
            }
        }

        /// <summary>
        /// All four flags start false, and a flag stays true once set, even if the property is
        /// later set to null.
        /// </summary>
        private Isset __isset;
        private struct Isset
        {
            public bool BoardOrderChangeItemAdd;
            public bool BoardOrderChangeItemState;
            public bool BoardOrderChangeItemUpdate;
            public bool BoardOrderChangeSpecialInfo;
        }

        public BoardOrderChangeBase()
        {
        }

        /// <summary>
        /// Reads nested structs until Stop. Field order on the wire does not matter, and a repeated
        /// ID replaces the earlier object.
        /// </summary>
        public void Read(global::Thrift.Protocol.TProtocol iprot)
        {
            // The nested Read calls below add to this same depth count, so a chain of nested
            // structs shares one limit; the finally block restores the count.
            iprot.IncrementRecursionDepth();
            try
            {
                iprot.ReadStructBegin();
                while (true)
                {
                    global::Thrift.Protocol.TField field = iprot.ReadFieldBegin();
                    if (field.Type == global::Thrift.Protocol.TType.Stop)
                    {
                        break;
                    }

                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == global::Thrift.Protocol.TType.Struct)
                            {
                                // The new object is stored before it is filled, so if its Read
                                // throws, the property already holds a partly read instance.
                                BoardOrderChangeItemAdd = new global::QuavaRix.BoardOrderChangeItemAdd();
                                BoardOrderChangeItemAdd.Read(iprot);
                            }
                            else
                            {
                                // A wrong wire type for ID 1 is skipped, and any earlier value is
                                // kept.
                                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 2:
                            if (field.Type == global::Thrift.Protocol.TType.Struct)
                            {
                                BoardOrderChangeItemState = new global::QuavaRix.BoardOrderChangeItemState();
                                BoardOrderChangeItemState.Read(iprot);
                            }
                            else
                            {
                                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 3:
                            if (field.Type == global::Thrift.Protocol.TType.Struct)
                            {
                                BoardOrderChangeItemUpdate = new global::QuavaRix.BoardOrderChangeItemUpdate();
                                BoardOrderChangeItemUpdate.Read(iprot);
                            }
                            else
                            {
                                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 4:
                            if (field.Type == global::Thrift.Protocol.TType.Struct)
                            {
                                BoardOrderChangeSpecialInfo = new global::QuavaRix.BoardOrderChangeSpecialInfo();
                                BoardOrderChangeSpecialInfo.Read(iprot);
                            }
                            else
                            {
                                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        // Unknown IDs are skipped by wire type so the next field header is read
                        // from the right position.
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
        /// Writes the header, then each present nested struct framed by its own field header, then
        /// Stop.
        /// </summary>
        public void Write(global::Thrift.Protocol.TProtocol oprot)
        {
            oprot.IncrementRecursionDepth();
            try
            {
                global::Thrift.Protocol.TStruct struc = new global::Thrift.Protocol.TStruct("BoardOrderChangeBase");
                oprot.WriteStructBegin(struc);
                global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
                // Both checks are needed. The flag alone would call Write on null after a null
                // assignment, and the null check alone would ignore whether the field was ever
                // assigned.
                if (BoardOrderChangeItemAdd != null && __isset.BoardOrderChangeItemAdd)
                {
                    field.Name = "BoardOrderChangeItemAdd";
                    field.Type = global::Thrift.Protocol.TType.Struct;
                    field.ID = 1;
                    oprot.WriteFieldBegin(field);
                    // The nested object writes its own struct header, fields and Stop marker
                    // inside this field.
                    BoardOrderChangeItemAdd.Write(oprot);
                    oprot.WriteFieldEnd();
                }
                if (BoardOrderChangeItemState != null && __isset.BoardOrderChangeItemState)
                {
                    field.Name = "BoardOrderChangeItemState";
                    field.Type = global::Thrift.Protocol.TType.Struct;
                    field.ID = 2;
                    oprot.WriteFieldBegin(field);
                    BoardOrderChangeItemState.Write(oprot);
                    oprot.WriteFieldEnd();
                }
                if (BoardOrderChangeItemUpdate != null && __isset.BoardOrderChangeItemUpdate)
                {
                    field.Name = "BoardOrderChangeItemUpdate";
                    field.Type = global::Thrift.Protocol.TType.Struct;
                    field.ID = 3;
                    oprot.WriteFieldBegin(field);
                    BoardOrderChangeItemUpdate.Write(oprot);
                    oprot.WriteFieldEnd();
                }
                if (BoardOrderChangeSpecialInfo != null && __isset.BoardOrderChangeSpecialInfo)
                {
                    field.Name = "BoardOrderChangeSpecialInfo";
                    field.Type = global::Thrift.Protocol.TType.Struct;
                    field.ID = 4;
                    oprot.WriteFieldBegin(field);
                    BoardOrderChangeSpecialInfo.Write(oprot);
                    oprot.WriteFieldEnd();
                }
                // Ends the field sequence so the reader's loop stops here.
                oprot.WriteFieldStop();
                oprot.WriteStructEnd();
            }
            finally
            {
                oprot.DecrementRecursionDepth();
            }
        }
    } // class BoardOrderChangeBase
} // namespace QuavaRix
