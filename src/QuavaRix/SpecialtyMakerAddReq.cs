/*
 * Holds three optional values, a specialty reference, a GrPos position and a direction, and reads
 * and writes them as a Thrift struct under IDs 1 to 3. Setters raise the flags that decide which
 * values Write emits, and Read assigns through those setters until it meets the stop marker.
 */
namespace QuavaRix
{
    /// <summary>
    /// Also derives from ReqBase, but only these three fields are serialized below. The IDs differ
    /// from those of the same-named fields in SpecialtyMaker (Pos is 2 here and 3 there), so the
    /// two structs cannot be read as each other.
    /// </summary>
    public class SpecialtyMakerAddReq : ReqBase, Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
        private int _SpecialtyRef;
        private QuavaRix.GrPos _Pos;
        private QuavaRix.Blueprint.Direction _Direction;

        
        public int SpecialtyRef
        {
            get {
                return _SpecialtyRef;
            }
            set {
                __isset.SpecialtyRef = true;
                this._SpecialtyRef = value;
            }
        }
    
        public QuavaRix.GrPos Pos
        {
            get {
                return _Pos;
            }
            set {
                __isset.Pos = true;
                this._Pos = value;
            }
        }
    
        public QuavaRix.Blueprint.Direction Direction
        {
            get {
                return _Direction;
            }
            set {
                __isset.Direction = true;
                this._Direction = value;
            }
        }


        /// <summary>
        /// A flag is raised by its setter and never lowered.
        /// </summary>
        private Isset __isset;
        private struct Isset {
            public bool SpecialtyRef;
            public bool Pos;
            public bool Direction;
        }

        /// <summary>
        /// Values absent from the stream keep whatever the instance already held.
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
                    // Fields are matched by ID alone; a wrong wire type or an unknown ID is
                    // skipped, leaving the property and its flag untouched.
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == Thrift.Protocol.TType.I32) {
                                SpecialtyRef = iprot.ReadI32();
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 2:
                            if (field.Type == Thrift.Protocol.TType.Struct) {
                                Pos = new QuavaRix.GrPos();
                                Pos.Read(iprot);
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 3:
                            if (field.Type == Thrift.Protocol.TType.I32) {
                                // The cast accepts any integer, including values that Direction
                                // does not define.
                                Direction = (QuavaRix.Blueprint.Direction)iprot.ReadI32();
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
        
        /// <summary>
        /// Pos is written only when it is flagged and non-null; SpecialtyRef and Direction are
        /// written whenever they are flagged, even at zero.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol oprot) {
            oprot.IncrementRecursionDepth();
            try
            {
                var struc = new Thrift.Protocol.TStruct("SpecialtyMakerAddReq");
                oprot.WriteStructBegin(struc);
                if (__isset.SpecialtyRef) {
                    var field = new Thrift.Protocol.TField();
                    field.Name = "SpecialtyRef";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 1;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI32(SpecialtyRef);
                    oprot.WriteFieldEnd();
                }
                if (Pos != null && __isset.Pos) {
                    var field = new Thrift.Protocol.TField();
                    field.Name = "Pos";
                    field.Type = Thrift.Protocol.TType.Struct;
                    field.ID = 2;
                    oprot.WriteFieldBegin(field);
                    Pos.Write(oprot);
                    oprot.WriteFieldEnd();
                }
                if (__isset.Direction) {
                    var field = new Thrift.Protocol.TField();
                    field.Name = "Direction";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 3;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI32((int)Direction);
                    oprot.WriteFieldEnd();
                }
                // The stop marker lets Read's loop end after field 3.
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
