/*
 * Holds the full content of one letter (sender and town identifiers, a nickname, a send time and
 * the body text) and moves it over Thrift as fields 1 to 5. Integer and time fields are written
 * whenever their Isset flag is true, while the two strings must also be non-empty. The send time
 * travels as a 64-bit DateTime tick count and is rebuilt from ticks on read. Read assigns every
 * recognised field through its setter, so the flags mirror what arrived.
 */
using System;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
    /// <summary>
    /// 편지 상세
    /// </summary>
    public class LetterDetail : TBase
    {
        /// <summary>
        /// Value-type fields: 0 or default(DateTime) is still written once its setter has run,
        /// because only the flag is checked.
        /// </summary>
        private long _SenderId;
        private long _TownId;
        private string _Nickname;
        private DateTime _SendAt;
        private string _Text;

        public long SenderId
        {
            get
            {
                return _SenderId;
            }
            set
            {
                __isset.SenderId = true;
                this._SenderId = value;
            }
        }

        public long TownId
        {
            get
            {
                return _TownId;
            }
            set
            {
                __isset.TownId = true;
                this._TownId = value;
            }
        }

        public string Nickname
        {
            get
            {
                return _Nickname;
            }
            set
            {
                __isset.Nickname = true;
                this._Nickname = value;
            }
        }

        public DateTime SendAt
        {
            get
            {
                return _SendAt;
            }
            set
            {
                __isset.SendAt = true;
                this._SendAt = value;
            }
        }

        public string Text
        {
            get
            {
                return _Text;
            }
            set
            {
                __isset.Text = true;
                this._Text = value;
            }
        }


        public void Read (TProtocol ip)
        {
            // Paired with the finally so the depth counter is restored even when a read fails
            // partway.
            ip.IncrementRecursionDepth();
            try
            {
                
                TField field;
                ip.ReadStructBegin();
                while (true)
                {
                    field = ip.ReadFieldBegin();
                    if (field.Type == TType.Stop) { 
                        break;
                    }
                    // An ID outside 1 to 5, or a known ID with an unexpected wire type, is skipped
                    // and leaves the matching property unchanged.
                    switch (field.ID)
                    {
                        case 1:
                            if (field.Type == TType.I64) {
                                SenderId = ip.ReadI64();
                            } else { 
                                TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 2:
                            if (field.Type == TType.I64) {
                                TownId = ip.ReadI64();
                            } else { 
                                TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 3:
                            if (field.Type == TType.String) {
                                // Strings arrive through the protocol's ReadString; a repeated
                                // field 3 overwrites the earlier nickname.
                                Nickname = ip.ReadString();
                            } else { 
                                TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 4:
                            if (field.Type == TType.I64) {
                                // Ticks become a DateTime of Kind Unspecified; counts outside
                                // DateTime's range throw from the constructor.
                                SendAt = new DateTime(ip.ReadI64());
                            } else { 
                                TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        case 5:
                            if (field.Type == TType.String) {
                                Text = ip.ReadString();
                            } else { 
                                TProtocolUtil.Skip(ip, field.Type);
                            }
                            break;
                        default: 
                            TProtocolUtil.Skip(ip, field.Type);
                            break;
                    }
                    ip.ReadFieldEnd();
                }
                ip.ReadStructEnd();
            }
            finally
            {
                ip.DecrementRecursionDepth();
            }
        }

        public void Write(TProtocol op)
        {
            op.IncrementRecursionDepth();
            try
            {
                TStruct struc = new TStruct("LetterDetail");
                op.WriteStructBegin(struc);
                TField field = new TField();
                if (__isset.SenderId) {
                    field.Name = "SenderId";
                    field.Type = TType.I64;
                    field.ID = 1;
                    op.WriteFieldBegin(field);
                    op.WriteI64(SenderId);
                    op.WriteFieldEnd();
                }
                if (__isset.TownId) {
                    field.Name = "TownId";
                    field.Type = TType.I64;
                    field.ID = 2;
                    op.WriteFieldBegin(field);
                    op.WriteI64(TownId);
                    op.WriteFieldEnd();
                }
                // Both null and empty strings are omitted even when flagged, so setting Nickname
                // to an empty string reaches the reader as null with its flag unset.
                if (!string.IsNullOrEmpty(Nickname) && __isset.Nickname) {
                    field.Name = "Nickname";
                    field.Type = TType.String;
                    field.ID = 3;
                    op.WriteFieldBegin(field);
                    op.WriteString(Nickname);
                    op.WriteFieldEnd();
                }
                if (__isset.SendAt) {
                    field.Name = "SendAt";
                    field.Type = TType.I64;
                    field.ID = 4;
                    op.WriteFieldBegin(field);
                    // Only the tick count is written, so SendAt's Kind is dropped; 0 ticks reads
                    // back as DateTime.MinValue.
                    op.WriteI64(SendAt.Ticks);
                    op.WriteFieldEnd();
                }
                // Same rule as Nickname: an empty or null Text produces no field 5.
                if (!string.IsNullOrEmpty(Text) && __isset.Text) {
                    field.Name = "Text";
                    field.Type = TType.String;
                    field.ID = 5;
                    op.WriteFieldBegin(field);
                    op.WriteString(Text);
                    op.WriteFieldEnd();
                }
                op.WriteFieldStop();
                op.WriteStructEnd();
            }
            finally
            {
                op.DecrementRecursionDepth();
            }
        }

        /// <summary>
        /// One flag per property; all start false, so a new instance writes only the Stop marker.
        /// </summary>
        private Isset __isset;
        private struct Isset
        {
            public bool SenderId;
            public bool TownId;
            public bool Nickname;
            public bool SendAt;
            public bool Text;
        }
    }
}
