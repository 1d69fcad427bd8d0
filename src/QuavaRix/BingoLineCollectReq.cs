/*
 * Holds a request naming one bingo line and reads and writes it as a Thrift struct. The struct has
 * one optional 16-bit field, LineNo with ID 1, which is sent only after the setter has raised its
 * flag.
 */
using System;



namespace QuavaRix
{
    /// <summary>
    /// 빙고 라인이 꽉찼을 때, 보상 획득 요청
    /// </summary>
    public class BingoLineCollectReq : ReqBase, global::Thrift.Protocol.TBase
    {
        /// <summary>
        /// Any short is accepted; nothing here bounds it to a number of board lines.
        /// </summary>
        private short _LineNo;

        public short LineNo
        {
            get
            {
                return _LineNo;
            }
            set
            {
                __isset.LineNo = true;
                this._LineNo = value;
            }
        }

        /// <summary>
        /// Isset
        /// </summary>
        private Isset __isset;
        private struct Isset
        {
            public bool LineNo;
        }

        public BingoLineCollectReq()
        {
        }

        /// <summary>
        /// Keeps field 1 only when it arrives as I16. Any other type or ID is skipped, so on a new
        /// instance LineNo stays 0 and unflagged.
        /// </summary>
        public void Read(global::Thrift.Protocol.TProtocol iprot)
        {
            // The depth count is restored in the finally block even if reading throws.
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
        /// If the flag is unset, the output is just a header and the Stop marker. That empty struct
        /// reads back with LineNo still unset.
        /// </summary>
        public void Write(global::Thrift.Protocol.TProtocol oprot)
        {
            oprot.IncrementRecursionDepth();
            try
            {
                global::Thrift.Protocol.TStruct struc = new global::Thrift.Protocol.TStruct("BingoLineCollectReq");
                oprot.WriteStructBegin(struc);
                global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
                // An explicit LineNo = 0 still passes this test and is written.
                if (__isset.LineNo)  {
                    field.Name = "LineNo";
                    field.Type = global::Thrift.Protocol.TType.I16;
                    field.ID = 1;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI16(LineNo);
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
