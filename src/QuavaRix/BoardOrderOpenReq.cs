/*
 * Moves a request that has no fields to and from a Thrift protocol. Write sends an empty struct,
 * and Read consumes one.
 */
#pragma warning disable 1591

using Thrift.Protocol;

namespace QuavaRix
{

/// <summary>
/// * [id = 2003] * - 発注ボードのオープンリクエスト
/// </summary>
    public class BoardOrderOpenReq : ReqBase, Thrift.Protocol.TBase
    {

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
                    // With no known IDs, every incoming field is skipped. A payload that carries
                    // extra fields still reads without error.
                    switch (field.ID)
                    {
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

        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                TStruct struc = new TStruct("BoardOrderOpenReq");
                op.WriteStructBegin(struc);
                // Only the stop marker is written, which is all Read's loop needs in order to end.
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
