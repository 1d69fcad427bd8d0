using Thrift.Protocol;
using Thrift.Transport;
using System;
using QuavaRix;

namespace QuavaRix {
      /// <summary>
      /// Requests the purchase of an item, identified by a 32-bit ItemRef in field 1, with a 16-bit
      /// ItemCount in field 2. Each setter marks its field as assigned, and Write sends only the
      /// marked fields, in ID order. Read accepts the two fields in any order and skips anything
      /// else, including a known ID that arrives with the wrong type.
      /// </summary>
      public class SkillTicketBuyReq : ReqBase, TBase
        {
        private int _ItemRef;
        /// <summary>
        /// A short, so the count ranges from -32768 to 32767, and nothing here rejects zero or
        /// negative values.
        /// </summary>
        private short _ItemCount;
        private Isset __isset;

        public int ItemRef {
          get {
            return _ItemRef;
          }
          set {
            __isset.ItemRef = true;
            this._ItemRef = value;
          }
        }

        public short ItemCount {
          get {
            return _ItemCount;
          }
          set {
            __isset.ItemCount = true;
            this._ItemCount = value;
          }
        }


        public void Read (TProtocol ip)
        {
          // The finally block always undoes this increment, even when reading fails.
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
                    ItemRef = ip.ReadI32();
                  } else { 
                    TProtocolUtil.Skip(ip, field.Type);
                  }
                  break;
                case 2:
                  // Field 2 must arrive as I16; a sender that encodes it as I32 would have it
                  // skipped, leaving ItemCount unset and 0.
                  if (field.Type == TType.I16) {
                    ItemCount = ip.ReadI16();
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
            TStruct struc = new TStruct("SkillTicketBuyReq");
            op.WriteStructBegin(struc);
            TField field = new TField();
            if (__isset.ItemRef) {
              field.Name = "ItemRef";
              field.Type = TType.I32;
              field.ID = 1;
              op.WriteFieldBegin(field);
              op.WriteI32(ItemRef);
              op.WriteFieldEnd();
            }
            // Each field is checked independently, so a message may carry ItemRef without
            // ItemCount or the other way round.
            if (__isset.ItemCount) {
              field.Name = "ItemCount";
              field.Type = TType.I16;
              field.ID = 2;
              op.WriteFieldBegin(field);
              op.WriteI16(ItemCount);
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
          public bool ItemRef;
          public bool ItemCount;
        }

      }
}
