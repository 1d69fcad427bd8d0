/*
 * Carries a reply made of a result code and one list of change records, and moves it to and from a
 * Thrift protocol. Read walks the fields until the stop marker and assigns each recognised field
 * through its property, which marks it as present. Write sends only the marked fields, in ID
 * order. Each list element handles its own encoding on the same protocol. An empty list is never
 * written, so after a round trip it comes back as null rather than empty.
 */
#pragma warning disable 1591

using Thrift.Protocol;

namespace QuavaRix
{

/// <summary>
/// * [id = 2004] * - 発注ボードのオープンリクエスト返答
/// </summary>
    public class BoardOrderOpenAck : AckBase, Thrift.Protocol.TBase
    {
        private BoardOrderResult _Result;
        private global::System.Collections.Generic.List<BoardOrderChangeBase> _BoardOrderChangeList;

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
                // The flag is raised on every assignment, including the enum's default value, so
                // Write sends the field whenever it has been assigned.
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
                __isset.BoardOrderChangeList = true;
                this._BoardOrderChangeList = value;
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
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == Thrift.Protocol.TType.I32) {
                                // The cast accepts any 32-bit value. A code that BoardOrderResult
                                // does not define is kept as it is.
                                Result = (BoardOrderResult)ip.ReadI32();
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 2:
                            if (field.Type == Thrift.Protocol.TType.List) {
                                {
                                    // A new list replaces any earlier one. If an instance is read
                                    // again, or field 2 appears twice, only the last list is kept.
                                    BoardOrderChangeList = new global::System.Collections.Generic.List<BoardOrderChangeBase>();
                                    TList _list0 = ip.ReadListBegin();
                                    // The number of passes comes from the list header. For
                                    // example, a count of 2 reads two structs, each one parsed by
                                    // its own Read.
                                    for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                                    {
                                        BoardOrderChangeBase _elem2;
                                        _elem2 = new BoardOrderChangeBase();
                                        _elem2.Read(ip);
                                        BoardOrderChangeList.Add(_elem2);
                                    }
                                    ip.ReadListEnd();
                                }
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        // Unknown IDs are skipped, so any extra fields from the sender are ignored
                        // without error.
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
                ip.DecrementRecursionDepth();
            }
        }

        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                TStruct struc = new TStruct("BoardOrderOpenAck");
                op.WriteStructBegin(struc);
                // One TField is reused for both fields, and each block sets Name, Type and ID
                // before use.
                TField field = new TField();
                if (__isset.Result) {
                    field.Name = "Result";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    op.WriteI32((int)Result);
                    op.WriteFieldEnd();
                }
                // The field is skipped when the list is null, unset or empty. For example, a list
                // of 0 items writes nothing, and the reader then leaves the property null.
                if (BoardOrderChangeList != null && __isset.BoardOrderChangeList && BoardOrderChangeList.Count != 0) {
                    field.Name = "BoardOrderChangeList";
                    field.Type = Thrift.Protocol.TType.List;
                    field.ID = 2;
                    op.WriteFieldBegin(field);
                    {
                        // The count in the header must match the number of elements the loop
                        // writes after it.
                        op.WriteListBegin(new TList((Thrift.Protocol.TType)Thrift.Protocol.TType.Struct, BoardOrderChangeList.Count));
                        foreach (BoardOrderChangeBase _iter3 in BoardOrderChangeList) {
                            _iter3.Write(op);
                        }
                        op.WriteListEnd();
                    }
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

        private Isset __isset;
        private struct Isset {
            public bool Result;
            public bool BoardOrderChangeList;
        }
    }
}
