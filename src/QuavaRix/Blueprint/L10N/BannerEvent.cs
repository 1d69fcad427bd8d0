/*
 * Holds a banner event record, made of an integer ID plus title, image URL and link URL strings,
 * and serializes it over a Thrift protocol. Each setter records in the private Isset flags that
 * its member was assigned. Write emits fields 1 to 4 in ID order, but only for flagged members,
 * and Read fills members through those setters, so whatever it reads becomes eligible for writing
 * again. Read does not clear members that are absent from the stream, so reading into a reused
 * instance can mix old values with new ones.
 */
namespace QuavaRix.Blueprint.L10N
{
    /// <summary>
    /// Banner Event Description Metadata Content
    /// </summary>
    public class BannerEvent : Thrift.Protocol.TBase
    {
        /// <summary>
        /// 1.Primary Key 2.Unique Index
        /// </summary>
        private int _ID;

        private string _Title;

        /// <summary>
        /// desc:원크기 : 750x480 으로 생성 바랍니다.
        /// </summary>
        private string _ImageUrl;

        /// <summary>
        /// desc:좌측 하단부터 lang 지정 바라겠습니다.
        /// </summary>
        private string _LinkUrl;

        /// <summary>
        /// Records which of the four members were assigned. All flags start false because Isset is
        /// a struct.
        /// </summary>
        private Isset __isset;

        /// <summary>
        /// Leaves every member unassigned: ID reads as 0 and the strings as null, and Write would
        /// emit only the stop marker.
        /// </summary>
        public BannerEvent()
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
                __isset.ID = true;
                this._ID = value;
            }
        }

        public string Title
        {
            get
            {
                return _Title;
            }
            set
            {
                __isset.Title = true;
                this._Title = value;
            }
        }

        public string ImageUrl
        {
            get
            {
                return _ImageUrl;
            }
            set
            {
                __isset.ImageUrl = true;
                this._ImageUrl = value;
            }
        }

        public string LinkUrl
        {
            get
            {
                return _LinkUrl;
            }
            set
            {
                __isset.LinkUrl = true;
                this._LinkUrl = value;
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
                    // Each pass consumes one field header. A Stop type ends the loop before
                    // ReadFieldEnd is called, which is why the break comes first.
                    field = ip.ReadFieldBegin();
                    if (field.Type == Thrift.Protocol.TType.Stop)
                    {
                        break;
                    }
                    // IDs 1 to 4 map to ID, Title, ImageUrl and LinkUrl. If one of them arrives
                    // with an unexpected wire type, it is skipped and its member keeps its earlier
                    // value.
                    switch (field.ID)
                    {
                        case 1:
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
                                Title = ip.ReadString();
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 3:
                            if (field.Type == Thrift.Protocol.TType.String)
                            {
                                ImageUrl = ip.ReadString();
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 4:
                            if (field.Type == Thrift.Protocol.TType.String)
                            {
                                // Assigning through the property rather than the backing field is
                                // what sets the LinkUrl flag.
                                LinkUrl = ip.ReadString();
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        default:
                            // Unrecognised IDs are consumed and discarded, so the next
                            // ReadFieldBegin still starts at a field boundary.
                            Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            break;
                    }
                    ip.ReadFieldEnd();
                }
                ip.ReadStructEnd();
            }
            finally
            {
                // Undoes the increment made at entry, whether the loop finished or threw.
                ip.DecrementRecursionDepth();
            }
        }

        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("BannerEvent");
                op.WriteStructBegin(struc);
                // A single TField object is reused for every member. Each block sets Name, Type
                // and ID before WriteFieldBegin, so nothing carries over from the previous field.
                Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                // ID is written whenever it was assigned, including 0 or negative values, because
                // integers get no emptiness test.
                if (__isset.ID)
                {
                    field.Name = "ID";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    op.WriteI32(ID);
                    op.WriteFieldEnd();
                }
                // Strings need both the flag and non-empty content. For example, Title = "" sets
                // the flag but fails this test, so field 2 is left out and a reader sees Title as
                // null.
                if (__isset.Title && !string.IsNullOrEmpty(Title))
                {
                    field.Name = "Title";
                    field.Type = Thrift.Protocol.TType.String;
                    field.ID = 2;
                    op.WriteFieldBegin(field);
                    op.WriteString(Title);
                    op.WriteFieldEnd();
                }
                if (__isset.ImageUrl && !string.IsNullOrEmpty(ImageUrl))
                {
                    field.Name = "ImageUrl";
                    field.Type = Thrift.Protocol.TType.String;
                    field.ID = 3;
                    op.WriteFieldBegin(field);
                    op.WriteString(ImageUrl);
                    op.WriteFieldEnd();
                }
                if (__isset.LinkUrl && !string.IsNullOrEmpty(LinkUrl))
                {
                    field.Name = "LinkUrl";
                    field.Type = Thrift.Protocol.TType.String;
                    field.ID = 4;
                    op.WriteFieldBegin(field);
                    op.WriteString(LinkUrl);
                    op.WriteFieldEnd();
                }
                // Without this marker a reader's field loop would run past the end of the struct.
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
            public bool Title;
            public bool ImageUrl;
            public bool LinkUrl;
        }
    }

}
