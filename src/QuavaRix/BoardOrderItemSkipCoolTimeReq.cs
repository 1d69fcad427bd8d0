/*
 * Moves a request holding one integer slot number to and from a Thrift protocol. Write sends field
 * 1 only after SlotNo has been assigned. Read assigns the value through the property, which sets
 * the same presence flag, so an instance that has been read writes back the same set of fields.
 */
#pragma warning disable 1591

using Thrift.Protocol;

namespace QuavaRix
{

/// <summary>
/// * [id = 2024] * - 発注ボードのアイテム注文の配達キャンセルリクエスト
/// </summary>
    public class BoardOrderItemSkipCoolTimeReq : ReqBase, Thrift.Protocol.TBase
    {
        private int _SlotNo;

        public int SlotNo
        {
            get
            {
                return _SlotNo;
            }
            set
            {
                // The flag is raised on every assignment, including an assignment of 0, so Write
                // still sends a zero that was set on purpose. A value that was never assigned is
                // left out of the output entirely.
                __isset.SlotNo = true;
                this._SlotNo = value;
            }
        }

        public void Read (Thrift.Protocol.TProtocol ip)
        {
            ip.IncrementRecursionDepth();
            try
            {
                ip.ReadStructBegin();
                while (true)
                {
                    Thrift.Protocol.TField field = ip.ReadFieldBegin();
                    if (field.Type == Thrift.Protocol.TType.Stop) { 
                        break;
                    }
                    // Only ID 1 is known here. Any other ID is skipped, and so is ID 1 when it
                    // arrives with a type other than I32, so the read goes on past fields it
                    // cannot use.
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == Thrift.Protocol.TType.I32) {
                                SlotNo = ip.ReadI32();
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        default: 
                            Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            break;
                    }
                    // This must follow every field, including skipped ones, so the protocol stays
                    // in step before the next header is read.
                    ip.ReadFieldEnd();
                }
                ip.ReadStructEnd();
            }
            finally
            {
                // This sits in finally so the nesting counter goes back down even when a read
                // throws partway through.
                ip.DecrementRecursionDepth();
            }
        }

        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                TStruct struc = new TStruct("BoardOrderItemSkipCoolTimeReq");
                op.WriteStructBegin(struc);
                TField field = new TField();
                if (__isset.SlotNo) {
                    field.Name = "SlotNo";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    op.WriteI32(SlotNo);
                    op.WriteFieldEnd();
                }
                // The stop marker is written even when SlotNo is unset. That produces an empty
                // struct, which Read accepts and leaves SlotNo at 0.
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
            public bool SlotNo;
        }
    }
}
