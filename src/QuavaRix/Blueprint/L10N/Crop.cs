/*
 * Holds a crop item entry, made of an integer ID and an ExtName string, and encodes or decodes it
 * as a two-field Thrift struct. The property setters flag members in Isset, and Write sends only
 * flagged members, leaving out empty strings. Read assigns via the setters, so anything it reads
 * is flagged too.
 */
namespace QuavaRix.Blueprint.L10N
{
    /// <summary>
    /// Crop Description Metadata Content
    /// </summary>
    public class Crop : Thrift.Protocol.TBase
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
        /// Two per-member flags, false until the matching setter runs.
        /// </summary>
        private Isset __isset;

        public Crop()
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
                // Set for any value, so ID = 0 assigned explicitly is still written.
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
                    // One field header per pass. A Stop type ends the read.
                    field = ip.ReadFieldBegin();
                    if (field.Type == Thrift.Protocol.TType.Stop)
                    {
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            // A type mismatch on field 1 causes a skip, and ID keeps its previous
                            // value.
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
                                ExtName = ip.ReadString();
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        default:
                            // Other IDs are skipped so that the stream position stays on a field
                            // boundary.
                            Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            break;
                    }
                    ip.ReadFieldEnd();
                }
                ip.ReadStructEnd();
            }
            finally
            {
                // Undoes the entry increment on every exit path.
                ip.DecrementRecursionDepth();
            }
        }

        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Crop");
                op.WriteStructBegin(struc);
                Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                // ID goes out only if a setter or Read assigned it.
                if (__isset.ID)
                {
                    field.Name = "ID";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    op.WriteI32(ID);
                    op.WriteFieldEnd();
                }
                // Needs both the flag and a non-empty name. An empty name produces no field 2.
                if (__isset.ExtName && !string.IsNullOrEmpty(ExtName))
                {
                    field.Name = "ExtName";
                    field.Type = Thrift.Protocol.TType.String;
                    field.ID = 2;
                    op.WriteFieldBegin(field);
                    op.WriteString(ExtName);
                    op.WriteFieldEnd();
                }
                // Signals the end of fields to the reader.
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
