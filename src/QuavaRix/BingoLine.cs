#pragma warning disable 0105
using _Thrift = global::Thrift;
#pragma warning restore 0105

namespace QuavaRix
{
    /// <summary>
    /// 빙고판 보상
    /// </summary>
    public class BingoLine : global::Thrift.Protocol.TBase
    {
        /// <summary>
        /// Backing value for field ID 1, carried on the wire as a 16-bit integer. The setter takes
        /// any short, so the 1 to 10 range in the summary is not checked here.
        /// </summary>
        private short _LineNo;

        /// <summary>
        /// 빙고판 줄수. 1~10
        /// </summary>
        public short LineNo
        {
            get
            {
                return _LineNo;
            }
            set
            {
                // Raising the flag is what makes Write include this field. Assigning 0 still
                // counts, so after LineNo = 0 the field is written as ID 1 with value 0.
                __isset.LineNo = true;
                this._LineNo = value;
            }
        }

        private global::QuavaRix.BingoBoxState _LineState;

        public global::QuavaRix.BingoBoxState LineState
        {
            get
            {
                return _LineState;
            }
            set
            {
                __isset.LineState = true;
                this._LineState = value;
            }
        }

        private global::QuavaRix.Blueprint.BingoLineRewardType _RewardType;

        public global::QuavaRix.Blueprint.BingoLineRewardType RewardType
        {
            get
            {
                return _RewardType;
            }
            set
            {
                __isset.RewardType = true;
                this._RewardType = value;
            }
        }

        private int _RewardCountOrID;

        public int RewardCountOrID
        {
            get
            {
                return _RewardCountOrID;
            }
            set
            {
                __isset.RewardCountOrID = true;
                this._RewardCountOrID = value;
            }
        }

        /// <summary>
        /// Isset
        /// </summary>
        private Isset __isset;
        /// <summary>
        /// One flag per property, all false on construction, so a freshly built BingoLine writes an
        /// empty struct until something is assigned or read.
        /// </summary>
        private struct Isset
        {
            public bool LineNo;
            public bool LineState;
            public bool RewardType;
            public bool RewardCountOrID;
        }

        public BingoLine()
        {
        }

        /// <summary>
        /// Reads fields in any order until the Stop marker, matching each by ID and expected wire
        /// type. A known ID with the wrong type, or an unknown ID, is skipped and leaves that
        /// property and its flag untouched.
        /// </summary>
        public void Read(global::Thrift.Protocol.TProtocol iprot)
        {
            // Paired with the finally block below so the protocol's nesting count is restored even
            // when a read throws partway through.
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
                            if (field.Type == global::Thrift.Protocol.TType.I16)
                            {
                                LineNo = iprot.ReadI16();
                            }
                            else
                            {
                                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 2:
                            if (field.Type == global::Thrift.Protocol.TType.I32)
                            {
                                // The raw 32-bit value is cast straight to the enum, so a number
                                // with no named member still lands in LineState as that number.
                                LineState = (global::QuavaRix.BingoBoxState)iprot.ReadI32();
                            }
                            else
                            {
                                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 3:
                            if (field.Type == global::Thrift.Protocol.TType.I32)
                            {
                                RewardType = (global::QuavaRix.Blueprint.BingoLineRewardType)iprot.ReadI32();
                            }
                            else
                            {
                                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 4:
                            if (field.Type == global::Thrift.Protocol.TType.I32)
                            {
                                // Read as a plain int; this method does not tie it to the value of
                                // RewardType.
                                RewardCountOrID = iprot.ReadI32();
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
        /// Writes the struct header, then each flagged field in ID order 1 to 4, then the Stop
        /// marker that ends the reading loop on the other side.
        /// </summary>
        public void Write(global::Thrift.Protocol.TProtocol oprot)
        {
            oprot.IncrementRecursionDepth();
            try
            {
                global::Thrift.Protocol.TStruct struc = new global::Thrift.Protocol.TStruct("BingoLine");
                oprot.WriteStructBegin(struc);
                // One TField is reused for every field; each block sets Name, Type and ID before
                // WriteFieldBegin, so nothing carries over from the previous field.
                global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
                if (__isset.LineNo)  {
                    field.Name = "LineNo";
                    field.Type = global::Thrift.Protocol.TType.I16;
                    field.ID = 1;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI16(LineNo);
                    oprot.WriteFieldEnd();
                }
                if (__isset.LineState)  {
                    field.Name = "LineState";
                    field.Type = global::Thrift.Protocol.TType.I32;
                    field.ID = 2;
                    oprot.WriteFieldBegin(field);
                    // The enum goes out as its underlying int, the reverse of the cast in Read.
                    oprot.WriteI32((int)LineState);
                    oprot.WriteFieldEnd();
                }
                if (__isset.RewardType)  {
                    field.Name = "RewardType";
                    field.Type = global::Thrift.Protocol.TType.I32;
                    field.ID = 3;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI32((int)RewardType);
                    oprot.WriteFieldEnd();
                }
                if (__isset.RewardCountOrID)  {
                    field.Name = "RewardCountOrID";
                    field.Type = global::Thrift.Protocol.TType.I32;
                    field.ID = 4;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI32(RewardCountOrID);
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
