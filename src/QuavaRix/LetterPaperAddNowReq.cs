/*
 * Asks to add letter paper immediately, carrying only a crystal cost as Thrift field 1, a 32-bit
 * integer. The setter flags the cost as assigned, Read assigns through that setter, and Write
 * sends the cost only when the flag is true.
 */
using System;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
    /// <summary>
    /// 편지지 즉시 추가
    /// </summary>
    public class LetterPaperAddNowReq : ReqBase, TBase
    {
        private int _CostCrystal;

        public int CostCrystal
        {
            get
            {
                return _CostCrystal;
            }
            set
            {
                __isset.CostCrystal = true;
                this._CostCrystal = value;
            }
        }


        public void Read (TProtocol ip)
        {
            ip.IncrementRecursionDepth();
            try
            {
                
                TField field;
                ip.ReadStructBegin();
                while (true)
                {
                    field = ip.ReadFieldBegin();
                    if (field.Type == TType.Stop) { 
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            // Field 1 of any other type is skipped; CostCrystal then keeps its
                            // prior value and flag.
                            if (field.Type == TType.I32) {
                                CostCrystal = ip.ReadI32();
                            } else { 
                                TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        default: 
                            TProtocolUtil.Skip(ip, field.Type);
                            break;
                    }
                    ip.ReadFieldEnd();
                }
                ip.ReadStructEnd();
            }
            finally
            {
                // Restores the depth counter whether or not reading succeeded.
                ip.DecrementRecursionDepth();
            }
        }

        public void Write(TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                TStruct struc = new TStruct("LetterPaperAddNowReq");
                op.WriteStructBegin(struc);
                TField field = new TField();
                // Zero and negative costs are written like any other value once assigned; no range
                // is enforced here.
                if (__isset.CostCrystal) {
                    field.Name = "CostCrystal";
                    field.Type = TType.I32;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    op.WriteI32(CostCrystal);
                    op.WriteFieldEnd();
                }
                op.WriteFieldStop();
                op.WriteStructEnd();
            }
            finally
            {
                op.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// Starts with the flag false, so a new request writes only the Stop marker.
        /// </summary>
        private Isset __isset;
        private struct Isset
        {
            public bool CostCrystal;
        }
    }
}
