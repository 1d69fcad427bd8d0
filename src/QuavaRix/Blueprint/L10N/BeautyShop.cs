/*
 * Holds a beauty-shop product entry, made of an integer ID, a name in ExtName and a description in
 * Desc, and moves it through a Thrift protocol. Setters mark each member in the private Isset
 * flags. Write uses those flags to decide which of fields 1 to 3 to emit, and Read restores
 * members through the same setters. A string that is assigned but empty is not written, so after a
 * round trip it comes back null rather than empty.
 */
namespace QuavaRix.Blueprint.L10N
{
    /// <summary>
    /// Beauty Shop Product Description Metadata Content
    /// </summary>
    public class BeautyShop : Thrift.Protocol.TBase
    {
        /// <summary>
        /// 1.Primary Key 2.Unique Index
        /// </summary>
        private int _ID;

        /// <summary>
        /// desc:미용실 아이템 이름
        /// </summary>
        private string _ExtName;

        /// <summary>
        /// desc:미용실 아이템 설명
        /// </summary>
        private string _Desc;

        /// <summary>
        /// One flag per member, all false on a new instance. Only the setters turn them on, and
        /// nothing in this class turns them off again.
        /// </summary>
        private Isset __isset;

        public BeautyShop()
        {
        }

        [ProtoPrimaryKey()]
        public int ID
        {
            get
            {
                return _ID;
            }
            set
            {
                // Flagging the member and storing the value together are what make a later Write
                // include this member.
                __isset.ID = true;
                this._ID = value;
            }
        }

        public string ExtName
        {
            get
            {
                return _ExtName;
            }
            set
            {
                __isset.ExtName = true;
                this._ExtName = value;
            }
        }

        public string Desc
        {
            get
            {
                return _Desc;
            }
            set
            {
                __isset.Desc = true;
                this._Desc = value;
            }
        }


        public void Read(Thrift.Protocol.TProtocol ip)
        {
            ip.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TField field;
                ip.ReadStructBegin();
                while (true)
                {
                    // The loop exits only on a Stop field or on an exception from the protocol.
                    field = ip.ReadFieldBegin();
                    if (field.Type == Thrift.Protocol.TType.Stop)
                    {
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            // A field with the expected ID but a different type is skipped, so ID
                            // keeps its earlier value.
                            if (field.Type == Thrift.Protocol.TType.I32)
                            {
                                ID = ip.ReadI32();
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 2:
                            if (field.Type == Thrift.Protocol.TType.String)
                            {
                                // Reading into ExtName through the setter flags it, so a Read
                                // followed by a Write reproduces the field as long as it is
                                // non-empty.
                                ExtName = ip.ReadString();
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 3:
                            if (field.Type == Thrift.Protocol.TType.String)
                            {
                                Desc = ip.ReadString();
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        default:
                            // Any ID other than 1 to 3 is skipped whole, including nested structs
                            // or containers.
                            Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            break;
                    }
                    ip.ReadFieldEnd();
                }
                ip.ReadStructEnd();
            }
            finally
            {
                // Keeps the protocol's recursion count balanced even when reading fails partway.
                ip.DecrementRecursionDepth();
            }
        }

        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("BeautyShop");
                op.WriteStructBegin(struc);
                // The same TField instance is refilled for each member, so Name, Type and ID must
                // all be set every time.
                Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                if (__isset.ID)
                {
                    field.Name = "ID";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    op.WriteI32(ID);
                    op.WriteFieldEnd();
                }
                // Requires both the flag and a non-empty string. A Desc of "" is dropped the same
                // way, so an empty text cannot be told apart from a missing one once it has been
                // written.
                if (__isset.ExtName && !string.IsNullOrEmpty(ExtName))
                {
                    field.Name = "ExtName";
                    field.Type = Thrift.Protocol.TType.String;
                    field.ID = 2;
                    op.WriteFieldBegin(field);
                    op.WriteString(ExtName);
                    op.WriteFieldEnd();
                }
                if (__isset.Desc && !string.IsNullOrEmpty(Desc))
                {
                    field.Name = "Desc";
                    field.Type = Thrift.Protocol.TType.String;
                    field.ID = 3;
                    op.WriteFieldBegin(field);
                    op.WriteString(Desc);
                    op.WriteFieldEnd();
                }
                // Ends the field list, and Read relies on this to stop.
                op.WriteFieldStop();
                op.WriteStructEnd();
            }
            finally
            {
                op.DecrementRecursionDepth();
            }
        }

        private struct Isset
        {
            public bool ID;
            public bool ExtName;
            public bool Desc;
        }
    }

}
