/*
 * Describes a state change for one order slot: a slot number, a new BoardOrderItemState and a
 * cooldown end time. Each is an optional Thrift field flagged by its setter, and Read and Write
 * follow the same flag rules as the other structs here. The DateTime travels as its Ticks count in
 * a 64-bit field and is rebuilt from that count on read.
 */
namespace QuavaRix
{
    /// <summary>
    /// 아이템 상태 변경
    /// </summary>
    public class BoardOrderChangeItemState : global::Thrift.Protocol.TBase
    {
        /// <summary>
        /// Field 1, a 32-bit int; the slot number is not range-checked.
        /// </summary>
        private int _SlotNo;

        public int SlotNo
        {
            get
            {
                return _SlotNo;
            }
            set
            {
                __isset.SlotNo = true;
                this._SlotNo = value;
            }
        }

        private global::QuavaRix.BoardOrderItemState _State;

        public global::QuavaRix.BoardOrderItemState State
        {
            get
            {
                return _State;
            }
            set
            {
                __isset.State = true;
                this._State = value;
            }
        }

        /// <summary>
        /// Held as a DateTime point in time in field 3. It stays at DateTime.MinValue, the default,
        /// until it is set.
        /// </summary>
        private System.DateTime _CoolEndAt;

        /// <summary>
        /// 준비 중 상태까지 남은 시간
        /// </summary>
        public System.DateTime CoolEndAt
        {
            get
            {
                return _CoolEndAt;
            }
            set
            {
                __isset.CoolEndAt = true;
                this._CoolEndAt = value;
            }
        }

        /// <summary>
        /// Isset
        /// </summary>
        private Isset __isset;
        private struct Isset
        {
            public bool SlotNo;
            public bool State;
            public bool CoolEndAt;
        }

        public BoardOrderChangeItemState()
        {
        }

        /// <summary>
        /// Reads until Stop. Each field is accepted only with its expected wire type, and anything
        /// else is skipped without touching the properties.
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
                                SlotNo = iprot.ReadI32();
                            }
                            else
                            {
                                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 2:
                            if (field.Type == global::Thrift.Protocol.TType.I32)
                            {
                                // The raw int is cast to BoardOrderItemState with no membership
                                // check.
                                State = (global::QuavaRix.BoardOrderItemState)iprot.ReadI32();
                            }
                            else
                            {
                                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 3:
                            // Only an I64 field is accepted here; any other type is skipped and
                            // CoolEndAt keeps its value.
                            if (field.Type == global::Thrift.Protocol.TType.I64)
                            {
                                // Rebuilds the DateTime from raw ticks with the long constructor,
                                // so the result's Kind is Unspecified whatever Kind was written. A
                                // tick count outside DateTime's range makes the constructor throw
                                // ArgumentOutOfRangeException.
                                CoolEndAt = new System.DateTime(iprot.ReadI64());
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

        /// <summary>
        /// Writes the flagged fields in the order SlotNo, State, CoolEndAt, then Stop; unflagged
        /// fields are simply absent.
        /// </summary>
        public void Write(global::Thrift.Protocol.TProtocol oprot)
        {
            oprot.IncrementRecursionDepth();
            try
            {
                global::Thrift.Protocol.TStruct struc = new global::Thrift.Protocol.TStruct("BoardOrderChangeItemState");
                oprot.WriteStructBegin(struc);
                global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
                if (__isset.SlotNo)
                {
                    field.Name = "SlotNo";
                    field.Type = global::Thrift.Protocol.TType.I32;
                    field.ID = 1;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI32(SlotNo);
                    oprot.WriteFieldEnd();
                }
                if (__isset.State)
                {
                    field.Name = "State";
                    field.Type = global::Thrift.Protocol.TType.I32;
                    field.ID = 2;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI32((int)State);
                    oprot.WriteFieldEnd();
                }
                if (__isset.CoolEndAt)
                {
                    field.Name = "CoolEndAt";
                    field.Type = global::Thrift.Protocol.TType.I64;
                    field.ID = 3;
                    oprot.WriteFieldBegin(field);
                    // Ticks count 100-nanosecond units from DateTime's minimum value. The value
                    // round-trips exactly, but whether it was UTC or local is not sent, so both
                    // sides must agree on which clock it uses.
                    oprot.WriteI64(CoolEndAt.Ticks);
                    oprot.WriteFieldEnd();
                }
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
