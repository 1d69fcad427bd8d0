/*
 * Answers a request to add letter paper immediately with a LetterResult code, the resulting
 * LetterPaperInfo and a list of currency changes. Over Thrift these are field 1, the result as a
 * 32-bit integer; field 2, a nested struct; and field 3, a list of AvatarMoneyChangeBase structs.
 * Read fills each member through its setter and delegates nested structs and list elements to
 * their own Read. Write emits a member only when it is flagged and, for objects, non-null, and
 * leaves out the list when it is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
    /// <summary>
    /// 편지지 즉시 추가
    /// </summary>
    public class LetterPaperAddNowAck : AckBase, TBase
    {
        private LetterResult _Result;
        private LetterPaperInfo _LetterPaperInfo;
        private List<AvatarMoneyChangeBase> _MoneyChangeList;

        public LetterResult Result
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

        public LetterPaperInfo LetterPaperInfo
        {
            get
            {
                return _LetterPaperInfo;
            }
            set
            {
                __isset.LetterPaperInfo = true;
                this._LetterPaperInfo = value;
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


        public void Read (TProtocol ip)
        {
            // Paired with the finally so the depth counter is restored even when a nested read
            // throws.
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
                                // Cast without validation; a result number outside LetterResult's
                                // members is kept as is.
                                Result = (LetterResult)ip.ReadI32();
                            } else { 
                                TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 2:
                            if (field.Type == TType.Struct) {
                                // A repeated field 2 replaces the earlier object with a freshly
                                // read one.
                                LetterPaperInfo = new LetterPaperInfo();
                                LetterPaperInfo.Read(ip);
                            } else { 
                                TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 3:
                            if (field.Type == TType.List) {
                                {
                                    // A fresh list is created for each field 3, so an incoming
                                    // list with count 0 yields an empty, non-null list.
                                    MoneyChangeList = new List<AvatarMoneyChangeBase>();
                                    TList _list30 = ip.ReadListBegin();
                                    // Reads exactly the header's count of elements, each filled by
                                    // AvatarMoneyChangeBase.Read from the same stream and appended
                                    // in order.
                                    for( int _i31 = 0; _i31 < _list30.Count; ++_i31)
                                    {
                                        AvatarMoneyChangeBase _elem32;
                                        _elem32 = new AvatarMoneyChangeBase();
                                        _elem32.Read(ip);
                                        MoneyChangeList.Add(_elem32);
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

        public void Write(TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                TStruct struc = new TStruct("LetterPaperAddNowAck");
                op.WriteStructBegin(struc);
                TField field = new TField();
                // Result is a value type, so only its flag decides; an unassigned Result is left
                // out rather than sent as 0.
                if (__isset.Result) {
                    field.Name = "Result";
                    field.Type = TType.I32;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    op.WriteI32((int)Result);
                    op.WriteFieldEnd();
                }
                // Flagged but null means no field 2, so the reader's LetterPaperInfo stays null.
                if (LetterPaperInfo != null && __isset.LetterPaperInfo) {
                    field.Name = "LetterPaperInfo";
                    field.Type = TType.Struct;
                    field.ID = 2;
                    op.WriteFieldBegin(field);
                    LetterPaperInfo.Write(op);
                    op.WriteFieldEnd();
                }
                // A null or empty list sends nothing, so a receiver's MoneyChangeList stays null;
                // with two entries, a list header of count 2 is followed by two struct bodies.
                if (MoneyChangeList != null && __isset.MoneyChangeList) {
                    if (MoneyChangeList.Count > 0) {
                        field.Name = "MoneyChangeList";
                        field.Type = TType.List;
                        field.ID = 3;
                        op.WriteFieldBegin(field);
                        {
                            op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
                            foreach (AvatarMoneyChangeBase _iter33 in MoneyChangeList)
                            {
                                _iter33.Write(op);
                            }
                            op.WriteListEnd();
                        }
                        op.WriteFieldEnd();
                    }
                }
                // Ends the field sequence; Read's loop stops on this marker.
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
            public bool Result;
            public bool LetterPaperInfo;
            public bool MoneyChangeList;
        }
    }
}
