/*
 * Carries a single 32-bit Exp value as a Thrift struct and converts it to and from a TProtocol
 * stream. The Exp setter records in __isset that a value was assigned. Write emits field 1 only
 * when that flag is set, so an Exp that was never assigned is left off the wire, while Exp = 0 is
 * written. Read assigns through the same setter, so a decoded message writes back the same fields
 * it arrived with.
 */
using Thrift.Protocol;
using Thrift.Transport;
using System;
using QuavaRix;

namespace QuavaRix {
      public class SkillExpHackReq : ReqBase, TBase
        {
        private int _Exp;
        /// <summary>
        /// Starts as all false, the default struct value, so a new instance writes no fields until
        /// a property is assigned.
        /// </summary>
        private Isset __isset;

        public int Exp {
          get {
            return _Exp;
          }
          set {
            __isset.Exp = true;
            this._Exp = value;
          }
        }


        public void Read (TProtocol ip)
        {
          // Paired with the decrement in the finally block, so the protocol's nesting counter
          // stays balanced even when a read throws part way through.
          ip.IncrementRecursionDepth();
          try
          {
            TField field;
            ip.ReadStructBegin();
            while (true)
            {
              field = ip.ReadFieldBegin();
              // A Stop field ends the struct, and any fields before it may come in any order.
              if (field.Type == TType.Stop) { 
                break;
              }
              switch (field.ID)
              {
                case 1:
                  if (field.Type == TType.I32) {
                    Exp = ip.ReadI32();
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

        public void Write(TProtocol op) {
          op.IncrementRecursionDepth();
          try
          {
            TStruct struc = new TStruct("SkillExpHackReq");
            op.WriteStructBegin(struc);
            TField field = new TField();
            if (__isset.Exp) {
              field.Name = "Exp";
              field.Type = TType.I32;
              field.ID = 1;
              op.WriteFieldBegin(field);
              op.WriteI32(Exp);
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

        private struct Isset {
          public bool Exp;
        }

      }
}
