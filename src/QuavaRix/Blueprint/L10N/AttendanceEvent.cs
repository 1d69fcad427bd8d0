/*
 * Holds one attendance event record, made of an integer ID and an image URL string, and converts
 * it to and from a Thrift protocol stream. Each property setter marks its member in the private
 * Isset flags. Write checks those flags, so only members that were assigned reach the stream. Read
 * assigns through the same setters, so any value it reads is marked as set and will be written
 * again by a later Write.
 */
namespace QuavaRix.Blueprint.L10N
{
    /// <summary>
    /// Attendance Event Description Metadata Content
    /// </summary>
    public class AttendanceEvent : Thrift.Protocol.TBase
    {
        /// <summary>
        /// 1.Primary Key 2.Unique Index
        /// </summary>
        private int _ID;

        /// <summary>
        /// desc:원크기 : 1024x1024 으로 생성 바랍니다.
        /// </summary>
        private string _ImageUrl;

        /// <summary>
        /// Per-member "was assigned" flags. Isset is a value type, so a new instance starts with
        /// every flag false and Write emits nothing for it but the stop marker.
        /// </summary>
        private Isset __isset;

        public AttendanceEvent()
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
                // The flag is set even when the value is 0, so an explicitly assigned zero ID is
                // still written.
                __isset.ID = true;
                this._ID = value;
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


        public void Read(Thrift.Protocol.TProtocol ip)
        {
            ip.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TField field;
                ip.ReadStructBegin();
                while (true)
                {
                    // Fields are matched by numeric ID, not by name, so their order in the stream
                    // does not matter. The loop ends only at the Stop marker or when the protocol
                    // throws.
                    field = ip.ReadFieldBegin();
                    if (field.Type == Thrift.Protocol.TType.Stop)
                    {
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            // A field 1 that arrives with a type other than I32 is skipped instead
                            // of misread, which leaves ID and its flag as they were.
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
                                ImageUrl = ip.ReadString();
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        default:
                            // Unknown field IDs are skipped, so a stream that carries extra
                            // members still loads.
                            Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            break;
                    }
                    ip.ReadFieldEnd();
                }
                ip.ReadStructEnd();
            }
            finally
            {
                // Runs even when a read throws, so the protocol's depth counter stays balanced for
                // the caller.
                ip.DecrementRecursionDepth();
            }
        }

        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AttendanceEvent");
                op.WriteStructBegin(struc);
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
                // An empty or null URL is left out just like an unassigned one. Reading that
                // output into a fresh instance leaves ImageUrl null and unflagged.
                if (__isset.ImageUrl && !string.IsNullOrEmpty(ImageUrl))
                {
                    field.Name = "ImageUrl";
                    field.Type = Thrift.Protocol.TType.String;
                    field.ID = 2;
                    op.WriteFieldBegin(field);
                    op.WriteString(ImageUrl);
                    op.WriteFieldEnd();
                }
                // The stop marker closes the struct, and Read depends on it to leave its loop.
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
            public bool ImageUrl;
        }
    }

}
