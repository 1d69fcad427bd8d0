/*
 * Holds a bingo mission entry keyed by an integer No, with one ExtName string, and reads and
 * writes it as a two-field Thrift struct. Setters flag members in Isset. Write emits only flagged
 * members and also drops empty strings, and Read assigns through the setters so read values are
 * flagged.
 */
namespace QuavaRix.Blueprint.L10N
{
    /// <summary>
    /// Bingo Mission Description Metadata Content
    /// </summary>
    public class BingoMission : Thrift.Protocol.TBase
    {
        /// <summary>
        /// 1.Primary Key 2.Unique Index
        /// </summary>
        private int _No;

        /// <summary>
        /// desc:빙고 퀘스트의 description
        /// </summary>
        private string _ExtName;

        /// <summary>
        /// Assignment flags for No and ExtName. Both start false.
        /// </summary>
        private Isset __isset;

        public BingoMission()
        {
        }

        [ProtoPrimaryKey()]
        public int No
        {
            get
            {
                return _No;
            }
            set
            {
                // Set even for No = 0, so an assigned zero is still written as field 1.
                __isset.No = true;
                this._No = value;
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
                    // Reads one field header per pass. Stop ends the struct.
                    field = ip.ReadFieldBegin();
                    if (field.Type == Thrift.Protocol.TType.Stop)
                    {
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            // Field 1 is accepted only as I32. Any other type is skipped and No
                            // stays unchanged.
                            if (field.Type == Thrift.Protocol.TType.I32)
                            {
                                No = ip.ReadI32();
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
                            // IDs other than 1 and 2 are skipped so that the remaining stream
                            // stays aligned.
                            Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            break;
                    }
                    ip.ReadFieldEnd();
                }
                ip.ReadStructEnd();
            }
            finally
            {
                // The decrement pairs with the increment at entry, even on failure.
                ip.DecrementRecursionDepth();
            }
        }

        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("BingoMission");
                op.WriteStructBegin(struc);
                Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                // An unassigned No is not written at all, so a reader keeps its own default of 0.
                if (__isset.No)
                {
                    field.Name = "No";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    op.WriteI32(No);
                    op.WriteFieldEnd();
                }
                // Written only when ExtName was assigned and is neither null nor empty.
                if (__isset.ExtName && !string.IsNullOrEmpty(ExtName))
                {
                    field.Name = "ExtName";
                    field.Type = Thrift.Protocol.TType.String;
                    field.ID = 2;
                    op.WriteFieldBegin(field);
                    op.WriteString(ExtName);
                    op.WriteFieldEnd();
                }
                // Closes the struct so that the reader's loop can end.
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
            public bool No;
            public bool ExtName;
        }
    }

}
