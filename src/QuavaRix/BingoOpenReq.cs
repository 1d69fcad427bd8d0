/*
 * Represents a bingo open request that has no fields of its own. Write sends an empty Thrift
 * struct, and Read consumes and discards whatever fields arrive.
 */
using System;



namespace QuavaRix
{
    /// <summary>
    /// 빙고 보관소 오픈 요청
    /// </summary>
    public class BingoOpenReq : ReqBase, global::Thrift.Protocol.TBase
    {
        public BingoOpenReq()
        {
        }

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
                    // With only a default case, every incoming field is skipped according to its
                    // wire type, which keeps the stream aligned up to the Stop marker.
                    switch (field.ID)
                    {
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
                global::Thrift.Protocol.TStruct struc = new global::Thrift.Protocol.TStruct("BingoOpenReq");
                oprot.WriteStructBegin(struc);
                // The Stop marker alone makes the struct empty but well-formed.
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
