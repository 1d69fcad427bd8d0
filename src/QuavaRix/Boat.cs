/*
 * Moves a record to and from a Thrift protocol. The record holds a reference number, a state, a
 * cool-time count, a list of BoatBox entries, a timestamp and a list of RewardItem entries. Every
 * setter marks its field as present. Write sends only marked fields, in ID order from 1 to 6, and
 * skips lists that are null or empty. The timestamp travels as the I64 tick count of a DateTime.
 * Read rebuilds it from those ticks, so only the tick value survives the trip.
 */
#pragma warning disable 1591

using Thrift.Protocol;

namespace QuavaRix
{

/// <summary>
/// * [type = 4020] * - ボート
/// </summary>
    public class Boat : Thrift.Protocol.TBase
    {
        private int _BoatRef;
        private BoatState _BoatState;
        private int _RewardCoolTime;
        private global::System.Collections.Generic.List<BoatBox> _BoxList;
        private System.DateTime _RewardAt;
        private global::System.Collections.Generic.List<RewardItem> _RewardList;

        /// <summary>
        /// 参照 Boat_M.BoatRef
        /// </summary>
        public int BoatRef
        {
            get
            {
                return _BoatRef;
            }
            set
            {
                // The flag is set on every assignment, so a BoatRef of 0 that was assigned is
                // still written.
                __isset.BoatRef = true;
                this._BoatRef = value;
            }
        }

        /// <summary>
        /// 状態
        /// </summary>
        public BoatState BoatState
        {
            get
            {
                return _BoatState;
            }
            set
            {
                // Assigning the enum's default value still marks the field for Write.
                __isset.BoatState = true;
                this._BoatState = value;
            }
        }

        /// <summary>
        /// * 報酬クールタイム
        /// * 
        /// * - 現在までのクールタイム(秒)
        /// </summary>
        public int RewardCoolTime
        {
            get
            {
                return _RewardCoolTime;
            }
            set
            {
                // The flag is set whenever a value is assigned, so Write sends the field even when
                // that value is 0.
                __isset.RewardCoolTime = true;
                this._RewardCoolTime = value;
            }
        }

        /// <summary>
        /// * 箱リスト
        /// * 
        /// * - ボックス箱リスト
        /// </summary>
        public global::System.Collections.Generic.List<BoatBox> BoxList
        {
            get
            {
                return _BoxList;
            }
            set
            {
                // The stored reference is the caller's list. Changes made to it before Write are
                // included in the output.
                __isset.BoxList = true;
                this._BoxList = value;
            }
        }

        /// <summary>
        /// * 報酬日時
        /// * 
        /// * - 報酬を獲得した遅延日時
        /// </summary>
        public System.DateTime RewardAt
        {
            get
            {
                return _RewardAt;
            }
            set
            {
                // Assigning any DateTime marks the field, including DateTime.MinValue, which is
                // then written as 0 ticks.
                __isset.RewardAt = true;
                this._RewardAt = value;
            }
        }

        /// <summary>
        /// * 報酬のアイテムリスト
        /// * 
        /// * - 報酬として持ち越しているアイテムリスト
        /// </summary>
        public global::System.Collections.Generic.List<RewardItem> RewardList
        {
            get
            {
                return _RewardList;
            }
            set
            {
                __isset.RewardList = true;
                this._RewardList = value;
            }
        }

        public void Read (Thrift.Protocol.TProtocol ip)
        {
            ip.IncrementRecursionDepth();
            try
            {
                ip.ReadStructBegin();
                while (true)
                {
                    Thrift.Protocol.TField field = ip.ReadFieldBegin();
                    if (field.Type == Thrift.Protocol.TType.Stop) { 
                        break;
                    }
                    // Case numbers 1 to 6 must match the IDs used in Write.
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == Thrift.Protocol.TType.I32) {
                                BoatRef = ip.ReadI32();
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 2:
                            if (field.Type == Thrift.Protocol.TType.I32) {
                                // The cast keeps any integer, even one that BoatState does not
                                // define.
                                BoatState = (BoatState)ip.ReadI32();
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 3:
                            if (field.Type == Thrift.Protocol.TType.I32) {
                                RewardCoolTime = ip.ReadI32();
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 4:
                            if (field.Type == Thrift.Protocol.TType.List) {
                                {
                                    // A new list replaces the old one, so reading a record with
                                    // field 4 discards any list assigned earlier.
                                    BoxList = new global::System.Collections.Generic.List<BoatBox>();
                                    TList _list0 = ip.ReadListBegin();
                                    // The loop runs as many times as the count in the list header.
                                    // For example, a header count of 4 reads four BoatBox structs
                                    // in order.
                                    for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                                    {
                                        BoatBox _elem2;
                                        _elem2 = new BoatBox();
                                        _elem2.Read(ip);
                                        BoxList.Add(_elem2);
                                    }
                                    ip.ReadListEnd();
                                }
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 5:
                            if (field.Type == Thrift.Protocol.TType.I64) {
                                // The I64 is taken as ticks. new DateTime(long) gives Kind
                                // Unspecified, so whether the sender's value was UTC or local is
                                // lost. A tick count outside DateTime's range makes the
                                // constructor throw ArgumentOutOfRangeException.
                                RewardAt = new global::System.DateTime(ip.ReadI64());
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 6:
                            if (field.Type == Thrift.Protocol.TType.List) {
                                {
                                    // Same steps as BoxList. An empty header creates an empty
                                    // list, and a field of the wrong type leaves the property
                                    // unchanged.
                                    RewardList = new global::System.Collections.Generic.List<RewardItem>();
                                    TList _list3 = ip.ReadListBegin();
                                    for( int _i4 = 0; _i4 < _list3.Count; ++_i4)
                                    {
                                        RewardItem _elem5;
                                        _elem5 = new RewardItem();
                                        _elem5.Read(ip);
                                        RewardList.Add(_elem5);
                                    }
                                    ip.ReadListEnd();
                                }
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        // Unknown IDs are skipped so that newer fields do not stop the read.
                        default: 
                            Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            break;
                    }
                    ip.ReadFieldEnd();
                }
                ip.ReadStructEnd();
            }
            finally
            {
                // This sits in finally so the depth count is restored even if an element's Read
                // throws.
                ip.DecrementRecursionDepth();
            }
        }

        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                TStruct struc = new TStruct("Boat");
                op.WriteStructBegin(struc);
                // One TField is reused for every block, and each block overwrites Name, Type and
                // ID before writing.
                TField field = new TField();
                if (__isset.BoatRef) {
                    field.Name = "BoatRef";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    op.WriteI32(BoatRef);
                    op.WriteFieldEnd();
                }
                if (__isset.BoatState) {
                    field.Name = "BoatState";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 2;
                    op.WriteFieldBegin(field);
                    // The enum is sent as its underlying integer.
                    op.WriteI32((int)BoatState);
                    op.WriteFieldEnd();
                }
                if (__isset.RewardCoolTime) {
                    field.Name = "RewardCoolTime";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 3;
                    op.WriteFieldBegin(field);
                    op.WriteI32(RewardCoolTime);
                    op.WriteFieldEnd();
                }
                // The list is skipped when null, unset or empty, so an empty BoxList comes back as
                // null after a round trip.
                if (BoxList != null && __isset.BoxList && BoxList.Count != 0) {
                    field.Name = "BoxList";
                    field.Type = Thrift.Protocol.TType.List;
                    field.ID = 4;
                    op.WriteFieldBegin(field);
                    {
                        // The header records the element type and count, and must agree with the
                        // number of elements the loop writes.
                        op.WriteListBegin(new TList((Thrift.Protocol.TType)Thrift.Protocol.TType.Struct, BoxList.Count));
                        foreach (BoatBox _iter6 in BoxList) {
                            _iter6.Write(op);
                        }
                        op.WriteListEnd();
                    }
                    op.WriteFieldEnd();
                }
                if (__isset.RewardAt) {
                    field.Name = "RewardAt";
                    field.Type = Thrift.Protocol.TType.I64;
                    field.ID = 5;
                    op.WriteFieldBegin(field);
                    // Ticks ignores Kind, which is why a UTC value and a local value with the same
                    // clock reading produce the same I64.
                    op.WriteI64(RewardAt.Ticks);
                    op.WriteFieldEnd();
                }
                // RewardList is written under the same three conditions as BoxList.
                if (RewardList != null && __isset.RewardList && RewardList.Count != 0) {
                    field.Name = "RewardList";
                    field.Type = Thrift.Protocol.TType.List;
                    field.ID = 6;
                    op.WriteFieldBegin(field);
                    {
                        op.WriteListBegin(new TList((Thrift.Protocol.TType)Thrift.Protocol.TType.Struct, RewardList.Count));
                        foreach (RewardItem _iter7 in RewardList) {
                            _iter7.Write(op);
                        }
                        op.WriteListEnd();
                    }
                    op.WriteFieldEnd();
                }
                // The stop marker ends Read's loop; it is written even when no field was set.
                op.WriteFieldStop();
                op.WriteStructEnd();
            }
            finally
            {
                op.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// All bits start out false, so a newly built Boat writes only the stop marker.
        /// </summary>
        private Isset __isset;
        private struct Isset {
            public bool BoatRef;
            public bool BoatState;
            public bool RewardCoolTime;
            public bool BoxList;
            public bool RewardAt;
            public bool RewardList;
        }
    }
}
