/*
 * Holds a dweller entry, made of an integer ID and Constellation and Hobby strings, and serializes
 * it as a three-field Thrift struct. Each setter marks its member in the private Isset flags.
 * Write emits fields 1 to 3 in order, only for flagged members and only for non-empty strings, and
 * Read restores members through the setters so the flags track what was loaded. Members missing
 * from an incoming stream keep their existing values.
 */
namespace QuavaRix.Blueprint.L10N
{
    /// <summary>
    /// Dweller Description Metadata Content
    /// </summary>
    public class Dweller : Thrift.Protocol.TBase
    {
        /// <summary>
        /// 1.Primary Key 2.Unique Index
        /// </summary>
        private int _ID;

        /// <summary>
        /// 작은별자리
        /// </summary>
        private string _Constellation;

        /// <summary>
        /// 좋아하는것
        /// </summary>
        private string _Hobby;

        /// <summary>
        /// Three assignment flags, all false until the matching setter runs.
        /// </summary>
        private Isset __isset;

        /// <summary>
        /// Starts with nothing assigned: ID is 0, both strings are null, and Write would output
        /// only the stop marker.
        /// </summary>
        public Dweller()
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
                // Raised for any value, so an explicitly assigned 0 is written.
                __isset.ID = true;
                this._ID = value;
            }
        }

        public string Constellation
        {
            get
            {
                return _Constellation;
            }
            set
            {
                __isset.Constellation = true;
                this._Constellation = value;
            }
        }

        public string Hobby
        {
            get
            {
                return _Hobby;
            }
            set
            {
                __isset.Hobby = true;
                this._Hobby = value;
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
                    // Each pass reads one header. Stop ends the loop before ReadFieldEnd, which is
                    // why the break comes first.
                    field = ip.ReadFieldBegin();
                    if (field.Type == Thrift.Protocol.TType.Stop)
                    {
                        break;
                    }
                    // IDs 1 to 3 map to ID, Constellation and Hobby. A wrong wire type for any of
                    // them results in a skip.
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
                                // Going through the property sets the Constellation flag along
                                // with the value.
                                Constellation = ip.ReadString();
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 3:
                            if (field.Type == Thrift.Protocol.TType.String)
                            {
                                Hobby = ip.ReadString();
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        default:
                            // Fields with unrecognised IDs are consumed and dropped.
                            Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            break;
                    }
                    ip.ReadFieldEnd();
                }
                ip.ReadStructEnd();
            }
            finally
            {
                // Undoes the entry increment even if reading throws.
                ip.DecrementRecursionDepth();
            }
        }

        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Dweller");
                op.WriteStructBegin(struc);
                // One TField is reused. Each block fully resets Name, Type and ID before
                // WriteFieldBegin.
                Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                // ID needs only its flag, since integers have no empty state here.
                if (__isset.ID)
                {
                    field.Name = "ID";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    op.WriteI32(ID);
                    op.WriteFieldEnd();
                }
                // For example, Constellation assigned as "" is flagged but fails the check, so
                // field 2 is missing and a reader leaves Constellation null.
                if (__isset.Constellation && !string.IsNullOrEmpty(Constellation))
                {
                    field.Name = "Constellation";
                    field.Type = Thrift.Protocol.TType.String;
                    field.ID = 2;
                    op.WriteFieldBegin(field);
                    op.WriteString(Constellation);
                    op.WriteFieldEnd();
                }
                // Hobby obeys the same rule: flagged and non-empty, or field 3 is not written.
                if (__isset.Hobby && !string.IsNullOrEmpty(Hobby))
                {
                    field.Name = "Hobby";
                    field.Type = Thrift.Protocol.TType.String;
                    field.ID = 3;
                    op.WriteFieldBegin(field);
                    op.WriteString(Hobby);
                    op.WriteFieldEnd();
                }
                // Terminates the field list so that the reader's loop can stop.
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
            public bool Constellation;
            public bool Hobby;
        }
    }

}
