/*
 * Holds up to three optional change records for one letter (an addition, a removal and a state
 * change) and moves them through a Thrift protocol as one struct with field IDs 1, 2 and 3. Each
 * property setter records in the private Isset flags that its value was assigned, and Write emits
 * only members that are both flagged and non-null. Read walks fields until the Stop marker and
 * builds a new nested object for each recognised struct field. That object then reads its own body
 * from the same protocol, raising the protocol's recursion-depth counter in turn.
 */
using System;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
    /// <summary>
    /// 편지 변화 정보
    /// </summary>
    public class LetterChangeBase : TBase
    {
        /// <summary>
        /// Backing fields; each stays null until its setter or Read assigns it, and nothing here
        /// prevents more than one from being set at once.
        /// </summary>
        private LetterChangeAdd _LetterChangeAdd;
        private LetterChangeRemove _LetterChangeRemove;
        private LetterChangeState _LetterChangeState;

        public LetterChangeAdd LetterChangeAdd
        {
            get
            {
                return _LetterChangeAdd;
            }
            set
            {
                // The flag is set whatever the value, so assigning null still marks the member as
                // set; Write's separate null check is what keeps a null member off the wire.
                __isset.LetterChangeAdd = true;
                this._LetterChangeAdd = value;
            }
        }

        public LetterChangeRemove LetterChangeRemove
        {
            get
            {
                return _LetterChangeRemove;
            }
            set
            {
                __isset.LetterChangeRemove = true;
                this._LetterChangeRemove = value;
            }
        }

        public LetterChangeState LetterChangeState
        {
            get
            {
                return _LetterChangeState;
            }
            set
            {
                __isset.LetterChangeState = true;
                this._LetterChangeState = value;
            }
        }


        public void Read (TProtocol ip)
        {
            // Raises the protocol's nesting counter so it can enforce its depth limit; the finally
            // below lowers it again even when a nested read throws.
            ip.IncrementRecursionDepth();
            try
            {
                
                TField field;
                ip.ReadStructBegin();
                // Runs once per incoming field in the order the sender wrote them, not by ID; if
                // an ID arrives twice, the later value replaces the earlier one.
                while (true)
                {
                    field = ip.ReadFieldBegin();
                    if (field.Type == TType.Stop) { 
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            // A field with ID 1 but a type other than Struct is skipped rather
                            // than rejected, leaving LetterChangeAdd as it was.
                            if (field.Type == TType.Struct) {
                                LetterChangeAdd = new LetterChangeAdd();
                                LetterChangeAdd.Read(ip);
                            } else { 
                                TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 2:
                            if (field.Type == TType.Struct) {
                                LetterChangeRemove = new LetterChangeRemove();
                                LetterChangeRemove.Read(ip);
                            } else { 
                                TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 3:
                            if (field.Type == TType.Struct) {
                                LetterChangeState = new LetterChangeState();
                                LetterChangeState.Read(ip);
                            } else { 
                                TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        // Unknown IDs are consumed with Skip so the stream stays aligned on the
                        // next field header.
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
                TStruct struc = new TStruct("LetterChangeBase");
                op.WriteStructBegin(struc);
                // One TField is reused for every member; each block sets Name, Type and ID before
                // WriteFieldBegin, so nothing carries over between blocks.
                TField field = new TField();
                // Example: after LetterChangeAdd = null the flag is true but the null check fails,
                // so no field 1 is written and the reader leaves its copy null.
                if (LetterChangeAdd != null && __isset.LetterChangeAdd) {
                    field.Name = "LetterChangeAdd";
                    field.Type = TType.Struct;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    LetterChangeAdd.Write(op);
                    op.WriteFieldEnd();
                }
                if (LetterChangeRemove != null && __isset.LetterChangeRemove) {
                    field.Name = "LetterChangeRemove";
                    field.Type = TType.Struct;
                    field.ID = 2;
                    op.WriteFieldBegin(field);
                    LetterChangeRemove.Write(op);
                    op.WriteFieldEnd();
                }
                if (LetterChangeState != null && __isset.LetterChangeState) {
                    field.Name = "LetterChangeState";
                    field.Type = TType.Struct;
                    field.ID = 3;
                    op.WriteFieldBegin(field);
                    LetterChangeState.Write(op);
                    op.WriteFieldEnd();
                }
                // The Stop marker ends the reader's field loop; without it Read would go on
                // consuming the following bytes as fields.
                op.WriteFieldStop();
                op.WriteStructEnd();
            }
            finally
            {
                op.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// The default struct has every flag false, so a fresh instance writes only the Stop
        /// marker.
        /// </summary>
        private Isset __isset;
        private struct Isset
        {
            public bool LetterChangeAdd;
            public bool LetterChangeRemove;
            public bool LetterChangeState;
        }
    }
}
