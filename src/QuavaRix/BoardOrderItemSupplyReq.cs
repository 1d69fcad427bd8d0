/*
 * Moves a request carrying one integer slot number to and from a Thrift protocol. Assigning
 * SlotNo, whether directly or during Read, marks it as present. Write then sends it as field 1
 * followed by the stop marker.
 */
#pragma warning disable 1591

using Thrift.Protocol;

namespace QuavaRix
{

/// <summary>
/// * [id = 2001] * - 発注ボードのアイテム注文の配達リクエスト
/// </summary>
    public class BoardOrderItemSupplyReq : ReqBase, Thrift.Protocol.TBase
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
                // Raising the flag on every assignment means that a deliberate 0 is still sent. A
                // SlotNo that was never assigned is left out of the output, and the reader keeps
                // 0.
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
                    // Only ID 1 with type I32 is stored. Any other ID, or ID 1 with the wrong
                    // type, is skipped so that the read can continue.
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
                    // This is called after both the stored and the skipped branches, so every
                    // field header is paired with an end.
                    ip.ReadFieldEnd();
                }
                ip.ReadStructEnd();
            }
            finally
            {
                // This sits in finally, so the depth counter returns to its earlier value even
                // when reading fails.
                ip.DecrementRecursionDepth();
            }
        }

        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                TStruct struc = new TStruct("BoardOrderItemSupplyReq");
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
                // This runs whether or not SlotNo was written, so an unset request still forms a
                // valid empty struct.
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
