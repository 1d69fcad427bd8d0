/*
 * Holds one record of ten optional values and converts it to and from a Thrift protocol stream.
 * Every property setter raises a matching flag in the private Isset struct. Write emits only the
 * fields whose flag is raised, each under a fixed numeric ID, and then a stop marker. Read walks
 * the stream field by field until that stop marker and assigns through the same setters, so an
 * instance read from a stream writes back the fields it received. The position is a nested GrPos
 * struct that reads and writes itself, and the finish time travels as a count of DateTime ticks.
 */
namespace QuavaRix
{
    /// <summary>
    /// A new instance has every value at its type default and no flag raised, so writing it
    /// produces an empty struct that holds only the stop marker.
    /// </summary>
    public class SpecialtyMaker : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
        /// <summary>
        /// Backing fields for the properties below; Read and Write go through the properties, so
        /// every assignment is recorded in __isset.
        /// </summary>
        private int _SpecialtyMakerNo;
        private int _SpecialtyRef;
        private QuavaRix.GrPos _Pos;
        private QuavaRix.Blueprint.Direction _Direction;
        private System.DateTime _FinishAt;
        private SpecialtyMakerHanderTargetType _HanderTarget;
        private long _HanderId;
        private bool _HanderAccept;
        private int _ProductRef;
        private short _ProductCount;

        
        /// <summary>
        /// Assigning any value, zero included, marks the field present, and Write then sends it
        /// even when it equals the default.
        /// </summary>
        public int SpecialtyMakerNo
        {
            get {
                return _SpecialtyMakerNo;
            }
            set {
                __isset.SpecialtyMakerNo = true;
                this._SpecialtyMakerNo = value;
            }
        }
    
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
        /// Only the Ticks of the value cross the wire, so DateTime.Kind is lost; a value read back
        /// always has Kind Unspecified.
        /// </summary>
        public System.DateTime FinishAt
        {
            get {
                return _FinishAt;
            }
            set {
                __isset.FinishAt = true;
                this._FinishAt = value;
            }
        }
    
        public SpecialtyMakerHanderTargetType HanderTarget
        {
            get {
                return _HanderTarget;
            }
            set {
                __isset.HanderTarget = true;
                this._HanderTarget = value;
            }
        }
    
        public long HanderId
        {
            get {
                return _HanderId;
            }
            set {
                __isset.HanderId = true;
                this._HanderId = value;
            }
        }
    
        public bool HanderAccept
        {
            get {
                return _HanderAccept;
            }
            set {
                __isset.HanderAccept = true;
                this._HanderAccept = value;
            }
        }
    
        public int ProductRef
        {
            get {
                return _ProductRef;
            }
            set {
                __isset.ProductRef = true;
                this._ProductRef = value;
            }
        }
    
        /// <summary>
        /// Held as a 16-bit short and sent as I16, so the count ranges from -32768 to 32767.
        /// </summary>
        public short ProductCount
        {
            get {
                return _ProductCount;
            }
            set {
                __isset.ProductCount = true;
                this._ProductCount = value;
            }
        }


        /// <summary>
        /// One flag per property. A setter raises its flag and nothing here lowers it, so once a
        /// field has been assigned it cannot be marked absent again.
        /// </summary>
        private Isset __isset;
        private struct Isset {
            public bool SpecialtyMakerNo;
            public bool SpecialtyRef;
            public bool Pos;
            public bool Direction;
            public bool FinishAt;
            public bool HanderTarget;
            public bool HanderId;
            public bool HanderAccept;
            public bool ProductRef;
            public bool ProductCount;
        }

        /// <summary>
        /// Fills this instance from iprot. Fields absent from the stream keep their current values
        /// and flags, so reading into a reused instance mixes old and new data; reading into a
        /// fresh instance avoids that.
        /// </summary>
        public void Read (Thrift.Protocol.TProtocol iprot)
        {
            // Paired with DecrementRecursionDepth in the finally block, so the protocol's depth
            // count stays balanced even when reading throws; the nested Pos read runs one level
            // deeper.
            iprot.IncrementRecursionDepth();
            try
            {
                Thrift.Protocol.TField field;
                iprot.ReadStructBegin();
                // Each pass reads one field header. The loop ends only on the Stop marker that
                // Write places after the last field.
                while (true)
                {
                    field = iprot.ReadFieldBegin();
                    if (field.Type == Thrift.Protocol.TType.Stop) { 
                        break;
                    }
                    // Fields are matched by ID alone. A known ID that carries an unexpected wire
                    // type is skipped rather than misread, so the property keeps its previous
                    // value and flag.
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == Thrift.Protocol.TType.I32) {
                                SpecialtyMakerNo = iprot.ReadI32();
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 2:
                            if (field.Type == Thrift.Protocol.TType.I32) {
                                SpecialtyRef = iprot.ReadI32();
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 3:
                            if (field.Type == Thrift.Protocol.TType.Struct) {
                                // A new GrPos replaces any earlier one before its contents are
                                // read, so when field 3 appears twice, the last occurrence wins.
                                Pos = new QuavaRix.GrPos();
                                Pos.Read(iprot);
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 4:
                            if (field.Type == Thrift.Protocol.TType.I32) {
                                // The integer is cast without checking that it names a defined
                                // Direction member, so unknown values pass through and are written
                                // back as the same integer.
                                Direction = (QuavaRix.Blueprint.Direction)iprot.ReadI32();
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 5:
                            if (field.Type == Thrift.Protocol.TType.I64) {
                                // The I64 is taken as DateTime ticks of 100 nanoseconds each; for
                                // example, 10,000,000 becomes one second past DateTime.MinValue. A
                                // negative count, or one above DateTime.MaxValue.Ticks, makes the
                                // constructor throw ArgumentOutOfRangeException, which ends the
                                // whole Read.
                                FinishAt = new System.DateTime(iprot.ReadI64());
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 6:
                            if (field.Type == Thrift.Protocol.TType.I32) {
                                HanderTarget = (SpecialtyMakerHanderTargetType)iprot.ReadI32();
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 7:
                            if (field.Type == Thrift.Protocol.TType.I64) {
                                HanderId = iprot.ReadI64();
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 8:
                            if (field.Type == Thrift.Protocol.TType.Bool) {
                                HanderAccept = iprot.ReadBool();
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 9:
                            if (field.Type == Thrift.Protocol.TType.I32) {
                                ProductRef = iprot.ReadI32();
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        case 10:
                            if (field.Type == Thrift.Protocol.TType.I16) {
                                ProductCount = iprot.ReadI16();
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                            }
                            break;
                        // IDs this struct does not define are skipped, so streams that carry extra
                        // fields can still be read.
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
        /// Emits the flagged fields in ascending ID order, then a stop marker. Read matches fields
        /// on ID and wire type only, so the IDs and types here must stay paired with the cases in
        /// Read.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol oprot) {
            oprot.IncrementRecursionDepth();
            try
            {
                var struc = new Thrift.Protocol.TStruct("SpecialtyMaker");
                oprot.WriteStructBegin(struc);
                if (__isset.SpecialtyMakerNo) {
                    var field = new Thrift.Protocol.TField();
                    field.Name = "SpecialtyMakerNo";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 1;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI32(SpecialtyMakerNo);
                    oprot.WriteFieldEnd();
                }
                if (__isset.SpecialtyRef) {
                    var field = new Thrift.Protocol.TField();
                    field.Name = "SpecialtyRef";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 2;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI32(SpecialtyRef);
                    oprot.WriteFieldEnd();
                }
                // Pos needs both a raised flag and a non-null value; assigning null raises the
                // flag, but the field is still left out.
                if (Pos != null && __isset.Pos) {
                    var field = new Thrift.Protocol.TField();
                    field.Name = "Pos";
                    field.Type = Thrift.Protocol.TType.Struct;
                    field.ID = 3;
                    oprot.WriteFieldBegin(field);
                    Pos.Write(oprot);
                    oprot.WriteFieldEnd();
                }
                if (__isset.Direction) {
                    var field = new Thrift.Protocol.TField();
                    field.Name = "Direction";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 4;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI32((int)Direction);
                    oprot.WriteFieldEnd();
                }
                if (__isset.FinishAt) {
                    var field = new Thrift.Protocol.TField();
                    field.Name = "FinishAt";
                    field.Type = Thrift.Protocol.TType.I64;
                    field.ID = 5;
                    oprot.WriteFieldBegin(field);
                    // Mirrors the tick conversion in Read; a value with Kind Local or Utc has its
                    // Kind dropped here.
                    oprot.WriteI64(FinishAt.Ticks);
                    oprot.WriteFieldEnd();
                }
                if (__isset.HanderTarget) {
                    var field = new Thrift.Protocol.TField();
                    field.Name = "HanderTarget";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 6;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI32((int)HanderTarget);
                    oprot.WriteFieldEnd();
                }
                if (__isset.HanderId) {
                    var field = new Thrift.Protocol.TField();
                    field.Name = "HanderId";
                    field.Type = Thrift.Protocol.TType.I64;
                    field.ID = 7;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI64(HanderId);
                    oprot.WriteFieldEnd();
                }
                if (__isset.HanderAccept) {
                    var field = new Thrift.Protocol.TField();
                    field.Name = "HanderAccept";
                    field.Type = Thrift.Protocol.TType.Bool;
                    field.ID = 8;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteBool(HanderAccept);
                    oprot.WriteFieldEnd();
                }
                if (__isset.ProductRef) {
                    var field = new Thrift.Protocol.TField();
                    field.Name = "ProductRef";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 9;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI32(ProductRef);
                    oprot.WriteFieldEnd();
                }
                if (__isset.ProductCount) {
                    var field = new Thrift.Protocol.TField();
                    field.Name = "ProductCount";
                    field.Type = Thrift.Protocol.TType.I16;
                    field.ID = 10;
                    oprot.WriteFieldBegin(field);
                    oprot.WriteI16(ProductCount);
                    oprot.WriteFieldEnd();
                }
                // Required terminator: without it, the reader's field loop would run on past the
                // end of this struct.
                oprot.WriteFieldStop();
                oprot.WriteStructEnd();
            }
            finally
            {
                // Runs even when a nested Pos.Write throws, which keeps the depth count balanced.
                oprot.DecrementRecursionDepth();
            }
        }
    }
}
