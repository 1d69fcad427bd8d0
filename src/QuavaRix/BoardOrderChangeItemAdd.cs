/*
 * Carries a list of BoardOrderItem records as one optional Thrift list field with ID 1. The setter
 * raises a flag. Read rebuilds the list by creating and reading one item per counted entry. Write
 * sends the list only when it is non-null, flagged and non-empty.
 */
namespace QuavaRix
{
    /// <summary>
    /// 주문 리스트 전체 갈아엎음.
    /// </summary>
    public class BoardOrderChangeItemAdd : global::Thrift.Protocol.TBase
    {
        /// <summary>
        /// Null until assigned or read. An incoming field 1 replaces the whole list rather than
        /// merging into it.
        /// </summary>
        private System.Collections.Generic.List<global::QuavaRix.BoardOrderItem> _BoardOrderItemList;

        /// <summary>
        /// 새로 만든 주문 아이템 리스트
        /// </summary>
        public System.Collections.Generic.List<global::QuavaRix.BoardOrderItem> BoardOrderItemList
        {
            get
            {
                return _BoardOrderItemList;
            }
            set
            {
                __isset.BoardOrderItemList = true;
                this._BoardOrderItemList = value;
            }
        }

        /// <summary>
        /// Isset
        /// </summary>
        private Isset __isset;
        private struct Isset
        {
            public bool BoardOrderItemList;
        }

        public BoardOrderChangeItemAdd()
        {
        }

        /// <summary>
        /// Reads until Stop. A field 1 that is not a List, and any other ID, is skipped by its wire
        /// type.
        /// </summary>
        public void Read(global::Thrift.Protocol.TProtocol iprot)
        {
            // The depth count is restored in the finally block even if an item's Read throws.
            iprot.IncrementRecursionDepth();
            try
            {
                global::Thrift.Protocol.TField field;
                iprot.ReadStructBegin();
                while (true)
                {
                    field = iprot.ReadFieldBegin();
                    if (field.Type == global::Thrift.Protocol.TType.Stop)
                    {
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == global::Thrift.Protocol.TType.List)
                            {
                                {
                                    // The list is assigned before the count is read, so the field
                                    // is marked present even for a zero-length list.
                                    BoardOrderItemList = new System.Collections.Generic.List<global::QuavaRix.BoardOrderItem>();
                                    global::Thrift.Protocol.TList _list148 = iprot.ReadListBegin();
                                    // For a header count of 4, four BoardOrderItem structs are
                                    // read in order and appended, so the list keeps the order they
                                    // had on the wire.
                                    for( int _i149 = 0; _i149 < _list148.Count; ++_i149)
                                    {
                                        global::QuavaRix.BoardOrderItem _elem150;
                                        _elem150 = new global::QuavaRix.BoardOrderItem();
                                        _elem150.Read(iprot);
                                        BoardOrderItemList.Add(_elem150);
                                    }
                                    iprot.ReadListEnd();
                                }
                            }
                            else
                            {
                                global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        default: 
                            global::Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            break;
                    }
                    iprot.ReadFieldEnd();
                }
                iprot.ReadStructEnd();
            }
            finally
            {
                iprot.DecrementRecursionDepth();
            }
        }

        public void Write(global::Thrift.Protocol.TProtocol oprot)
        {
            oprot.IncrementRecursionDepth();
            try
            {
                global::Thrift.Protocol.TStruct struc = new global::Thrift.Protocol.TStruct("BoardOrderChangeItemAdd");
                oprot.WriteStructBegin(struc);
                global::Thrift.Protocol.TField field = new global::Thrift.Protocol.TField();
                // A flagged empty list is dropped here, so the reader ends up with a null list
                // rather than an empty one.
                if (BoardOrderItemList != null && __isset.BoardOrderItemList && BoardOrderItemList.Count != 0)
                {
                    field.Name = "BoardOrderItemList";
                    field.Type = global::Thrift.Protocol.TType.List;
                    field.ID = 1;
                    oprot.WriteFieldBegin(field);
                    {
                        // The header count is taken from the list at this moment. The list must
                        // not change during the loop, which foreach would reject by throwing.
                        oprot.WriteListBegin(new global::Thrift.Protocol.TList(global::Thrift.Protocol.TType.Struct, BoardOrderItemList.Count));
                        foreach (global::QuavaRix.BoardOrderItem _iter151 in BoardOrderItemList)
                        {
                            _iter151.Write(oprot);
                        }
                        oprot.WriteListEnd();
                    }
                    oprot.WriteFieldEnd();
                }
                oprot.WriteFieldStop();
                oprot.WriteStructEnd();
            }
            finally
            {
                oprot.DecrementRecursionDepth();
            }
        }

    }

}
