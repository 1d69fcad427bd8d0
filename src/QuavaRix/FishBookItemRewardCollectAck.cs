/*
 * Reply payload that carries a result code and two lists of change records, serialized as a Thrift
 * struct: field 1 is an i32 and fields 2 and 3 are lists of structs. Read decodes each list
 * element by constructing a FishBookChangeBase or an AvatarMoneyChangeBase and calling its own
 * Read; Write mirrors this by calling Write on each element. Read, Write and Isset are declared
 * new, hiding those of AckBase. Because the class lists TBase itself, calls through a TBase
 * reference reach these versions, while calls through an AckBase-typed reference run the base
 * ones.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;
namespace QuavaRix
{
    public class FishBookItemRewardCollectAck : AckBase, TBase
    {
        private FishBookResult _Result;
        private List<FishBookChangeBase> _FishBookChangeList;
        private List<AvatarMoneyChangeBase> _MoneyChangeList;

        public FishBookResult Result
        {
            get
            {
                return _Result;
            }
            set
            {
                __isset.Result = true;
                this._Result = value;
            }
        }

        public List<FishBookChangeBase> FishBookChangeList
        {
            get
            {
                return _FishBookChangeList;
            }
            set
            {
                __isset.FishBookChangeList = true;
                this._FishBookChangeList = value;
            }
        }

        public List<AvatarMoneyChangeBase> MoneyChangeList
        {
            get
            {
                return _MoneyChangeList;
            }
            set
            {
                __isset.MoneyChangeList = true;
                this._MoneyChangeList = value;
            }
        }


        private Isset __isset;
        /// <summary>
        /// Presence flags for the three fields above; setting a property marks it, and nothing here
        /// clears a mark.
        /// </summary>
        private new struct Isset {
            public bool Result;
            public bool FishBookChangeList;
            public bool MoneyChangeList;
        }

        public FishBookItemRewardCollectAck()
        {
        }

        public new void Read(TProtocol ip)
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
                            if (field.Type == TType.I32) {
                                // The raw 32-bit value is cast to FishBookResult with no check
                                // here, and Write casts it back with (int).
                                Result = (FishBookResult)ip.ReadI32();
                            } else { 
                                TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 2:
                            if (field.Type == TType.List) {
                                {
                                    // A new list replaces any earlier one, so if field 2 appeared
                                    // twice only the later elements would remain. The element
                                    // count comes from the list header, and each element consumes
                                    // its own nested struct from the stream, in order.
                                    FishBookChangeList = new List<FishBookChangeBase>();
                                    TList _list36 = ip.ReadListBegin();
                                    for( int _i37 = 0; _i37 < _list36.Count; ++_i37)
                                    {
                                        // Elements are always created as FishBookChangeBase
                                        // itself; the list header names only the struct wire type,
                                        // nothing more specific.
                                        FishBookChangeBase _elem38 = new FishBookChangeBase();
                                        _elem38.Read(ip);
                                        FishBookChangeList.Add(_elem38);
                                    }
                                    ip.ReadListEnd();
                                }
                            } else { 
                                TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 3:
                            if (field.Type == TType.List) {
                                {
                                    // Same pattern as field 2: a fresh list whose length comes
                                    // from the header, with each AvatarMoneyChangeBase reading its
                                    // own nested struct.
                                    MoneyChangeList = new List<AvatarMoneyChangeBase>();
                                    TList _list39 = ip.ReadListBegin();
                                    for( int _i40 = 0; _i40 < _list39.Count; ++_i40)
                                    {
                                        AvatarMoneyChangeBase _elem41 = new AvatarMoneyChangeBase();
                                        _elem41.Read(ip);
                                        MoneyChangeList.Add(_elem41);
                                    }
                                    ip.ReadListEnd();
                                }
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

        public new void Write(TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                TStruct struc = new TStruct("FishBookItemRewardCollectAck");
                op.WriteStructBegin(struc);
                TField field = new TField();
                // Result is written whenever it has been assigned, including a value whose integer
                // form is 0.
                if (__isset.Result) {
                    field.Name = "Result";
                    field.Type = TType.I32;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    op.WriteI32((int)Result);
                    op.WriteFieldEnd();
                }
                // A list is sent only if it has been assigned, is non-null and is non-empty. For
                // example, FishBookChangeList = new List<FishBookChangeBase>() leaves field 2 out,
                // so a fresh reader sees null rather than an empty list.
                if (FishBookChangeList != null && __isset.FishBookChangeList && FishBookChangeList.Count != 0) {
                    field.Name = "FishBookChangeList";
                    field.Type = TType.List;
                    field.ID = 2;
                    op.WriteFieldBegin(field);
                    {
                        // The header records struct elements and the current Count, so the list
                        // must not change between this call and the end of the loop, or the count
                        // written would not match the elements sent.
                        op.WriteListBegin(new TList(TType.Struct, FishBookChangeList.Count));
                        foreach (FishBookChangeBase _iter42 in FishBookChangeList)
                        {
                            // Each element writes its own nested struct, so every element must be
                            // non-null.
                            _iter42.Write(op);
                        }
                        op.WriteListEnd();
                    }
                    op.WriteFieldEnd();
                }
                if (MoneyChangeList != null && __isset.MoneyChangeList && MoneyChangeList.Count != 0) {
                    field.Name = "MoneyChangeList";
                    field.Type = TType.List;
                    field.ID = 3;
                    op.WriteFieldBegin(field);
                    {
                        op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
                        foreach (AvatarMoneyChangeBase _iter43 in MoneyChangeList)
                        {
                            _iter43.Write(op);
                        }
                        op.WriteListEnd();
                    }
                    op.WriteFieldEnd();
                }
                // Closes the struct even when nothing above was written, which Read takes as a
                // reply with every field left at its default.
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
