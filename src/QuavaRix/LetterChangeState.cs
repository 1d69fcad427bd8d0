/*
 * Describes a state change for one letter: its number, the new LetterState and a removal time.
 * Over Thrift these are fields 1 and 2, both 32-bit integers with the state cast to and from its
 * integer value, and field 3, a 64-bit tick count. Each setter flags its member in Isset, and
 * Write includes only flagged members. Read assigns through the setters, so a round-tripped object
 * keeps the same flags.
 */
using System;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
    /// <summary>
    /// 편지 상태 변경
    /// </summary>
    public class LetterChangeState : TBase
    {
        private int _LetterNo;
        private LetterState _State;
        /// <summary>
        /// Unassigned, this is default(DateTime), which is 0 ticks; it is not written unless the
        /// setter has run.
        /// </summary>
        private DateTime _WillRemoveAt;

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

        public LetterState State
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

        public DateTime WillRemoveAt
        {
            get
            {
                return _WillRemoveAt;
            }
            set
            {
                __isset.WillRemoveAt = true;
                this._WillRemoveAt = value;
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
                    // Each case checks the wire type before reading; a mismatched type is skipped
                    // so later fields still start at the right position.
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == TType.I32) {
                                LetterNo = ip.ReadI32();
                            } else { 
                                TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 2:
                            if (field.Type == TType.I32) {
                                // The integer is cast without a range check; a number with no
                                // matching LetterState member is kept as that raw value.
                                State = (LetterState)ip.ReadI32();
                            } else { 
                                TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 3:
                            if (field.Type == TType.I64) {
                                // The raw 64-bit value is taken as DateTime ticks: 10,000,000
                                // ticks is one second after DateTime.MinValue, and a negative or
                                // too-large value makes the constructor throw
                                // ArgumentOutOfRangeException.
                                WillRemoveAt = new DateTime(ip.ReadI64());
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
                TStruct struc = new TStruct("LetterChangeState");
                op.WriteStructBegin(struc);
                TField field = new TField();
                if (__isset.LetterNo) {
                    field.Name = "LetterNo";
                    field.Type = TType.I32;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    op.WriteI32(LetterNo);
                    op.WriteFieldEnd();
                }
                if (__isset.State) {
                    field.Name = "State";
                    field.Type = TType.I32;
                    field.ID = 2;
                    op.WriteFieldBegin(field);
                    // Sends the enum's underlying integer, the inverse of the cast in Read.
                    op.WriteI32((int)State);
                    op.WriteFieldEnd();
                }
                if (__isset.WillRemoveAt) {
                    field.Name = "WillRemoveAt";
                    field.Type = TType.I64;
                    field.ID = 3;
                    op.WriteFieldBegin(field);
                    // Only Ticks is sent, so the Kind of WillRemoveAt is not carried; the reader
                    // always gets Kind Unspecified.
                    op.WriteI64(WillRemoveAt.Ticks);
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
        /// One flag per property; all start false.
        /// </summary>
        private Isset __isset;
        private struct Isset
        {
            public bool LetterNo;
            public bool State;
            public bool WillRemoveAt;
        }
    }
}
