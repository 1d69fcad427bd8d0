/*
 * Holds an item reference (64-bit) and a grade (16-bit), and moves them through a Thrift protocol
 * as a struct with field IDs 1 and 2. Each property setter flags its field in a private Isset
 * record, and Write sends only flagged fields. So a value assigned 0 is still sent, while one
 * never assigned is left out. Read fills the same properties, so each field it accepts becomes
 * flagged and a later Write sends it again.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;
namespace QuavaRix
{
    public class FishBookItemChangeCollectReward : TBase
    {
        private long _ItemRef;
        private short _Grade;

        public long ItemRef
        {
            get
            {
                return _ItemRef;
            }
            set
            {
                __isset.ItemRef = true;
                this._ItemRef = value;
            }
        }

        public short Grade
        {
            get
            {
                return _Grade;
            }
            set
            {
                __isset.Grade = true;
                this._Grade = value;
            }
        }


        /// <summary>
        /// Tracks which properties have been assigned; the flags are only ever set and never
        /// cleared, so once set a field goes out in every later Write.
        /// </summary>
        private Isset __isset;
        private struct Isset {
            public bool ItemRef;
            public bool Grade;
        }

        public FishBookItemChangeCollectReward()
        {
        }

        public void Read(TProtocol ip)
        {
            // Counts nesting so the protocol can bound how deep structures go; the finally below
            // undoes the count even if reading throws.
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
                    // Fields may arrive in any order. A known ID with the wrong wire type, and any
                    // unknown ID, is skipped rather than rejected. Fields missing from the stream
                    // keep their current values, e.g. 0 on a fresh instance, and their flags stay
                    // as they were.
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == TType.I64) {
                                ItemRef = ip.ReadI64();
                            } else { 
                                TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 2:
                            if (field.Type == TType.I16) {
                                Grade = ip.ReadI16();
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
                TStruct struc = new TStruct("FishBookItemChangeCollectReward");
                op.WriteStructBegin(struc);
                // One TField is reused for every field; each block below overwrites its name, type
                // and ID before writing.
                TField field = new TField();
                if (__isset.ItemRef) {
                    field.Name = "ItemRef";
                    field.Type = TType.I64;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    op.WriteI64(ItemRef);
                    op.WriteFieldEnd();
                }
                if (__isset.Grade) {
                    field.Name = "Grade";
                    field.Type = TType.I16;
                    field.ID = 2;
                    op.WriteFieldBegin(field);
                    op.WriteI16(Grade);
                    op.WriteFieldEnd();
                }
                // The stop marker closes the struct; Read's loop depends on it to end.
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
