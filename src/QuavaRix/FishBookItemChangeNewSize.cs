/*
 * Carries an item reference, a grade and a new size, and serializes them as a Thrift struct with
 * field IDs 1, 2 and 3, typed i64, i16 and i32. Assigning a property marks it in the private Isset
 * record. Write sends only marked fields, in ID order, and Read sets properties through the same
 * setters, so whatever it decodes becomes marked. A round trip therefore keeps the set/unset
 * state: if only NewSize = 5 is assigned, the stream holds just field 3, and a fresh reader ends
 * with ItemRef and Grade at 0 and unmarked.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;
namespace QuavaRix
{
    public class FishBookItemChangeNewSize : TBase
    {
        private long _ItemRef;
        private short _Grade;
        private int _NewSize;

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

        public int NewSize
        {
            get
            {
                return _NewSize;
            }
            set
            {
                __isset.NewSize = true;
                this._NewSize = value;
            }
        }


        /// <summary>
        /// Presence flags for the three properties; nothing here clears them, so a reused instance
        /// keeps fields marked by earlier reads or assignments.
        /// </summary>
        private Isset __isset;
        private struct Isset {
            public bool ItemRef;
            public bool Grade;
            public bool NewSize;
        }

        public FishBookItemChangeNewSize()
        {
        }

        public void Read(TProtocol ip)
        {
            // Paired with the decrement in finally, so the protocol's depth counter stays balanced
            // when a field read throws.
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
                    // Unknown IDs, and known IDs carrying an unexpected wire type, are skipped
                    // rather than failing; e.g. a field 3 sent as i64 leaves NewSize as it was.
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
                        case 3:
                            if (field.Type == TType.I32) {
                                NewSize = ip.ReadI32();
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
                TStruct struc = new TStruct("FishBookItemChangeNewSize");
                op.WriteStructBegin(struc);
                // The same TField value is refilled for each field that is present, so Name, Type
                // and ID are all set again before each WriteFieldBegin.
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
                if (__isset.NewSize) {
                    field.Name = "NewSize";
                    field.Type = TType.I32;
                    field.ID = 3;
                    op.WriteFieldBegin(field);
                    op.WriteI32(NewSize);
                    op.WriteFieldEnd();
                }
                // Written even when no field was set, giving an empty struct that Read accepts
                // with every property left at its default.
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
