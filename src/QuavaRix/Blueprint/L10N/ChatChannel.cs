/*
 * Holds a chat channel entry, made of an integer ID and a ChannelName string, and reads and writes
 * it as a Thrift struct with fields 1 and 2. Setters record assignment in Isset flags, and Write
 * sends only flagged members, leaving out an empty or null ChannelName. Read assigns through the
 * setters, so anything it loads is flagged for the next Write.
 */
namespace QuavaRix.Blueprint.L10N
{
    /// <summary>
    /// Chat Channel Description Metadata Content
    /// </summary>
    public class ChatChannel : Thrift.Protocol.TBase
    {
        /// <summary>
        /// 1.Primary Key 2.Unique Index
        /// </summary>
        private int _ID;

        private string _ChannelName;

        /// <summary>
        /// Assignment flags for ID and ChannelName. Both are false until a setter runs.
        /// </summary>
        private Isset __isset;

        public ChatChannel()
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
                // Flagged for any value, including 0, so an assigned zero ID is serialized.
                __isset.ID = true;
                this._ID = value;
            }
        }

        public string ChannelName
        {
            get
            {
                return _ChannelName;
            }
            set
            {
                __isset.ChannelName = true;
                this._ChannelName = value;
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
                    // One header per pass. Stop is the only normal way out of the loop.
                    field = ip.ReadFieldBegin();
                    if (field.Type == Thrift.Protocol.TType.Stop)
                    {
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            // Field 1 with a non-I32 type is skipped and ID is left unchanged.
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
                                ChannelName = ip.ReadString();
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        default:
                            // Unknown IDs are skipped so that the following fields still parse.
                            Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            break;
                    }
                    ip.ReadFieldEnd();
                }
                ip.ReadStructEnd();
            }
            finally
            {
                // Restores the recursion depth on every exit path.
                ip.DecrementRecursionDepth();
            }
        }

        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("ChatChannel");
                op.WriteStructBegin(struc);
                Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                // ID is written only if it was assigned. An unassigned ID is absent, not 0, on the
                // wire.
                if (__isset.ID)
                {
                    field.Name = "ID";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    op.WriteI32(ID);
                    op.WriteFieldEnd();
                }
                // An empty channel name is treated like an unassigned one and is not written.
                if (__isset.ChannelName && !string.IsNullOrEmpty(ChannelName))
                {
                    field.Name = "ChannelName";
                    field.Type = Thrift.Protocol.TType.String;
                    field.ID = 2;
                    op.WriteFieldBegin(field);
                    op.WriteString(ChannelName);
                    op.WriteFieldEnd();
                }
                // Marks the end of the struct for the reader's loop.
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
            public bool ChannelName;
        }
    }

}
