/*
 * Carries a reply made of a result code and eight lists of change records, and moves it to and
 * from a Thrift protocol. Assigning any property sets its bit in the private __isset struct. Write
 * checks those bits, sends the set fields in ID order from 1 to 9 and ends with a stop marker.
 * Read loops over field headers until that marker and assigns through the same properties. Each
 * list element encodes itself by calling its own Read or Write on the same protocol. A list that
 * is null or empty is not sent, so the reader sees it as null.
 */
#pragma warning disable 1591

using Thrift.Protocol;

namespace QuavaRix
{

/// <summary>
/// * [id = 2002] * - 発注ボードのアイテム注文の配達リクエスト返答
/// </summary>
    public class BoardOrderItemSupplyAck : AckBase, Thrift.Protocol.TBase
    {
        /// <summary>
        /// Write ignores this value until the Result setter has run at least once, so the default
        /// enum value alone is never sent.
        /// </summary>
        private BoardOrderResult _Result;
        /// <summary>
        /// Each change list starts out null. It is filled only by assignment or by Read. Write
        /// treats a null list and an empty list the same way and skips both.
        /// </summary>
        private global::System.Collections.Generic.List<BoardOrderChangeBase> _BoardOrderChangeList;
        private global::System.Collections.Generic.List<BingoChangeBase> _BingoChangeList;
        private global::System.Collections.Generic.List<BarnChangeBase> _BarnChangeList;
        private global::System.Collections.Generic.List<SiloChangeBase> _SiloChangeList;
        private global::System.Collections.Generic.List<MainQuestChangeBase> _MainQuestChangeList;
        private global::System.Collections.Generic.List<AchievementChangeBase> _AchievementChangeList;
        private global::System.Collections.Generic.List<GoalItemEventChangeBase> _GoalItemEventChangeList;
        private global::System.Collections.Generic.List<GoalAchieveEventChangeBase> _GoalAchieveEventChangeList;

        /// <summary>
        /// * 結果
        /// * 
        /// * - Ok あり
        /// * - NGParameter 不正なパラメータ
        /// * - NGRequest リクエストエラー(非番号でありえないリクエスト要求)
        /// * - NGNotEnoughMunit ミュニット不足
        /// * - NGNotEnoughItem アイテム不足
        /// * - NGOwnerNotGold 自身のオブジェクトでない
        /// * - NGSlotEmpty 空のスロット
        /// * - NGNotExistPool プールに存在しない
        /// * - NGNotExistBoard 発注ボードに存在しない
        /// * - NGAlreadyUpdate 更新に失敗
        /// * - NGNotEnoughLimit 残数不足
        /// * - NGInvalidPlayerLevel プレイヤーレベル不足
        /// * - NGTimeHasNotPassed 時間が足りない
        /// * - NGMaxSlotCount 発注枠の上限
        /// * - NGGiftDisallowed 贈り物が許可されていない
        /// </summary>
        public BoardOrderResult Result
        {
            get
            {
                return _Result;
            }
            set
            {
                // The flag is set before the value is stored, so assigning the enum's default
                // still counts as present and is written as field 1.
                __isset.Result = true;
                this._Result = value;
            }
        }

        /// <summary>
        /// * 変化通知リスト
        /// * 
        /// * - 発注ボードの注文リスト
        /// </summary>
        public global::System.Collections.Generic.List<BoardOrderChangeBase> BoardOrderChangeList
        {
            get
            {
                return _BoardOrderChangeList;
            }
            set
            {
                // Assigning null still raises the flag. Write's null check then skips the field,
                // so a null list never reaches the foreach loop.
                __isset.BoardOrderChangeList = true;
                this._BoardOrderChangeList = value;
            }
        }

        /// <summary>
        /// Gets or Sets BingoChangeList
        /// </summary>
        public global::System.Collections.Generic.List<BingoChangeBase> BingoChangeList
        {
            get
            {
                return _BingoChangeList;
            }
            set
            {
                __isset.BingoChangeList = true;
                // The setter stores the reference it is given. Items added to that list after the
                // assignment are therefore included in a later Write.
                this._BingoChangeList = value;
            }
        }

        /// <summary>
        /// Gets or Sets BarnChangeList
        /// </summary>
        public global::System.Collections.Generic.List<BarnChangeBase> BarnChangeList
        {
            get
            {
                return _BarnChangeList;
            }
            set
            {
                __isset.BarnChangeList = true;
                // Like the other list setters, this raises the flag once and never lowers it. Only
                // an empty or null list stops Write from sending field 4.
                this._BarnChangeList = value;
            }
        }

        /// <summary>
        /// Gets or Sets SiloChangeList
        /// </summary>
        public global::System.Collections.Generic.List<SiloChangeBase> SiloChangeList
        {
            get
            {
                return _SiloChangeList;
            }
            set
            {
                __isset.SiloChangeList = true;
                // Once this flag is raised there is no way to clear it. Setting the list to null
                // is how a caller keeps field 5 out of the output.
                this._SiloChangeList = value;
            }
        }

        /// <summary>
        /// Gets or Sets MainQuestChangeList
        /// </summary>
        public global::System.Collections.Generic.List<MainQuestChangeBase> MainQuestChangeList
        {
            get
            {
                return _MainQuestChangeList;
            }
            set
            {
                __isset.MainQuestChangeList = true;
                // The stored reference is shared with the caller. Clearing that list before Write
                // has the same effect as never setting it.
                this._MainQuestChangeList = value;
            }
        }

        /// <summary>
        /// Gets or Sets AchievementChangeList
        /// </summary>
        public global::System.Collections.Generic.List<AchievementChangeBase> AchievementChangeList
        {
            get
            {
                return _AchievementChangeList;
            }
            set
            {
                __isset.AchievementChangeList = true;
                // Field 7 uses the same rule as the other lists: it is sent only when the flag is
                // set and the list has at least one element.
                this._AchievementChangeList = value;
            }
        }

        /// <summary>
        /// Gets or Sets GoalItemEventChangeList
        /// </summary>
        public global::System.Collections.Generic.List<GoalItemEventChangeBase> GoalItemEventChangeList
        {
            get
            {
                return _GoalItemEventChangeList;
            }
            set
            {
                __isset.GoalItemEventChangeList = true;
                // Read calls this setter with a new list built from the stream, so any reference a
                // caller held to the previous list is no longer updated.
                this._GoalItemEventChangeList = value;
            }
        }

        /// <summary>
        /// Gets or Sets GoalAchieveEventChangeList
        /// </summary>
        public global::System.Collections.Generic.List<GoalAchieveEventChangeBase> GoalAchieveEventChangeList
        {
            get
            {
                return _GoalAchieveEventChangeList;
            }
            set
            {
                __isset.GoalAchieveEventChangeList = true;
                // This is the last property and maps to field 9, which is the final field Write
                // emits before the stop marker.
                this._GoalAchieveEventChangeList = value;
            }
        }

        public void Read (Thrift.Protocol.TProtocol ip)
        {
            // This counts one more level of struct nesting for the protocol. The decrement in
            // finally keeps the count balanced even if parsing throws.
            ip.IncrementRecursionDepth();
            try
            {
                ip.ReadStructBegin();
                while (true)
                {
                    // Each pass reads one field header. A header of type Stop ends the struct;
                    // Write always places that marker after its last field.
                    Thrift.Protocol.TField field = ip.ReadFieldBegin();
                    if (field.Type == Thrift.Protocol.TType.Stop) { 
                        break;
                    }
                    // The case numbers must match the field IDs in Write. If one side changes
                    // without the other, the value falls into the default branch and is skipped.
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == Thrift.Protocol.TType.I32) {
                                // The cast accepts any 32-bit value. A code that BoardOrderResult
                                // does not define is kept as it is rather than rejected.
                                Result = (BoardOrderResult)ip.ReadI32();
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 2:
                            // A list is required under ID 2. Any other wire type is skipped whole,
                            // and the property keeps whatever it held before.
                            if (field.Type == Thrift.Protocol.TType.List) {
                                {
                                    // A new list replaces any earlier one. If an instance is read
                                    // twice, or field 2 appears twice in one stream, only the last
                                    // list survives.
                                    BoardOrderChangeList = new global::System.Collections.Generic.List<BoardOrderChangeBase>();
                                    TList _list4 = ip.ReadListBegin();
                                    // The loop runs as many times as the count in the list header.
                                    // For example, a header count of 3 reads three structs in a
                                    // row and then stops.
                                    for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
                                    {
                                        BoardOrderChangeBase _elem6;
                                        _elem6 = new BoardOrderChangeBase();
                                        // The element reads its own nested struct starting at the
                                        // current stream position, so this list's framing depends
                                        // on that Read consuming exactly one struct.
                                        _elem6.Read(ip);
                                        BoardOrderChangeList.Add(_elem6);
                                    }
                                    // This closes the list opened by ReadListBegin. Leaving it out
                                    // would leave the protocol out of step for the field-end call
                                    // that follows.
                                    ip.ReadListEnd();
                                }
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 3:
                            if (field.Type == Thrift.Protocol.TType.List) {
                                {
                                    // Field 3 follows the same steps as field 2. Elements are
                                    // appended in the order they arrive, so the list keeps the
                                    // sender's order.
                                    BingoChangeList = new global::System.Collections.Generic.List<BingoChangeBase>();
                                    TList _list7 = ip.ReadListBegin();
                                    for( int _i8 = 0; _i8 < _list7.Count; ++_i8)
                                    {
                                        BingoChangeBase _elem9;
                                        _elem9 = new BingoChangeBase();
                                        _elem9.Read(ip);
                                        BingoChangeList.Add(_elem9);
                                    }
                                    ip.ReadListEnd();
                                }
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 4:
                            if (field.Type == Thrift.Protocol.TType.List) {
                                {
                                    // Field 4 also starts from a fresh list. A header count of 0
                                    // leaves an empty list rather than null, because the list is
                                    // created before the count is known.
                                    BarnChangeList = new global::System.Collections.Generic.List<BarnChangeBase>();
                                    TList _list10 = ip.ReadListBegin();
                                    for( int _i11 = 0; _i11 < _list10.Count; ++_i11)
                                    {
                                        BarnChangeBase _elem12;
                                        _elem12 = new BarnChangeBase();
                                        _elem12.Read(ip);
                                        BarnChangeList.Add(_elem12);
                                    }
                                    ip.ReadListEnd();
                                }
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 5:
                            if (field.Type == Thrift.Protocol.TType.List) {
                                {
                                    // For field 5, an element whose own Read throws aborts the
                                    // whole read. The outer finally still lowers the depth
                                    // counter.
                                    SiloChangeList = new global::System.Collections.Generic.List<SiloChangeBase>();
                                    TList _list13 = ip.ReadListBegin();
                                    for( int _i14 = 0; _i14 < _list13.Count; ++_i14)
                                    {
                                        SiloChangeBase _elem15;
                                        _elem15 = new SiloChangeBase();
                                        _elem15.Read(ip);
                                        SiloChangeList.Add(_elem15);
                                    }
                                    ip.ReadListEnd();
                                }
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 6:
                            if (field.Type == Thrift.Protocol.TType.List) {
                                {
                                    // Field 6 replaces any list a caller assigned earlier. A value
                                    // set locally before Read is lost if the stream carries this
                                    // field.
                                    MainQuestChangeList = new global::System.Collections.Generic.List<MainQuestChangeBase>();
                                    TList _list16 = ip.ReadListBegin();
                                    for( int _i17 = 0; _i17 < _list16.Count; ++_i17)
                                    {
                                        MainQuestChangeBase _elem18;
                                        _elem18 = new MainQuestChangeBase();
                                        _elem18.Read(ip);
                                        MainQuestChangeList.Add(_elem18);
                                    }
                                    ip.ReadListEnd();
                                }
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 7:
                            if (field.Type == Thrift.Protocol.TType.List) {
                                {
                                    // Field 7 is built element by element in the same way; the
                                    // property setter runs once, before any element is added.
                                    AchievementChangeList = new global::System.Collections.Generic.List<AchievementChangeBase>();
                                    TList _list19 = ip.ReadListBegin();
                                    for( int _i20 = 0; _i20 < _list19.Count; ++_i20)
                                    {
                                        AchievementChangeBase _elem21;
                                        _elem21 = new AchievementChangeBase();
                                        _elem21.Read(ip);
                                        AchievementChangeList.Add(_elem21);
                                    }
                                    ip.ReadListEnd();
                                }
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 8:
                            if (field.Type == Thrift.Protocol.TType.List) {
                                {
                                    // If field 8 arrives with a type other than List, the old
                                    // value of the property is kept rather than cleared.
                                    GoalItemEventChangeList = new global::System.Collections.Generic.List<GoalItemEventChangeBase>();
                                    TList _list22 = ip.ReadListBegin();
                                    for( int _i23 = 0; _i23 < _list22.Count; ++_i23)
                                    {
                                        GoalItemEventChangeBase _elem24;
                                        _elem24 = new GoalItemEventChangeBase();
                                        _elem24.Read(ip);
                                        GoalItemEventChangeList.Add(_elem24);
                                    }
                                    ip.ReadListEnd();
                                }
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 9:
                            if (field.Type == Thrift.Protocol.TType.List) {
                                {
                                    // Field 9 is the last known ID. Anything numbered above it
                                    // reaches the default branch.
                                    GoalAchieveEventChangeList = new global::System.Collections.Generic.List<GoalAchieveEventChangeBase>();
                                    TList _list25 = ip.ReadListBegin();
                                    for( int _i26 = 0; _i26 < _list25.Count; ++_i26)
                                    {
                                        GoalAchieveEventChangeBase _elem27;
                                        _elem27 = new GoalAchieveEventChangeBase();
                                        _elem27.Read(ip);
                                        GoalAchieveEventChangeList.Add(_elem27);
                                    }
                                    ip.ReadListEnd();
                                }
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        // An unknown ID is skipped whole, whatever its type, so a sender with
                        // extra fields can still be read.
                        default: 
                            Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            break;
                    }
                    // This is called after every field, whether it was stored or skipped, so the
                    // protocol can move on to the next header.
                    ip.ReadFieldEnd();
                }
                ip.ReadStructEnd();
            }
            finally
            {
                // This undoes the increment made at the top of Read.
                ip.DecrementRecursionDepth();
            }
        }

        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                // The struct name is given to the protocol here; the field IDs, not this name, are
                // what Read matches on.
                TStruct struc = new TStruct("BoardOrderItemSupplyAck");
                op.WriteStructBegin(struc);
                // One TField is reused for every field. Each block overwrites Name, Type and ID
                // before WriteFieldBegin, so all three must stay set together in every block.
                TField field = new TField();
                // Result is sent whenever its flag is set, even when the value is the enum's
                // default.
                if (__isset.Result) {
                    field.Name = "Result";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    // The enum is written as its underlying integer, which Read casts back without
                    // checking it.
                    op.WriteI32((int)Result);
                    op.WriteFieldEnd();
                }
                // The three checks together mean that a list of 0 items writes nothing. Read then
                // leaves the property null, so an empty list comes back as null after a round
                // trip.
                if (BoardOrderChangeList != null && __isset.BoardOrderChangeList && BoardOrderChangeList.Count != 0) {
                    field.Name = "BoardOrderChangeList";
                    field.Type = Thrift.Protocol.TType.List;
                    field.ID = 2;
                    op.WriteFieldBegin(field);
                    {
                        // The header records the element type as Struct and gives the count. The
                        // loop below must write exactly that many elements.
                        op.WriteListBegin(new TList((Thrift.Protocol.TType)Thrift.Protocol.TType.Struct, BoardOrderChangeList.Count));
                        // Changing the list while this foreach runs throws
                        // InvalidOperationException partway through the write.
                        foreach (BoardOrderChangeBase _iter28 in BoardOrderChangeList) {
                            _iter28.Write(op);
                        }
                        op.WriteListEnd();
                    }
                    op.WriteFieldEnd();
                }
                // Field 3 has the same three conditions as field 2: not null, flag set and at
                // least one item.
                if (BingoChangeList != null && __isset.BingoChangeList && BingoChangeList.Count != 0) {
                    field.Name = "BingoChangeList";
                    field.Type = Thrift.Protocol.TType.List;
                    field.ID = 3;
                    op.WriteFieldBegin(field);
                    {
                        // The count is taken from the list just before the header is written, so
                        // it matches the loop below as long as the list is not changed while
                        // writing.
                        op.WriteListBegin(new TList((Thrift.Protocol.TType)Thrift.Protocol.TType.Struct, BingoChangeList.Count));
                        foreach (BingoChangeBase _iter29 in BingoChangeList) {
                            _iter29.Write(op);
                        }
                        op.WriteListEnd();
                    }
                    op.WriteFieldEnd();
                }
                // Field 4 comes after field 3, keeping the output in ascending ID order.
                if (BarnChangeList != null && __isset.BarnChangeList && BarnChangeList.Count != 0) {
                    field.Name = "BarnChangeList";
                    field.Type = Thrift.Protocol.TType.List;
                    field.ID = 4;
                    op.WriteFieldBegin(field);
                    {
                        // Every element is written as a nested struct, which is what Read expects
                        // when it calls BarnChangeBase.Read for each entry.
                        op.WriteListBegin(new TList((Thrift.Protocol.TType)Thrift.Protocol.TType.Struct, BarnChangeList.Count));
                        foreach (BarnChangeBase _iter30 in BarnChangeList) {
                            _iter30.Write(op);
                        }
                        op.WriteListEnd();
                    }
                    op.WriteFieldEnd();
                }
                // Field 5 is skipped when its list is empty, even though the flag is set.
                if (SiloChangeList != null && __isset.SiloChangeList && SiloChangeList.Count != 0) {
                    field.Name = "SiloChangeList";
                    field.Type = Thrift.Protocol.TType.List;
                    field.ID = 5;
                    op.WriteFieldBegin(field);
                    {
                        op.WriteListBegin(new TList((Thrift.Protocol.TType)Thrift.Protocol.TType.Struct, SiloChangeList.Count));
                        foreach (SiloChangeBase _iter31 in SiloChangeList) {
                            _iter31.Write(op);
                        }
                        op.WriteListEnd();
                    }
                    op.WriteFieldEnd();
                }
                // Field 6 follows the same rule. A list that was read from an empty header count
                // is not written back.
                if (MainQuestChangeList != null && __isset.MainQuestChangeList && MainQuestChangeList.Count != 0) {
                    field.Name = "MainQuestChangeList";
                    field.Type = Thrift.Protocol.TType.List;
                    field.ID = 6;
                    op.WriteFieldBegin(field);
                    {
                        op.WriteListBegin(new TList((Thrift.Protocol.TType)Thrift.Protocol.TType.Struct, MainQuestChangeList.Count));
                        foreach (MainQuestChangeBase _iter32 in MainQuestChangeList) {
                            _iter32.Write(op);
                        }
                        op.WriteListEnd();
                    }
                    op.WriteFieldEnd();
                }
                // Field 7 is sent only if it holds at least one achievement change element.
                if (AchievementChangeList != null && __isset.AchievementChangeList && AchievementChangeList.Count != 0) {
                    field.Name = "AchievementChangeList";
                    field.Type = Thrift.Protocol.TType.List;
                    field.ID = 7;
                    op.WriteFieldBegin(field);
                    {
                        op.WriteListBegin(new TList((Thrift.Protocol.TType)Thrift.Protocol.TType.Struct, AchievementChangeList.Count));
                        foreach (AchievementChangeBase _iter33 in AchievementChangeList) {
                            _iter33.Write(op);
                        }
                        op.WriteListEnd();
                    }
                    op.WriteFieldEnd();
                }
                // Field 8 uses the same guard before its header is written.
                if (GoalItemEventChangeList != null && __isset.GoalItemEventChangeList && GoalItemEventChangeList.Count != 0) {
                    field.Name = "GoalItemEventChangeList";
                    field.Type = Thrift.Protocol.TType.List;
                    field.ID = 8;
                    op.WriteFieldBegin(field);
                    {
                        op.WriteListBegin(new TList((Thrift.Protocol.TType)Thrift.Protocol.TType.Struct, GoalItemEventChangeList.Count));
                        foreach (GoalItemEventChangeBase _iter34 in GoalItemEventChangeList) {
                            _iter34.Write(op);
                        }
                        op.WriteListEnd();
                    }
                    op.WriteFieldEnd();
                }
                // Field 9 is the last block. Nothing is written between it and the stop marker.
                if (GoalAchieveEventChangeList != null && __isset.GoalAchieveEventChangeList && GoalAchieveEventChangeList.Count != 0) {
                    field.Name = "GoalAchieveEventChangeList";
                    field.Type = Thrift.Protocol.TType.List;
                    field.ID = 9;
                    op.WriteFieldBegin(field);
                    {
                        op.WriteListBegin(new TList((Thrift.Protocol.TType)Thrift.Protocol.TType.Struct, GoalAchieveEventChangeList.Count));
                        foreach (GoalAchieveEventChangeBase _iter35 in GoalAchieveEventChangeList) {
                            _iter35.Write(op);
                        }
                        op.WriteListEnd();
                    }
                    op.WriteFieldEnd();
                }
                // The stop marker is what ends Read's loop; without it the reader would go on into
                // the next bytes.
                op.WriteFieldStop();
                op.WriteStructEnd();
            }
            finally
            {
                op.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// All bits start out false. A newly constructed reply therefore writes only the stop
        /// marker until a property is assigned.
        /// </summary>
        private Isset __isset;
        private struct Isset {
            public bool Result;
            public bool BoardOrderChangeList;
            public bool BingoChangeList;
            public bool BarnChangeList;
            public bool SiloChangeList;
            public bool MainQuestChangeList;
            public bool AchievementChangeList;
            public bool GoalItemEventChangeList;
            public bool GoalAchieveEventChangeList;
        }
    }
}
