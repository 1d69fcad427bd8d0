/*
 * Holds a dialog text entry keyed by a string ID, with one Text01 string, and reads and writes it
 * as a Thrift struct with fields 1 and 2. Setters flag members in Isset. Write emits a member only
 * when it is flagged and non-empty, and this test applies to the key as well as to the text. Read
 * assigns through the setters, so loaded values are flagged.
 */
namespace QuavaRix.Blueprint.L10N
{
    /// <summary>
    /// Dialog Description Metadata Content
    /// </summary>
    public class Dialog : Thrift.Protocol.TBase
    {
        /// <summary>
        /// 1.Primary Key 2.Unique Index
        /// </summary>
        private string _ID;

        private string _Text01;

        /// <summary>
        /// Flags for ID and Text01, both false on a new instance.
        /// </summary>
        private Isset __isset;

        public Dialog()
        {
        }

        [ProtoPrimaryKey()]
        public string ID
        {
            get
            {
                return _ID;
            }
            set
            {
                // Flags the key even when it is null or empty, but Write still leaves such a key
                // out.
                __isset.ID = true;
                this._ID = value;
            }
        }

        public string Text01
        {
            get
            {
                return _Text01;
            }
            set
            {
                __isset.Text01 = true;
                this._Text01 = value;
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
                    // Reads field headers until Stop. Dispatch is by ID, so the order of fields in
                    // the stream does not matter.
                    field = ip.ReadFieldBegin();
                    if (field.Type == Thrift.Protocol.TType.Stop)
                    {
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            // Unlike the integer keys in this namespace, field 1 here must arrive
                            // as a String. Any other type is skipped.
                            if (field.Type == Thrift.Protocol.TType.String)
                            {
                                ID = ip.ReadString();
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 2:
                            if (field.Type == Thrift.Protocol.TType.String)
                            {
                                Text01 = ip.ReadString();
                            }
                            else
                            {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        default:
                            // Unknown IDs are skipped.
                            Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            break;
                    }
                    ip.ReadFieldEnd();
                }
                ip.ReadStructEnd();
            }
            finally
            {
                // Balances the depth counter whether or not the read succeeded.
                ip.DecrementRecursionDepth();
            }
        }

        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Dialog");
                op.WriteStructBegin(struc);
                Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                // The key itself is subject to the non-empty test. For example, ID = "" is flagged
                // but not written, so a reader of that output sees ID as null.
                if (__isset.ID && !string.IsNullOrEmpty(ID))
                {
                    field.Name = "ID";
                    field.Type = Thrift.Protocol.TType.String;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    op.WriteString(ID);
                    op.WriteFieldEnd();
                }
                // Text01 is written only when it was assigned and has content.
                if (__isset.Text01 && !string.IsNullOrEmpty(Text01))
                {
                    field.Name = "Text01";
                    field.Type = Thrift.Protocol.TType.String;
                    field.ID = 2;
                    op.WriteFieldBegin(field);
                    op.WriteString(Text01);
                    op.WriteFieldEnd();
                }
                // Ends the struct so that Read can exit its loop.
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
            public bool Text01;
        }
    }

}
