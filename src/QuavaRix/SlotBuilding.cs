using Thrift.Protocol;
using Thrift.Transport;
using System;
using QuavaRix;

namespace QuavaRix {
      /// <summary>
      /// Describes one placed slot building: a number and a reference id, a GrPos position, a
      /// Direction, a SlotBuildingState and a BuildAt time. Each property setter flags its field,
      /// and Write emits only the flagged fields, with Pos additionally required to be non-null.
      /// Read nests a GrPos read for field 3 and rebuilds BuildAt from a 64-bit tick count. Unknown
      /// or mistyped fields are skipped, leaving the matching property unset.
      /// </summary>
      public class SlotBuilding : TBase
        {
        private int _SlotBuildingNo;
        private int _SlotBuildingRef;
        private GrPos _Pos;
        private QuavaRix.Blueprint.Direction _Direction;
        private SlotBuildingState _State;
        private DateTime _BuildAt;
        /// <summary>
        /// Flags for the six properties; assigning a value through a setter, even a default one,
        /// marks the field for Write.
        /// </summary>
        private Isset __isset;

        public int SlotBuildingNo {
          get {
            return _SlotBuildingNo;
          }
          set {
            __isset.SlotBuildingNo = true;
            this._SlotBuildingNo = value;
          }
        }

        public int SlotBuildingRef {
          get {
            return _SlotBuildingRef;
          }
          set {
            __isset.SlotBuildingRef = true;
            this._SlotBuildingRef = value;
          }
        }

        public GrPos Pos {
          get {
            return _Pos;
          }
          set {
            __isset.Pos = true;
            this._Pos = value;
          }
        }

        public QuavaRix.Blueprint.Direction Direction {
          get {
            return _Direction;
          }
          set {
            __isset.Direction = true;
            this._Direction = value;
          }
        }

        public SlotBuildingState State {
          get {
            return _State;
          }
          set {
            __isset.State = true;
            this._State = value;
          }
        }

        public DateTime BuildAt {
          get {
            return _BuildAt;
          }
          set {
            __isset.BuildAt = true;
            this._BuildAt = value;
          }
        }


        public void Read (TProtocol ip)
        {
          // Balanced by the finally block; the nested Pos.Read below increases the depth one level
          // further.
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
              switch (field.ID)
              {
                case 1:
                  if (field.Type == TType.I32) {
                    SlotBuildingNo = ip.ReadI32();
                  } else { 
                    TProtocolUtil.Skip(ip, field.Type);
                  }
                  break;
                case 2:
                  if (field.Type == TType.I32) {
                    SlotBuildingRef = ip.ReadI32();
                  } else { 
                    TProtocolUtil.Skip(ip, field.Type);
                  }
                  break;
                case 3:
                  if (field.Type == TType.Struct) {
                    // A new GrPos is created for each field 3 read, so any Pos object held before
                    // Read is replaced, not filled in.
                    Pos = new GrPos();
                    Pos.Read(ip);
                  } else { 
                    TProtocolUtil.Skip(ip, field.Type);
                  }
                  break;
                case 4:
                  if (field.Type == TType.I32) {
                    // Direction and State are cast from raw ints without validation, so undefined
                    // numbers are kept as is.
                    Direction = (QuavaRix.Blueprint.Direction)ip.ReadI32();
                  } else { 
                    TProtocolUtil.Skip(ip, field.Type);
                  }
                  break;
                case 5:
                  if (field.Type == TType.I32) {
                    State = (SlotBuildingState)ip.ReadI32();
                  } else { 
                    TProtocolUtil.Skip(ip, field.Type);
                  }
                  break;
                case 6:
                  if (field.Type == TType.I64) {
                    // The I64 is treated as DateTime ticks, the number of 100-nanosecond intervals
                    // since 0001-01-01. The result has Kind Unspecified. A value below 0 or above
                    // DateTime.MaxValue.Ticks makes the constructor throw
                    // ArgumentOutOfRangeException out of Read.
                    BuildAt = new DateTime(ip.ReadI64());
                  } else { 
                    TProtocolUtil.Skip(ip, field.Type);
                  }
                  break;
                // Unknown field IDs are consumed by their declared type so that the following
                // fields stay aligned.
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

        public void Write(TProtocol op) {
          op.IncrementRecursionDepth();
          try
          {
            TStruct struc = new TStruct("SlotBuilding");
            op.WriteStructBegin(struc);
            TField field = new TField();
            if (__isset.SlotBuildingNo) {
              field.Name = "SlotBuildingNo";
              field.Type = TType.I32;
              field.ID = 1;
              op.WriteFieldBegin(field);
              op.WriteI32(SlotBuildingNo);
              op.WriteFieldEnd();
            }
            if (__isset.SlotBuildingRef) {
              field.Name = "SlotBuildingRef";
              field.Type = TType.I32;
              field.ID = 2;
              op.WriteFieldBegin(field);
              op.WriteI32(SlotBuildingRef);
              op.WriteFieldEnd();
            }
            // Assigning Pos = null still sets the flag, so the null check is what keeps Write from
            // calling Write on a missing object.
            if (Pos != null && __isset.Pos) {
              field.Name = "Pos";
              field.Type = TType.Struct;
              field.ID = 3;
              op.WriteFieldBegin(field);
              Pos.Write(op);
              op.WriteFieldEnd();
            }
            if (__isset.Direction) {
              field.Name = "Direction";
              field.Type = TType.I32;
              field.ID = 4;
              op.WriteFieldBegin(field);
              op.WriteI32((int)Direction);
              op.WriteFieldEnd();
            }
            if (__isset.State) {
              field.Name = "State";
              field.Type = TType.I32;
              field.ID = 5;
              op.WriteFieldBegin(field);
              op.WriteI32((int)State);
              op.WriteFieldEnd();
            }
            if (__isset.BuildAt) {
              field.Name = "BuildAt";
              field.Type = TType.I64;
              field.ID = 6;
              op.WriteFieldBegin(field);
              // Only Ticks is sent, and Kind is dropped. A time set with Kind Utc comes back from
              // Read with the same ticks but Kind Unspecified.
              op.WriteI64(BuildAt.Ticks);
              op.WriteFieldEnd();
            }
            // The Stop marker ends the reader's loop over the fields.
            op.WriteFieldStop();
            op.WriteStructEnd();
          }
          finally
          {
            op.DecrementRecursionDepth();
          }
        }

        private struct Isset {
          public bool SlotBuildingNo;
          public bool SlotBuildingRef;
          public bool Pos;
          public bool Direction;
          public bool State;
          public bool BuildAt;
        }

      }
}
