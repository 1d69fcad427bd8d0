/*
 * Carries a slot building being added, using the same six fields, IDs and wire types as
 * SlotBuilding: number, reference id, GrPos position, Direction, state and BuildAt time. Because
 * Read never checks the struct name, either class's Read accepts fields written by the other.
 * Setters flag assigned fields, and Write sends only flagged fields, with Pos also required to be
 * non-null. BuildAt crosses the wire as raw DateTime ticks, and undefined enum numbers are kept
 * unchanged.
 */
using Thrift.Protocol;
using Thrift.Transport;
using System;
using QuavaRix;

namespace QuavaRix {
      public class SlotBuildingChangeAdd : TBase
        {
        private int _SlotBuildingNo;
        private int _SlotBuildingRef;
        private GrPos _Pos;
        private QuavaRix.Blueprint.Direction _Direction;
        private SlotBuildingState _State;
        private DateTime _BuildAt;
        /// <summary>
        /// Flags set by every setter, including assignments of default values, and read only by
        /// Write.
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
          // Undone in the finally block whether or not the read completes.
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
                    // Replaces any previously held Pos with a freshly read instance.
                    Pos = new GrPos();
                    Pos.Read(ip);
                  } else { 
                    TProtocolUtil.Skip(ip, field.Type);
                  }
                  break;
                case 4:
                  if (field.Type == TType.I32) {
                    Direction = (QuavaRix.Blueprint.Direction)ip.ReadI32();
                  } else { 
                    TProtocolUtil.Skip(ip, field.Type);
                  }
                  break;
                case 5:
                  if (field.Type == TType.I32) {
                    // The int is cast without a check, so a number not defined in
                    // SlotBuildingState is stored unchanged.
                    State = (SlotBuildingState)ip.ReadI32();
                  } else { 
                    TProtocolUtil.Skip(ip, field.Type);
                  }
                  break;
                case 6:
                  if (field.Type == TType.I64) {
                    // Rebuilt from raw ticks with Kind Unspecified. A tick count outside the range
                    // 0 to DateTime.MaxValue.Ticks throws ArgumentOutOfRangeException and aborts
                    // Read.
                    BuildAt = new DateTime(ip.ReadI64());
                  } else { 
                    TProtocolUtil.Skip(ip, field.Type);
                  }
                  break;
                // Unrecognised IDs are skipped so that the remaining fields can still be read.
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
            // The name given here differs from SlotBuilding's, while the fields written after it
            // use the same IDs and types.
            TStruct struc = new TStruct("SlotBuildingChangeAdd");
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
            // The null check guards against a Pos explicitly assigned null, which would otherwise
            // make Pos.Write throw.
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
              // The DateTime's Kind is not written, so a round trip keeps the ticks but resets
              // Kind to Unspecified.
              op.WriteI64(BuildAt.Ticks);
              op.WriteFieldEnd();
            }
            // Without this Stop marker, the reader's loop would run past the end of the struct.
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
