/*
 * Carries a list of letter change records as a Thrift struct whose only field, ID 1, is a list of
 * LetterChangeBase elements. Read rebuilds the list element by element, delegating each element's
 * body to LetterChangeBase.Read. Write streams the list back as a count header followed by each
 * element's own Write. Assigning the property, directly or during Read, sets the Isset flag that
 * Write checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
    /// <summary>
    /// 편지변화 알림
    /// </summary>
    public class LetterChangeNoti : NotiBase, TBase
    {
        private List<LetterChangeBase> _LetterChangeList;

        public List<LetterChangeBase> LetterChangeList
        {
            get
            {
                return _LetterChangeList;
            }
            set
            {
                __isset.LetterChangeList = true;
                this._LetterChangeList = value;
            }
        }


        public void Read (TProtocol ip)
        {
            // Paired with the finally so the depth counter is restored even when reading an
            // element throws.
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
                            // Only a List-typed field 1 is read; any other type under that ID is
                            // skipped and the property stays untouched.
                            if (field.Type == TType.List) {
                                {
                                    // A new list is made even when the header count is 0, so an
                                    // empty incoming list reads as an empty list rather than null;
                                    // a repeated field 1 replaces the earlier list.
                                    LetterChangeList = new List<LetterChangeBase>();
                                    TList _list6 = ip.ReadListBegin();
                                    // The header's count drives the loop; for a count of 3, three
                                    // LetterChangeBase objects are read and appended in stream
                                    // order.
                                    for( int _i7 = 0; _i7 < _list6.Count; ++_i7)
                                    {
                                        LetterChangeBase _elem8;
                                        _elem8 = new LetterChangeBase();
                                        _elem8.Read(ip);
                                        LetterChangeList.Add(_elem8);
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
                TStruct struc = new TStruct("LetterChangeNoti");
                op.WriteStructBegin(struc);
                TField field = new TField();
                // A list that is null, unset or empty produces no field 1; a set but empty list is
                // therefore omitted, and the receiver's LetterChangeList stays null.
                if (LetterChangeList != null && __isset.LetterChangeList) {
                    if (LetterChangeList.Count > 0) {
                        field.Name = "LetterChangeList";
                        field.Type = TType.List;
                        field.ID = 1;
                        op.WriteFieldBegin(field);
                        {
                            // The header declares element type Struct and the current count; the
                            // list must not change length during the foreach, or List enumeration
                            // throws.
                            op.WriteListBegin(new TList(TType.Struct, LetterChangeList.Count));
                            foreach (LetterChangeBase _iter9 in LetterChangeList)
                            {
                                _iter9.Write(op);
                            }
                            op.WriteListEnd();
                        }
                        op.WriteFieldEnd();
                    }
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
        /// Tracks whether LetterChangeList was assigned; false on a new instance.
        /// </summary>
        private Isset __isset;
        private struct Isset
        {
            public bool LetterChangeList;
        }
    }
}
