/*
 * Identifies one removed letter by number and serialises it as a Thrift struct with a single
 * 32-bit integer field, ID 1. Read stores the number through the property, which flags it as set,
 * and Write emits it only when that flag is true.
 */
using System;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
    /// <summary>
    /// 편지 삭제
    /// </summary>
    public class LetterChangeRemove : TBase
    {
        private int _LetterNo;

        public int LetterNo
        {
            get
            {
                return _LetterNo;
            }
            set
            {
                __isset.LetterNo = true;
                this._LetterNo = value;
            }
        }


        public void Read (TProtocol ip)
        {
            // Paired with the finally so the depth counter is restored even when reading fails.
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
                            // A field 1 of any type other than I32 is skipped, leaving LetterNo
                            // and its flag as they were.
                            if (field.Type == TType.I32) {
                                LetterNo = ip.ReadI32();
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
                ip.DecrementRecursionDepth();
            }
        }

        public void Write(TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                TStruct struc = new TStruct("LetterChangeRemove");
                op.WriteStructBegin(struc);
                TField field = new TField();
                // The flag, not the value, decides: LetterNo = 0 assigned explicitly is written as
                // 0, while a never-assigned 0 is omitted.
                if (__isset.LetterNo) {
                    field.Name = "LetterNo";
                    field.Type = TType.I32;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    op.WriteI32(LetterNo);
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
        /// Default-initialised, so the flag starts false.
        /// </summary>
        private Isset __isset;
        private struct Isset
        {
            public bool LetterNo;
        }
    }
}
