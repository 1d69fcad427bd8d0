/*
 * Holds a clothing-collection item entry, made of an integer ID and an ExtName string, and
 * transfers it through a Thrift protocol as fields 1 and 2. Setters flag each member in Isset.
 * Write emits flagged members only, with an extra non-empty check for the string, and Read fills
 * members through the setters so the flags follow what was read.
 */
namespace QuavaRix.Blueprint.L10N
{
    /// <summary>
    /// Cloth Collection Description Metadata Content
    /// </summary>
    public class ClothCollection : Thrift.Protocol.TBase
    {
        /// <summary>
        /// 1.Primary Key 2.Unique Index
        /// </summary>
        private int _ID;

        /// <summary>
        /// desc:아이템 이름
        /// </summary>
        private string _ExtName;

        /// <summary>
        /// Two assignment flags. Being in a struct, they default to false.
        /// </summary>
        private Isset __isset;

        public ClothCollection()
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
                // The flag is raised for every assigned value, zero included.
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


        public void Read(Thrift.Protocol.TProtocol ip)
        {
            ip.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TField field;
                ip.ReadStructBegin();
                while (true)
                {
                    // Fields are read until the Stop marker. Their order in the stream is
                    // irrelevant because dispatch is by ID.
                    field = ip.ReadFieldBegin();
                    if (field.Type == Thrift.Protocol.TType.Stop)
                    {
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            // Only an I32 is accepted for field 1. Other types are skipped.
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
                                // Assigning via ExtName rather than _ExtName is what sets its
                                // flag.
                                ExtName = ip.ReadString();
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        default:
                            // Unrecognised fields are consumed and ignored.
                            Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            break;
                    }
                    ip.ReadFieldEnd();
                }
                ip.ReadStructEnd();
            }
            finally
            {
                // Keeps the increment and decrement paired even when a read fails.
                ip.DecrementRecursionDepth();
            }
        }

        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ClothCollection");
                op.WriteStructBegin(struc);
                Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                // Omitted entirely when ID was never assigned.
                if (__isset.ID)
                {
                    field.Name = "ID";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    op.WriteI32(ID);
                    op.WriteFieldEnd();
                }
                // For example, ExtName = null after assignment keeps the flag true but fails this
                // test, so field 2 is not written.
                if (__isset.ExtName && !string.IsNullOrEmpty(ExtName))
                {
                    field.Name = "ExtName";
                    field.Type = Thrift.Protocol.TType.String;
                    field.ID = 2;
                    op.WriteFieldBegin(field);
                    op.WriteString(ExtName);
                    op.WriteFieldEnd();
                }
                // Required so that Read can leave its loop.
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
        }
    }

}
