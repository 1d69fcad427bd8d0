/*
 * Defines five data records that each hold typed values and convert themselves to and from a
 * Thrift protocol stream. Every property setter raises a matching flag in a private Isset struct,
 * and Write emits only flagged values, each under a fixed numeric field ID and wire type, followed
 * by a Stop marker. Read walks incoming fields until that Stop marker, dispatching on field ID and
 * assigning through the same setters, so every field that was present in the input is flagged
 * again and written back out. Nested values (RewardItem, GrSize, Vector2f) are created fresh
 * during Read and handed the same protocol object for their own Read and Write calls. A value
 * survives a round trip only while the ID and type used in Read agree with those used in Write.
 */
namespace QuavaRix.Blueprint
{
    /// <summary>
    /// Holds five 32-bit integers, one 16-bit Day value and five nested RewardItem values, eleven
    /// fields in all. A new instance has every value at its type default and no flags raised, so
    /// writing it untouched produces an empty struct containing only the Stop marker.
    /// </summary>
    public class AttendanceEventDay : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {

        /// <summary>
        /// The backing fields hold the values, but only the property setters raise the Isset flags.
        /// Assigning a backing field directly inside this class would change the value without
        /// flagging it, and Write would then leave it out.
        /// </summary>
        private int _ID;
        private int _Event;
        private short _Day;
        private int _Coin;
        private int _Crystal;
        private int _Heart;
        private RewardItem _Stuff;
        private RewardItem _Equipment;
        private RewardItem _Furniture;
        private RewardItem _Artifact;
        private RewardItem _Ticket;
        /// <summary>
        /// One flag per property. Because Isset is a value-type struct, every flag starts false. No
        /// code here ever lowers a flag, so once a property has been assigned there is no way to
        /// mark it absent again.
        /// </summary>
        private Isset __isset;

        public int ID {
            get {
                return _ID;
            }
            set {
                // The flag is raised even when the assigned value equals the default. ID = 0 is
                // therefore still written as field 1, which is how an explicit zero is told apart
                // from a value that was never given.
                __isset.ID = true;
                this._ID = value;
            }
        }

        public int Event {
            get {
                return _Event;
            }
            set {
                __isset.Event = true;
                this._Event = value;
            }
        }

        /// <summary>
        /// Day is a 16-bit value, matching the I16 wire type used in both Read and Write, so it
        /// ranges from -32768 to 32767.
        /// </summary>
        public short Day {
            get {
                return _Day;
            }
            set {
                __isset.Day = true;
                this._Day = value;
            }
        }

        public int Coin {
            get {
                return _Coin;
            }
            set {
                __isset.Coin = true;
                this._Coin = value;
            }
        }

        public int Crystal {
            get {
                return _Crystal;
            }
            set {
                __isset.Crystal = true;
                this._Crystal = value;
            }
        }

        public int Heart {
            get {
                return _Heart;
            }
            set {
                __isset.Heart = true;
                this._Heart = value;
            }
        }

        public RewardItem Stuff {
            get {
                return _Stuff;
            }
            set {
                // Assigning null still raises the Stuff flag. Write also requires a non-null
                // reference, however, so a null RewardItem is left out of the output even though
                // it is flagged.
                __isset.Stuff = true;
                this._Stuff = value;
            }
        }

        public RewardItem Equipment {
            get {
                return _Equipment;
            }
            set {
                __isset.Equipment = true;
                this._Equipment = value;
            }
        }

        public RewardItem Furniture {
            get {
                return _Furniture;
            }
            set {
                __isset.Furniture = true;
                this._Furniture = value;
            }
        }

        public RewardItem Artifact {
            get {
                return _Artifact;
            }
            set {
                __isset.Artifact = true;
                this._Artifact = value;
            }
        }

        public RewardItem Ticket {
            get {
                return _Ticket;
            }
            set {
                __isset.Ticket = true;
                this._Ticket = value;
            }
        }

        /// <summary>
        /// The empty constructor leaves the integers at 0 and the RewardItem references at null,
        /// with no flags raised. Read is expected to fill the instance afterwards.
        /// </summary>
        public AttendanceEventDay() {
        }

        /// <summary>
        /// Fills this instance from the stream. Fields may arrive in any order and are matched only
        /// by numeric ID and wire type. Fields that never appear keep whatever value and flag they
        /// held before the call, so reading into a reused instance can mix old and new values.
        /// </summary>
        public void Read (Thrift.Protocol.TProtocol ip)
        {
            // Raises the protocol's nesting count before anything is consumed. The finally block
            // lowers it again, so the count stays balanced even when reading throws part way
            // through, including inside a nested RewardItem.
            ip.IncrementRecursionDepth ();
            try {
                ip.ReadStructBegin ();
                // Consumes one field per pass until a header of type Stop arrives. A struct with
                // no fields ends on the first pass and leaves the instance unchanged.
                while (true) {
                    Thrift.Protocol.TField field = ip.ReadFieldBegin ();
                    if (field.Type == Thrift.Protocol.TType.Stop) {
                        break;
                    }

                    // Dispatch is by field ID, never by name. If the same ID appears twice, its
                    // case runs twice and the later value replaces the earlier one.
                    switch (field.ID) {
                        case 1:
                            if (field.Type == Thrift.Protocol.TType.I32) {
                                // Assigning through the property rather than the backing field
                                // raises the ID flag, which lets Write echo back exactly the
                                // fields that were present in the input.
                                ID = ip.ReadI32();
                            }
                            else {
                                // A type mismatch is not treated as an error. The whole value is
                                // skipped so the stream stays aligned on the next field header,
                                // and ID keeps its previous value and flag.
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        case 2:
                            if (field.Type == Thrift.Protocol.TType.I32) {
                                Event = ip.ReadI32();
                            }
                            else {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        case 3:
                            if (field.Type == Thrift.Protocol.TType.I16) {
                                // Day is accepted only as I16. The same number sent as I32 falls
                                // to the skip branch and is dropped.
                                Day = ip.ReadI16();
                            }
                            else {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        case 4:
                            if (field.Type == Thrift.Protocol.TType.I32) {
                                Coin = ip.ReadI32();
                            }
                            else {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        case 5:
                            if (field.Type == Thrift.Protocol.TType.I32) {
                                Crystal = ip.ReadI32();
                            }
                            else {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        case 6:
                            if (field.Type == Thrift.Protocol.TType.I32) {
                                Heart = ip.ReadI32();
                            }
                            else {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        case 7:
                            if (field.Type == Thrift.Protocol.TType.Struct) {
                                // A fresh RewardItem is created on every occurrence and replaces
                                // any earlier reference rather than merging into it. The nested
                                // object then consumes its own fields from the same protocol, up
                                // to its own Stop marker.
                                Stuff = new RewardItem();
                                Stuff.Read (ip);
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        case 8:
                            if (field.Type == Thrift.Protocol.TType.Struct) {
                                Equipment = new RewardItem();
                                Equipment.Read (ip);
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        case 9:
                            if (field.Type == Thrift.Protocol.TType.Struct) {
                                Furniture = new RewardItem();
                                Furniture.Read (ip);
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        case 10:
                            if (field.Type == Thrift.Protocol.TType.Struct) {
                                Artifact = new RewardItem();
                                Artifact.Read (ip);
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        case 11:
                            if (field.Type == Thrift.Protocol.TType.Struct) {
                                Ticket = new RewardItem();
                                Ticket.Read (ip);
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        // Field IDs outside 1 to 11, for example a field 12 from a wider schema,
                        // are skipped, so the remaining known fields are still read.
                        default: 
                            Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            break;
                    }
                    // ReadFieldEnd runs after every field, whether it was read or skipped, keeping
                    // each ReadFieldBegin paired with its end.
                    ip.ReadFieldEnd();
                }
                // Reached only after the Stop marker, so the struct end is consumed exactly once
                // per Read.
                ip.ReadStructEnd();
            }
            finally {
                ip.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// Serialises the flagged values in ascending field ID order from 1 to 11. Each value is
        /// preceded by a header carrying its ID and wire type, and the struct ends with the Stop
        /// marker that Read uses to leave its loop.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol op)
        {
            // Mirrors Read: the nesting count rises here and the finally block lowers it, so an
            // exception from a nested Write cannot leave the count raised.
            op.IncrementRecursionDepth();
            try {
                // The struct and field names are passed to the protocol, but Read matches on ID
                // and type alone. Changing a name here does not affect Read; changing an ID or
                // type does.
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AttendanceEventDay");
                op.WriteStructBegin(struc);
                if (__isset.ID) {
                    // Each written field gets its own TField. ID 1 with type I32 here must agree
                    // with case 1 in Read, or the value will be skipped on the way back in.
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "ID";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    op.WriteI32(ID);
                    op.WriteFieldEnd();
                }
                if (__isset.Event) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "Event";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 2;
                    op.WriteFieldBegin(field);
                    op.WriteI32(Event);
                    op.WriteFieldEnd();
                }
                if (__isset.Day) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "Day";
                    field.Type = Thrift.Protocol.TType.I16;
                    field.ID = 3;
                    op.WriteFieldBegin(field);
                    // Written as I16 to match case 3 in Read; widening Day would require changing
                    // both sides together.
                    op.WriteI16(Day);
                    op.WriteFieldEnd();
                }
                if (__isset.Coin) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "Coin";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 4;
                    op.WriteFieldBegin(field);
                    op.WriteI32(Coin);
                    op.WriteFieldEnd();
                }
                if (__isset.Crystal) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "Crystal";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 5;
                    op.WriteFieldBegin(field);
                    op.WriteI32(Crystal);
                    op.WriteFieldEnd();
                }
                if (__isset.Heart) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "Heart";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 6;
                    op.WriteFieldBegin(field);
                    op.WriteI32(Heart);
                    op.WriteFieldEnd();
                }
                // Struct fields need both a raised flag and a non-null reference. The nested
                // RewardItem writes its own fields and Stop marker inside this field's begin/end
                // pair.
                if (__isset.Stuff && Stuff != null) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "Stuff";
                    field.Type = Thrift.Protocol.TType.Struct;
                    field.ID = 7;
                    op.WriteFieldBegin(field);
                    Stuff.Write (op);
                    op.WriteFieldEnd();
                }
                if (__isset.Equipment && Equipment != null) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "Equipment";
                    field.Type = Thrift.Protocol.TType.Struct;
                    field.ID = 8;
                    op.WriteFieldBegin(field);
                    Equipment.Write (op);
                    op.WriteFieldEnd();
                }
                if (__isset.Furniture && Furniture != null) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "Furniture";
                    field.Type = Thrift.Protocol.TType.Struct;
                    field.ID = 9;
                    op.WriteFieldBegin(field);
                    Furniture.Write (op);
                    op.WriteFieldEnd();
                }
                if (__isset.Artifact && Artifact != null) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "Artifact";
                    field.Type = Thrift.Protocol.TType.Struct;
                    field.ID = 10;
                    op.WriteFieldBegin(field);
                    Artifact.Write (op);
                    op.WriteFieldEnd();
                }
                if (__isset.Ticket && Ticket != null) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "Ticket";
                    field.Type = Thrift.Protocol.TType.Struct;
                    field.ID = 11;
                    op.WriteFieldBegin(field);
                    Ticket.Write (op);
                    op.WriteFieldEnd();
                }
                // The Stop marker is what ends Read's loop. Without it, the reader would treat the
                // following bytes as further fields of this struct.
                op.WriteFieldStop();
                op.WriteStructEnd();
            }
            finally {
                op.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// Each flag shares its property's name. Adding a property means adding a flag here, a
        /// setter that raises it, a case in Read and a guarded block in Write, all using the same
        /// field ID and wire type.
        /// </summary>
        private struct Isset {
            public bool ID;
            public bool Event;
            public bool Day;
            public bool Coin;
            public bool Crystal;
            public bool Heart;
            public bool Stuff;
            public bool Equipment;
            public bool Furniture;
            public bool Artifact;
            public bool Ticket;
        }
    }

}
namespace QuavaRix.Blueprint
{
    /// <summary>
    /// Holds an integer ID, a 16-bit sort key and a Gender value, which travels on the wire as a
    /// 32-bit integer. It uses the same flag-guarded Read/Write scheme, with field IDs 1 to 3.
    /// </summary>
    public class AvatarMakeItem : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {

        private int _ID;
        private short _SortKey;
        /// <summary>
        /// Gender is an enum, so an unassigned instance holds the value 0. Only the flag shows
        /// whether it was ever given.
        /// </summary>
        private Gender _Gender;
        private Isset __isset;

        public int ID {
            get {
                return _ID;
            }
            set {
                __isset.ID = true;
                this._ID = value;
            }
        }

        public short SortKey {
            get {
                return _SortKey;
            }
            set {
                __isset.SortKey = true;
                this._SortKey = value;
            }
        }

        public Gender Gender {
            get {
                return _Gender;
            }
            set {
                __isset.Gender = true;
                this._Gender = value;
            }
        }

        public AvatarMakeItem() {
        }

        public void Read (Thrift.Protocol.TProtocol ip)
        {
            // Nesting is counted here as well, so this record can be embedded in another struct's
            // Read under the same depth limit.
            ip.IncrementRecursionDepth ();
            try {
                ip.ReadStructBegin ();
                while (true) {
                    Thrift.Protocol.TField field = ip.ReadFieldBegin ();
                    if (field.Type == Thrift.Protocol.TType.Stop) {
                        break;
                    }

                    switch (field.ID) {
                        case 1:
                            if (field.Type == Thrift.Protocol.TType.I32) {
                                ID = ip.ReadI32();
                            }
                            else {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        case 2:
                            if (field.Type == Thrift.Protocol.TType.I16) {
                                // SortKey is accepted only as I16, giving a range of -32768 to
                                // 32767. An I32 on the wire is skipped.
                                SortKey = ip.ReadI16();
                            }
                            else {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        case 3:
                            if (field.Type == Thrift.Protocol.TType.I32) {
                                // The integer is cast straight to Gender without any range check.
                                // A value with no named member, such as 99, still becomes a Gender
                                // holding 99 and is written back unchanged.
                                Gender = (Gender)ip.ReadI32();
                            }
                            else {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        // Unknown IDs are skipped, so a stream carrying extra fields beyond 3
                        // still reads the three known ones.
                        default: 
                            Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            break;
                    }
                    ip.ReadFieldEnd();
                }
                ip.ReadStructEnd();
            }
            finally {
                ip.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// Emits only the flagged fields among IDs 1 to 3, then the Stop marker. An instance read
        /// from a stream that carried only SortKey writes back only SortKey.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try {
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AvatarMakeItem");
                op.WriteStructBegin(struc);
                if (__isset.ID) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "ID";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    op.WriteI32(ID);
                    op.WriteFieldEnd();
                }
                if (__isset.SortKey) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "SortKey";
                    field.Type = Thrift.Protocol.TType.I16;
                    field.ID = 2;
                    op.WriteFieldBegin(field);
                    op.WriteI16(SortKey);
                    op.WriteFieldEnd();
                }
                if (__isset.Gender) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "Gender";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 3;
                    op.WriteFieldBegin(field);
                    // Cast back to int so the enum goes out as I32, the type case 3 in Read
                    // expects. The enum's numeric values, not its member names, are what travel on
                    // the wire.
                    op.WriteI32((int)Gender);
                    op.WriteFieldEnd();
                }
                op.WriteFieldStop();
                op.WriteStructEnd();
            }
            finally {
                op.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// Three flags, one per property, all false on a new instance.
        /// </summary>
        private struct Isset {
            public bool ID;
            public bool SortKey;
            public bool Gender;
        }
    }

}
namespace QuavaRix.Blueprint
{
    /// <summary>
    /// Pairs an AvatarPreferenceType with a boolean Push value under field IDs 1 and 2. The enum
    /// travels as I32 and the flag as Bool.
    /// </summary>
    public class AvatarPreference : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {

        private AvatarPreferenceType _Type;
        private bool _Push;
        private Isset __isset;

        public AvatarPreferenceType Type {
            get {
                return _Type;
            }
            set {
                __isset.Type = true;
                this._Type = value;
            }
        }

        public bool Push {
            get {
                return _Push;
            }
            set {
                // Because the flag is raised on every assignment, Push = false is still written.
                // Only a Push that was never assigned is omitted, so a reader can tell an explicit
                // false from a missing value.
                __isset.Push = true;
                this._Push = value;
            }
        }

        public AvatarPreference() {
        }

        public void Read (Thrift.Protocol.TProtocol ip)
        {
            ip.IncrementRecursionDepth ();
            try {
                ip.ReadStructBegin ();
                while (true) {
                    Thrift.Protocol.TField field = ip.ReadFieldBegin ();
                    if (field.Type == Thrift.Protocol.TType.Stop) {
                        break;
                    }

                    switch (field.ID) {
                        case 1:
                            if (field.Type == Thrift.Protocol.TType.I32) {
                                // As with Gender, the integer is cast without validation, so any
                                // 32-bit value becomes a Type, whether or not it names a member.
                                Type = (AvatarPreferenceType)ip.ReadI32();
                            }
                            else {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        case 2:
                            // Push is accepted only with the Bool wire type. An integer 0 or 1
                            // sent under ID 2 is skipped, and Push keeps its previous value.
                            if (field.Type == Thrift.Protocol.TType.Bool) {
                                Push = ip.ReadBool();
                            }
                            else {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        default: 
                            Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            break;
                    }
                    ip.ReadFieldEnd();
                }
                ip.ReadStructEnd();
            }
            finally {
                ip.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// Writes at most two fields, Type then Push, before the Stop marker.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try {
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AvatarPreference");
                op.WriteStructBegin(struc);
                if (__isset.Type) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "Type";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    // Written as the enum's underlying integer under I32, matching case 1 in Read.
                    op.WriteI32((int)Type);
                    op.WriteFieldEnd();
                }
                if (__isset.Push) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "Push";
                    field.Type = Thrift.Protocol.TType.Bool;
                    field.ID = 2;
                    op.WriteFieldBegin(field);
                    op.WriteBool(Push);
                    op.WriteFieldEnd();
                }
                op.WriteFieldStop();
                op.WriteStructEnd();
            }
            finally {
                op.DecrementRecursionDepth();
            }
        }

        private struct Isset {
            public bool Type;
            public bool Push;
        }
    }

}
namespace QuavaRix.Blueprint
{
    /// <summary>
    /// Holds an ID, start and end times, and two 16-bit ordering values. Times travel as 64-bit
    /// tick counts under the I64 wire type.
    /// </summary>
    public class BannerEvent : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {

        private int _ID;
        /// <summary>
        /// DateTime is a value type, so an unset time reads as DateTime.MinValue, which is zero
        /// ticks, rather than null. Only the Isset flag shows whether a time was actually given.
        /// </summary>
        private System.DateTime _StartAt;
        private System.DateTime _EndAt;
        private short _EventCategory;
        private short _EventSort;
        private Isset __isset;

        public int ID {
            get {
                return _ID;
            }
            set {
                __isset.ID = true;
                this._ID = value;
            }
        }

        public System.DateTime StartAt {
            get {
                return _StartAt;
            }
            set {
                // The two times are stored independently. Nothing here relates EndAt to StartAt.
                __isset.StartAt = true;
                this._StartAt = value;
            }
        }

        public System.DateTime EndAt {
            get {
                return _EndAt;
            }
            set {
                __isset.EndAt = true;
                this._EndAt = value;
            }
        }

        public short EventCategory {
            get {
                return _EventCategory;
            }
            set {
                __isset.EventCategory = true;
                this._EventCategory = value;
            }
        }

        public short EventSort {
            get {
                return _EventSort;
            }
            set {
                __isset.EventSort = true;
                this._EventSort = value;
            }
        }

        public BannerEvent() {
        }

        public void Read (Thrift.Protocol.TProtocol ip)
        {
            ip.IncrementRecursionDepth ();
            try {
                ip.ReadStructBegin ();
                while (true) {
                    Thrift.Protocol.TField field = ip.ReadFieldBegin ();
                    if (field.Type == Thrift.Protocol.TType.Stop) {
                        break;
                    }

                    switch (field.ID) {
                        case 1:
                            if (field.Type == Thrift.Protocol.TType.I32) {
                                ID = ip.ReadI32();
                            }
                            else {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        case 2:
                            if (field.Type == Thrift.Protocol.TType.I64) {
                                // The 64-bit value is taken as DateTime ticks, counted in
                                // 100-nanosecond units (10,000,000 per second). The DateTime
                                // constructor throws ArgumentOutOfRangeException for a negative
                                // count or one beyond DateTime.MaxValue, which aborts the rest of
                                // Read, though the finally block still lowers the depth count. The
                                // resulting time has Kind Unspecified.
                                StartAt = new System.DateTime(ip.ReadI64());
                            }
                            else {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        case 3:
                            if (field.Type == Thrift.Protocol.TType.I64) {
                                // Same conversion as StartAt. Fields 2 and 3 must both carry I64,
                                // or the time is skipped and keeps its old value.
                                EndAt = new System.DateTime(ip.ReadI64());
                            }
                            else {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        case 4:
                            if (field.Type == Thrift.Protocol.TType.I16) {
                                // EventCategory and EventSort are both 16-bit and are accepted
                                // only under the I16 wire type.
                                EventCategory = ip.ReadI16();
                            }
                            else {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        case 5:
                            if (field.Type == Thrift.Protocol.TType.I16) {
                                EventSort = ip.ReadI16();
                            }
                            else {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        default: 
                            Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            break;
                    }
                    ip.ReadFieldEnd();
                }
                ip.ReadStructEnd();
            }
            finally {
                ip.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// Writes up to five fields in ID order. Both times are reduced to raw tick counts before
        /// writing.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try {
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("BannerEvent");
                op.WriteStructBegin(struc);
                if (__isset.ID) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "ID";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    op.WriteI32(ID);
                    op.WriteFieldEnd();
                }
                if (__isset.StartAt) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "StartAt";
                    field.Type = Thrift.Protocol.TType.I64;
                    field.ID = 2;
                    op.WriteFieldBegin(field);
                    // Only Ticks is written, not Kind, so a UTC or local marking is lost on the
                    // round trip. Two times one second apart differ by 10,000,000 here.
                    op.WriteI64(StartAt.Ticks);
                    op.WriteFieldEnd();
                }
                if (__isset.EndAt) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "EndAt";
                    field.Type = Thrift.Protocol.TType.I64;
                    field.ID = 3;
                    op.WriteFieldBegin(field);
                    op.WriteI64(EndAt.Ticks);
                    op.WriteFieldEnd();
                }
                if (__isset.EventCategory) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "EventCategory";
                    field.Type = Thrift.Protocol.TType.I16;
                    field.ID = 4;
                    op.WriteFieldBegin(field);
                    op.WriteI16(EventCategory);
                    op.WriteFieldEnd();
                }
                if (__isset.EventSort) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "EventSort";
                    field.Type = Thrift.Protocol.TType.I16;
                    field.ID = 5;
                    op.WriteFieldBegin(field);
                    op.WriteI16(EventSort);
                    op.WriteFieldEnd();
                }
                op.WriteFieldStop();
                op.WriteStructEnd();
            }
            finally {
                op.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// Five flags. The two DateTime flags are the only way to tell an unset time from
        /// DateTime.MinValue.
        /// </summary>
        private struct Isset {
            public bool ID;
            public bool StartAt;
            public bool EndAt;
            public bool EventCategory;
            public bool EventSort;
        }
    }

}
namespace QuavaRix.Blueprint
{
    /// <summary>
    /// Holds two integer IDs, three strings, nested GrSize and Vector2f values, a bool, a signed
    /// byte, a short and three more integers: thirteen fields under IDs 1 to 13.
    /// </summary>
    public class BeautyShop : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {

        private int _ID;
        private int _GroupID;
        /// <summary>
        /// Strings start as null. As Write shows, a null or empty string is never written, even
        /// when its flag is raised.
        /// </summary>
        private string _Exterior;
        private string _Interior;
        private string _BGM;
        private GrSize _Area;
        private Vector2f _PivotOffset;
        private bool _Dummy;
        private sbyte _Grade;
        private short _LevLimit;
        private int _QuestLimit;
        private int _Npc;
        /// <summary>
        /// Last of the thirteen backing fields; each has a matching flag, case and write block
        /// under the same ID.
        /// </summary>
        private int _BundleNumber;
        private Isset __isset;

        public int ID {
            get {
                return _ID;
            }
            set {
                __isset.ID = true;
                this._ID = value;
            }
        }

        public int GroupID {
            get {
                return _GroupID;
            }
            set {
                __isset.GroupID = true;
                this._GroupID = value;
            }
        }

        public string Exterior {
            get {
                return _Exterior;
            }
            set {
                __isset.Exterior = true;
                this._Exterior = value;
            }
        }

        public string Interior {
            get {
                return _Interior;
            }
            set {
                __isset.Interior = true;
                this._Interior = value;
            }
        }

        public string BGM {
            get {
                return _BGM;
            }
            set {
                __isset.BGM = true;
                this._BGM = value;
            }
        }

        public GrSize Area {
            get {
                return _Area;
            }
            set {
                __isset.Area = true;
                this._Area = value;
            }
        }

        public Vector2f PivotOffset {
            get {
                return _PivotOffset;
            }
            set {
                __isset.PivotOffset = true;
                this._PivotOffset = value;
            }
        }

        public bool Dummy {
            get {
                return _Dummy;
            }
            set {
                __isset.Dummy = true;
                this._Dummy = value;
            }
        }

        public sbyte Grade {
            get {
                return _Grade;
            }
            set {
                __isset.Grade = true;
                this._Grade = value;
            }
        }

        public short LevLimit {
            get {
                return _LevLimit;
            }
            set {
                __isset.LevLimit = true;
                this._LevLimit = value;
            }
        }

        public int QuestLimit {
            get {
                return _QuestLimit;
            }
            set {
                __isset.QuestLimit = true;
                this._QuestLimit = value;
            }
        }

        public int Npc {
            get {
                return _Npc;
            }
            set {
                __isset.Npc = true;
                this._Npc = value;
            }
        }

        public int BundleNumber {
            get {
                return _BundleNumber;
            }
            set {
                __isset.BundleNumber = true;
                this._BundleNumber = value;
            }
        }

        public BeautyShop() {
        }

        public void Read (Thrift.Protocol.TProtocol ip)
        {
            ip.IncrementRecursionDepth ();
            try {
                ip.ReadStructBegin ();
                while (true) {
                    Thrift.Protocol.TField field = ip.ReadFieldBegin ();
                    if (field.Type == Thrift.Protocol.TType.Stop) {
                        break;
                    }

                    switch (field.ID) {
                        case 1:
                            if (field.Type == Thrift.Protocol.TType.I32) {
                                ID = ip.ReadI32();
                            }
                            else {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        case 2:
                            if (field.Type == Thrift.Protocol.TType.I32) {
                                GroupID = ip.ReadI32();
                            }
                            else {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        case 3:
                            if (field.Type == Thrift.Protocol.TType.String) {
                                // ReadString is used only when the header says String. A string
                                // value arriving under any other type is skipped.
                                Exterior = ip.ReadString();
                            }
                            else {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        case 4:
                            if (field.Type == Thrift.Protocol.TType.String) {
                                Interior = ip.ReadString();
                            }
                            else {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        case 5:
                            if (field.Type == Thrift.Protocol.TType.String) {
                                BGM = ip.ReadString();
                            }
                            else {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        case 6:
                            if (field.Type == Thrift.Protocol.TType.Struct) {
                                // The new GrSize is assigned to Area before its Read runs. If that
                                // nested Read throws, Area already refers to the partly filled
                                // instance and its flag is already raised.
                                Area = new GrSize();
                                Area.Read (ip);
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        case 7:
                            if (field.Type == Thrift.Protocol.TType.Struct) {
                                // The same create-assign-then-read order as Area, applied to the
                                // Vector2f under field 7.
                                PivotOffset = new Vector2f();
                                PivotOffset.Read (ip);
                            } else { 
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        case 8:
                            if (field.Type == Thrift.Protocol.TType.Bool) {
                                Dummy = ip.ReadBool();
                            }
                            else {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        case 9:
                            if (field.Type == Thrift.Protocol.TType.Byte) {
                                // Assigning the result directly to the sbyte Grade compiles only
                                // because ReadByte yields a signed byte. Grade therefore ranges
                                // from -128 to 127, and a wire byte of 0xFF reads as -1.
                                Grade = ip.ReadByte();
                            }
                            else {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        case 10:
                            if (field.Type == Thrift.Protocol.TType.I16) {
                                LevLimit = ip.ReadI16();
                            }
                            else {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        case 11:
                            if (field.Type == Thrift.Protocol.TType.I32) {
                                QuestLimit = ip.ReadI32();
                            }
                            else {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        case 12:
                            if (field.Type == Thrift.Protocol.TType.I32) {
                                Npc = ip.ReadI32();
                            }
                            else {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        case 13:
                            if (field.Type == Thrift.Protocol.TType.I32) {
                                BundleNumber = ip.ReadI32();
                            }
                            else {
                                Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            }
                        break;
                        // Any ID above 13 is skipped, and so is any ID whose case rejected the
                        // wire type, without disturbing the fields already read.
                        default: 
                            Thrift.Protocol.TProtocolUtil.Skip(ip, field.Type);
                            break;
                    }
                    ip.ReadFieldEnd();
                }
                ip.ReadStructEnd();
            }
            finally {
                ip.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// Writes the flagged fields in ID order from 1 to 13. The string and struct fields carry
        /// extra guards beyond their flags.
        /// </summary>
        public void Write(Thrift.Protocol.TProtocol op)
        {
            op.IncrementRecursionDepth();
            try {
                Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("BeautyShop");
                op.WriteStructBegin(struc);
                if (__isset.ID) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "ID";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    op.WriteI32(ID);
                    op.WriteFieldEnd();
                }
                if (__isset.GroupID) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "GroupID";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 2;
                    op.WriteFieldBegin(field);
                    op.WriteI32(GroupID);
                    op.WriteFieldEnd();
                }
                // Strings are written only when flagged and non-empty. An empty string raises the
                // flag but emits nothing, so after a round trip Exterior reads back as null with
                // its flag down, not as an empty string.
                if (__isset.Exterior && !string.IsNullOrEmpty(Exterior)) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "Exterior";
                    field.Type = Thrift.Protocol.TType.String;
                    field.ID = 3;
                    op.WriteFieldBegin(field);
                    op.WriteString(Exterior);
                    op.WriteFieldEnd();
                }
                if (__isset.Interior && !string.IsNullOrEmpty(Interior)) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "Interior";
                    field.Type = Thrift.Protocol.TType.String;
                    field.ID = 4;
                    op.WriteFieldBegin(field);
                    op.WriteString(Interior);
                    op.WriteFieldEnd();
                }
                if (__isset.BGM && !string.IsNullOrEmpty(BGM)) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "BGM";
                    field.Type = Thrift.Protocol.TType.String;
                    field.ID = 5;
                    op.WriteFieldBegin(field);
                    op.WriteString(BGM);
                    op.WriteFieldEnd();
                }
                // A flagged but null Area is omitted, just like an empty string, and so is absent
                // from the output.
                if (__isset.Area && Area != null) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "Area";
                    field.Type = Thrift.Protocol.TType.Struct;
                    field.ID = 6;
                    op.WriteFieldBegin(field);
                    Area.Write (op);
                    op.WriteFieldEnd();
                }
                if (__isset.PivotOffset && PivotOffset != null) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "PivotOffset";
                    field.Type = Thrift.Protocol.TType.Struct;
                    field.ID = 7;
                    op.WriteFieldBegin(field);
                    PivotOffset.Write (op);
                    op.WriteFieldEnd();
                }
                // Dummy is written whenever its flag is raised, so false is sent explicitly rather
                // than left out.
                if (__isset.Dummy) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "Dummy";
                    field.Type = Thrift.Protocol.TType.Bool;
                    field.ID = 8;
                    op.WriteFieldBegin(field);
                    op.WriteBool(Dummy);
                    op.WriteFieldEnd();
                }
                if (__isset.Grade) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "Grade";
                    field.Type = Thrift.Protocol.TType.Byte;
                    field.ID = 9;
                    op.WriteFieldBegin(field);
                    // Written through WriteByte with the Byte type, matching case 9 in Read, so
                    // negative grades round-trip unchanged.
                    op.WriteByte(Grade);
                    op.WriteFieldEnd();
                }
                if (__isset.LevLimit) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "LevLimit";
                    field.Type = Thrift.Protocol.TType.I16;
                    field.ID = 10;
                    op.WriteFieldBegin(field);
                    op.WriteI16(LevLimit);
                    op.WriteFieldEnd();
                }
                if (__isset.QuestLimit) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "QuestLimit";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 11;
                    op.WriteFieldBegin(field);
                    op.WriteI32(QuestLimit);
                    op.WriteFieldEnd();
                }
                if (__isset.Npc) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "Npc";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 12;
                    op.WriteFieldBegin(field);
                    op.WriteI32(Npc);
                    op.WriteFieldEnd();
                }
                // BundleNumber is the last field, ID 13. The Stop marker follows immediately after
                // it.
                if (__isset.BundleNumber) {
                    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
                    field.Name = "BundleNumber";
                    field.Type = Thrift.Protocol.TType.I32;
                    field.ID = 13;
                    op.WriteFieldBegin(field);
                    op.WriteI32(BundleNumber);
                    op.WriteFieldEnd();
                }
                op.WriteFieldStop();
                op.WriteStructEnd();
            }
            finally {
                op.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// Thirteen flags, one per property. Exterior, Interior, BGM, Area and PivotOffset also
        /// need a non-empty or non-null value before Write emits them.
        /// </summary>
        private struct Isset {
            public bool ID;
            public bool GroupID;
            public bool Exterior;
            public bool Interior;
            public bool BGM;
            public bool Area;
            public bool PivotOffset;
            public bool Dummy;
            public bool Grade;
            public bool LevLimit;
            public bool QuestLimit;
            public bool Npc;
            public bool BundleNumber;
        }
    }

}
