/*
 * Holds a chance-shop product entry keyed by ChanceShopID, with title, image URL and description
 * strings, and serializes it as a four-field Thrift struct. Each setter marks its member in the
 * private Isset flags. Write emits a member only when it is flagged and, for strings, non-empty,
 * and Read assigns through the setters so that read values become flagged. Members not present in
 * an incoming stream keep whatever values they already had.
 */
namespace QuavaRix.Blueprint.L10N
{
    /// <summary>
    /// Chance Shop Product Description Metadata Content
    /// </summary>
    public class ChanceShop : Thrift.Protocol.TBase
    {
        /// <summary>
        /// 1.Primary Key 2.Unique Index
        /// </summary>
        private int _ChanceShopID;

        private string _Title;

        /// <summary>
        /// desc:원크기 : 6w,  4w :  425x295 2개  / 228x153 2개  : 각각 필요 으로 생성 바랍니다.
        /// </summary>
        private string _ImageUrl;

        private string _Desc;

        /// <summary>
        /// Four assignment flags matching the four members. All start false.
        /// </summary>
        private Isset __isset;

        /// <summary>
        /// Nothing is assigned here, so Write on a new instance produces an empty struct.
        /// </summary>
        public ChanceShop()
        {
        }

        [ProtoPrimaryKey()]
        public int ChanceShopID
        {
            get
            {
                return _ChanceShopID;
            }
            set
            {
                // Flags the key even when it is 0, so ChanceShopID = 0 is still written as field
                // 1.
                __isset.ChanceShopID = true;
                this._ChanceShopID = value;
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
                    // Each pass reads one field header. When the type is Stop, the loop ends
                    // before ReadFieldEnd.
                    field = ip.ReadFieldBegin();
                    if (field.Type == Thrift.Protocol.TType.Stop)
                    {
                        break;
                    }
                    // Field IDs 1 to 4 select ChanceShopID, Title, ImageUrl and Desc. The wire
                    // type must also match, or the value is skipped.
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == Thrift.Protocol.TType.I32)
                            {
                                // Assigning through the property flags the key, so a later Write
                                // sends it back.
                                ChanceShopID = ip.ReadI32();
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
                                Desc = ip.ReadString();
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        default:
                            // Skips unknown IDs in full, so the reader stays at a field boundary.
                            Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            break;
                    }
                    ip.ReadFieldEnd();
                }
                ip.ReadStructEnd();
            }
            finally
            {
                // Runs on both normal exit and exceptions, keeping the depth count even.
                ip.DecrementRecursionDepth();
            }
        }

        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ChanceShop");
                op.WriteStructBegin(struc);
                // A single reused TField. Every block overwrites Name, Type and ID before use.
                Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                // The integer key needs only its flag; no value is treated as empty.
                if (__isset.ChanceShopID)
                {
                    field.Name = "ChanceShopID";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    op.WriteI32(ChanceShopID);
                    op.WriteFieldEnd();
                }
                if (__isset.Title && !string.IsNullOrEmpty(Title))
                {
                    field.Name = "Title";
                    field.Type = Thrift.Protocol.TType.String;
                    field.ID = 2;
                    op.WriteFieldBegin(field);
                    op.WriteString(Title);
                    op.WriteFieldEnd();
                }
                // For example, ImageUrl assigned as "" sets the flag but fails the non-empty test,
                // so field 3 is omitted and a fresh reader leaves ImageUrl null.
                if (__isset.ImageUrl && !string.IsNullOrEmpty(ImageUrl))
                {
                    field.Name = "ImageUrl";
                    field.Type = Thrift.Protocol.TType.String;
                    field.ID = 3;
                    op.WriteFieldBegin(field);
                    op.WriteString(ImageUrl);
                    op.WriteFieldEnd();
                }
                // Desc follows the same rule: flagged and non-empty, otherwise field 4 is absent.
                if (__isset.Desc && !string.IsNullOrEmpty(Desc))
                {
                    field.Name = "Desc";
                    field.Type = Thrift.Protocol.TType.String;
                    field.ID = 4;
                    op.WriteFieldBegin(field);
                    op.WriteString(Desc);
                    op.WriteFieldEnd();
                }
                // Ends the field list, and Read needs this marker to exit its loop.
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
            public bool ChanceShopID;
            public bool Title;
            public bool ImageUrl;
            public bool Desc;
        }
    }

}
