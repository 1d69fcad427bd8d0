/*
 * Holds up to eight optional change records, each of a different type, under IDs 1 to 8; every
 * record is a nested struct that reads and writes itself. Nothing in this class keeps the slots
 * exclusive. Read fills every slot present in the stream, and Write emits every slot that is
 * flagged and non-null, in ID order. Code that uses an instance therefore has to test each
 * property for null to find which changes it carries.
 */
namespace QuavaRix
{
    /// <summary>
    /// SpecialtyMakerAddAck reads its field-3 list entries through this class's Read, one new
    /// instance per entry.
    /// </summary>
    public class SpecialtyMakerChangeBase : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
        /// <summary>
        /// All eight fields start null, so an instance that carries no change writes only the stop
        /// marker.
        /// </summary>
        private SpecialtyMakerChangeAdd _SpecialtyMakerChangeAdd;
        private SpecialtyMakerChangeRemove _SpecialtyMakerChangeRemove;
        private SpecialtyMakerChangeMove _SpecialtyMakerChangeMove;
        private SpecialtyMakerChangeState _SpecialtyMakerChangeState;
        private SpecialtyMakerChangeHand _SpecialtyMakerChangeHand;
        private SpecialtyMakerChangeHanderTarget _SpecialtyMakerChangeHanderTarget;
        private SpecialtyMakerChangeHanderConfirm _SpecialtyMakerChangeHanderConfirm;
        private SpecialtyMakerChangeUpgrade _SpecialtyMakerChangeUpgrade;

        
        /// <summary>
        /// Each property shares its type's name; Read therefore reaches the types through the
        /// QuavaRix namespace prefix when it creates the slot objects.
        /// </summary>
        public SpecialtyMakerChangeAdd SpecialtyMakerChangeAdd
        {
            get {
                return _SpecialtyMakerChangeAdd;
            }
            set {
                __isset.SpecialtyMakerChangeAdd = true;
                this._SpecialtyMakerChangeAdd = value;
            }
        }
    
        public SpecialtyMakerChangeRemove SpecialtyMakerChangeRemove
        {
            get {
                return _SpecialtyMakerChangeRemove;
            }
            set {
                __isset.SpecialtyMakerChangeRemove = true;
                this._SpecialtyMakerChangeRemove = value;
            }
        }
    
        public SpecialtyMakerChangeMove SpecialtyMakerChangeMove
        {
            get {
                return _SpecialtyMakerChangeMove;
            }
            set {
                __isset.SpecialtyMakerChangeMove = true;
                this._SpecialtyMakerChangeMove = value;
            }
        }
    
        public SpecialtyMakerChangeState SpecialtyMakerChangeState
        {
            get {
                return _SpecialtyMakerChangeState;
            }
            set {
                __isset.SpecialtyMakerChangeState = true;
                this._SpecialtyMakerChangeState = value;
            }
        }
    
        public SpecialtyMakerChangeHand SpecialtyMakerChangeHand
        {
            get {
                return _SpecialtyMakerChangeHand;
            }
            set {
                __isset.SpecialtyMakerChangeHand = true;
                this._SpecialtyMakerChangeHand = value;
            }
        }
    
        /// <summary>
        /// Setting one slot does not clear the others. To switch the kind of change, the earlier
        /// slot must be set to null: its flag stays raised, but null values are not written.
        /// </summary>
        public SpecialtyMakerChangeHanderTarget SpecialtyMakerChangeHanderTarget
        {
            get {
                return _SpecialtyMakerChangeHanderTarget;
            }
            set {
                __isset.SpecialtyMakerChangeHanderTarget = true;
                this._SpecialtyMakerChangeHanderTarget = value;
            }
        }
    
        public SpecialtyMakerChangeHanderConfirm SpecialtyMakerChangeHanderConfirm
        {
            get {
                return _SpecialtyMakerChangeHanderConfirm;
            }
            set {
                __isset.SpecialtyMakerChangeHanderConfirm = true;
                this._SpecialtyMakerChangeHanderConfirm = value;
            }
        }
    
        public SpecialtyMakerChangeUpgrade SpecialtyMakerChangeUpgrade
        {
            get {
                return _SpecialtyMakerChangeUpgrade;
            }
            set {
                __isset.SpecialtyMakerChangeUpgrade = true;
                this._SpecialtyMakerChangeUpgrade = value;
            }
        }


        /// <summary>
        /// One flag per slot, raised by the setter; Write requires both the flag and a non-null
        /// value.
        /// </summary>
        private Isset __isset;
        private struct Isset {
            public bool SpecialtyMakerChangeAdd;
            public bool SpecialtyMakerChangeRemove;
            public bool SpecialtyMakerChangeMove;
            public bool SpecialtyMakerChangeState;
            public bool SpecialtyMakerChangeHand;
            public bool SpecialtyMakerChangeHanderTarget;
            public bool SpecialtyMakerChangeHanderConfirm;
            public bool SpecialtyMakerChangeUpgrade;
        }

        /// <summary>
        /// Reads into the existing instance, so slots absent from the stream keep their earlier
        /// contents.
        /// </summary>
        public void Read (Thrift.Protocol.TProtocol iprot)
        {
            // Each nested Read raises the depth again. An add change inside a SpecialtyMakerAddAck
            // list entry is read four levels deep: the ack, this struct, the add wrapper, then the
            // SpecialtyMaker.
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
                    // IDs 1 to 8 each expect a Struct; a known ID that arrives with a different
                    // wire type is skipped instead of read.
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == Thrift.Protocol.TType.Struct) {
                                // Each case creates the matching slot object and lets it consume
                                // its nested struct; when an ID appears twice, the later object
                                // replaces the earlier one.
                                SpecialtyMakerChangeAdd = new QuavaRix.SpecialtyMakerChangeAdd();
                                SpecialtyMakerChangeAdd.Read(iprot);
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 2:
                            if (field.Type == Thrift.Protocol.TType.Struct) {
                                SpecialtyMakerChangeRemove = new QuavaRix.SpecialtyMakerChangeRemove();
                                SpecialtyMakerChangeRemove.Read(iprot);
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 3:
                            if (field.Type == Thrift.Protocol.TType.Struct) {
                                SpecialtyMakerChangeMove = new QuavaRix.SpecialtyMakerChangeMove();
                                SpecialtyMakerChangeMove.Read(iprot);
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 4:
                            if (field.Type == Thrift.Protocol.TType.Struct) {
                                // Cases 2 to 8 repeat the steps of case 1 with their own types.
                                // Each ID and type pair must stay matched with the same pair in
                                // Write.
                                SpecialtyMakerChangeState = new QuavaRix.SpecialtyMakerChangeState();
                                SpecialtyMakerChangeState.Read(iprot);
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 5:
                            if (field.Type == Thrift.Protocol.TType.Struct) {
                                SpecialtyMakerChangeHand = new QuavaRix.SpecialtyMakerChangeHand();
                                SpecialtyMakerChangeHand.Read(iprot);
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 6:
                            if (field.Type == Thrift.Protocol.TType.Struct) {
                                // The slot object is assigned before its Read runs, so a failure
                                // partway through leaves a partly filled object in this slot.
                                SpecialtyMakerChangeHanderTarget = new QuavaRix.SpecialtyMakerChangeHanderTarget();
                                SpecialtyMakerChangeHanderTarget.Read(iprot);
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 7:
                            if (field.Type == Thrift.Protocol.TType.Struct) {
                                SpecialtyMakerChangeHanderConfirm = new QuavaRix.SpecialtyMakerChangeHanderConfirm();
                                SpecialtyMakerChangeHanderConfirm.Read(iprot);
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 8:
                            if (field.Type == Thrift.Protocol.TType.Struct) {
                                // 8 is the highest ID handled here; any higher ID falls to the
                                // default branch.
                                SpecialtyMakerChangeUpgrade = new QuavaRix.SpecialtyMakerChangeUpgrade();
                                SpecialtyMakerChangeUpgrade.Read(iprot);
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        // Skipping unknown IDs lets a stream that carries additional kinds of
                        // change still be read for the known ones.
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
        /// Emits slots in ID order 1 to 8; a slot appears only when it is both flagged and
        /// non-null.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol oprot) {
            oprot.IncrementRecursionDepth();
            try
            {
                var struc = new Thrift.Protocol.TStruct("SpecialtyMakerChangeBase");
                oprot.WriteStructBegin(struc);
                // Reading back a struct written here restores the same non-null slots, because
                // Read assigns each one through its setter.
                if (SpecialtyMakerChangeAdd != null && __isset.SpecialtyMakerChangeAdd) {
                    var field = new Thrift.Protocol.TField();
                    field.Name = "SpecialtyMakerChangeAdd";
                    field.Type = Thrift.Protocol.TType.Struct;
                    field.ID = 1;
                    oprot.WriteFieldBegin(field);
                    // The slot object writes its own begin, fields, stop marker and end inside
                    // this field.
                    SpecialtyMakerChangeAdd.Write(oprot);
                    oprot.WriteFieldEnd();
                }
                if (SpecialtyMakerChangeRemove != null && __isset.SpecialtyMakerChangeRemove) {
                    var field = new Thrift.Protocol.TField();
                    field.Name = "SpecialtyMakerChangeRemove";
                    field.Type = Thrift.Protocol.TType.Struct;
                    field.ID = 2;
                    oprot.WriteFieldBegin(field);
                    SpecialtyMakerChangeRemove.Write(oprot);
                    oprot.WriteFieldEnd();
                }
                if (SpecialtyMakerChangeMove != null && __isset.SpecialtyMakerChangeMove) {
                    var field = new Thrift.Protocol.TField();
                    field.Name = "SpecialtyMakerChangeMove";
                    field.Type = Thrift.Protocol.TType.Struct;
                    field.ID = 3;
                    oprot.WriteFieldBegin(field);
                    SpecialtyMakerChangeMove.Write(oprot);
                    oprot.WriteFieldEnd();
                }
                // Several slots may be written in one struct, because each block is checked
                // independently of the others.
                if (SpecialtyMakerChangeState != null && __isset.SpecialtyMakerChangeState) {
                    var field = new Thrift.Protocol.TField();
                    field.Name = "SpecialtyMakerChangeState";
                    field.Type = Thrift.Protocol.TType.Struct;
                    field.ID = 4;
                    oprot.WriteFieldBegin(field);
                    SpecialtyMakerChangeState.Write(oprot);
                    oprot.WriteFieldEnd();
                }
                if (SpecialtyMakerChangeHand != null && __isset.SpecialtyMakerChangeHand) {
                    var field = new Thrift.Protocol.TField();
                    field.Name = "SpecialtyMakerChangeHand";
                    field.Type = Thrift.Protocol.TType.Struct;
                    field.ID = 5;
                    oprot.WriteFieldBegin(field);
                    SpecialtyMakerChangeHand.Write(oprot);
                    oprot.WriteFieldEnd();
                }
                // Same condition as the other slots: a slot set to null is left out even though
                // its flag is raised.
                if (SpecialtyMakerChangeHanderTarget != null && __isset.SpecialtyMakerChangeHanderTarget) {
                    var field = new Thrift.Protocol.TField();
                    field.Name = "SpecialtyMakerChangeHanderTarget";
                    field.Type = Thrift.Protocol.TType.Struct;
                    field.ID = 6;
                    oprot.WriteFieldBegin(field);
                    SpecialtyMakerChangeHanderTarget.Write(oprot);
                    oprot.WriteFieldEnd();
                }
                if (SpecialtyMakerChangeHanderConfirm != null && __isset.SpecialtyMakerChangeHanderConfirm) {
                    var field = new Thrift.Protocol.TField();
                    field.Name = "SpecialtyMakerChangeHanderConfirm";
                    field.Type = Thrift.Protocol.TType.Struct;
                    field.ID = 7;
                    oprot.WriteFieldBegin(field);
                    SpecialtyMakerChangeHanderConfirm.Write(oprot);
                    oprot.WriteFieldEnd();
                }
                // Last slot in ID order; a further kind of change would need a new ID here
                // together with a matching case in Read.
                if (SpecialtyMakerChangeUpgrade != null && __isset.SpecialtyMakerChangeUpgrade) {
                    var field = new Thrift.Protocol.TField();
                    field.Name = "SpecialtyMakerChangeUpgrade";
                    field.Type = Thrift.Protocol.TType.Struct;
                    field.ID = 8;
                    oprot.WriteFieldBegin(field);
                    SpecialtyMakerChangeUpgrade.Write(oprot);
                    oprot.WriteFieldEnd();
                }
                // Terminates the slot sequence so that Read's loop stops.
                oprot.WriteFieldStop();
                oprot.WriteStructEnd();
            }
            finally
            {
                // Keeps the depth count balanced even when a slot's Write throws.
                oprot.DecrementRecursionDepth();
            }
        }
    }
}
