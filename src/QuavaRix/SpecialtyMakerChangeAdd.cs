/*
 * Wraps a single SpecialtyMaker under field ID 1 and reads and writes it as a Thrift struct,
 * passing the inner value to SpecialtyMaker's own Read and Write.
 */
namespace QuavaRix
{
    public class SpecialtyMakerChangeAdd : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
        private SpecialtyMaker _NewSpecialtyMaker;

        
        public SpecialtyMaker NewSpecialtyMaker
        {
            get {
                return _NewSpecialtyMaker;
            }
            set {
                __isset.NewSpecialtyMaker = true;
                this._NewSpecialtyMaker = value;
            }
        }


        private Isset __isset;
        private struct Isset {
            public bool NewSpecialtyMaker;
        }

        /// <summary>
        /// Only ID 1 sent as a struct is taken and anything else is skipped, so a stream without it
        /// leaves NewSpecialtyMaker as it was.
        /// </summary>
        public void Read (Thrift.Protocol.TProtocol iprot)
        {
            iprot.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TField field;
                iprot.ReadStructBegin();
                while (true)
                {
                    field = iprot.ReadFieldBegin();
                    if (field.Type == Thrift.Protocol.TType.Stop) { 
                        break;
                    }
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == Thrift.Protocol.TType.Struct) {
                                // The new instance is assigned before it is read, so if the inner
                                // Read throws, the property holds a partly filled SpecialtyMaker.
                                NewSpecialtyMaker = new QuavaRix.SpecialtyMaker();
                                NewSpecialtyMaker.Read(iprot);
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        default: 
                            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            break;
                    }
                    iprot.ReadFieldEnd();
                }
                iprot.ReadStructEnd();
            }
            finally
            {
                iprot.DecrementRecursionDepth();
            }
        }
        
        public void Write(Thrift.Protocol.TProtocol oprot) {
            oprot.IncrementRecursionDepth();
            try
            {
                var struc = new Thrift.Protocol.TStruct("SpecialtyMakerChangeAdd");
                oprot.WriteStructBegin(struc);
                // Assigning null raises the flag, but the field is still skipped, and the written
                // struct then holds only the stop marker.
                if (NewSpecialtyMaker != null && __isset.NewSpecialtyMaker) {
                    var field = new Thrift.Protocol.TField();
                    field.Name = "NewSpecialtyMaker";
                    field.Type = Thrift.Protocol.TType.Struct;
                    field.ID = 1;
                    oprot.WriteFieldBegin(field);
                    NewSpecialtyMaker.Write(oprot);
                    oprot.WriteFieldEnd();
                }
                oprot.WriteFieldStop();
                oprot.WriteStructEnd();
            }
            finally
            {
                oprot.DecrementRecursionDepth();
            }
        }
    }
}
