/*
 * Holds the reply to a skill ticket purchase: a SkillResult code and two lists of change records,
 * one for barn changes and one for ticket changes. Read rebuilds each list from the element count
 * in its header and lets every element read its own struct. Write sends Result whenever it was
 * assigned, but sends a list only when it is assigned, non-null and non-empty. An empty list
 * therefore arrives as a null, unset property.
 */
using Thrift.Protocol;
using Thrift.Transport;
using System;
using QuavaRix;
using System.Collections.Generic;

namespace QuavaRix {
      public class SkillTicketBuyAck : AckBase, TBase
        {
        private SkillResult _Result;
        private List<BarnChangeBase> _BarnChangeList;
        private List<TicketChangeBase> _TicketChangeList;
        /// <summary>
        /// Tracks which of the three properties have been assigned; Write consults it field by
        /// field.
        /// </summary>
        private Isset __isset;

        public SkillResult Result {
          get {
            return _Result;
          }
          set {
            __isset.Result = true;
            this._Result = value;
          }
        }

        public List<BarnChangeBase> BarnChangeList {
          get {
            return _BarnChangeList;
          }
          set {
            __isset.BarnChangeList = true;
            this._BarnChangeList = value;
          }
        }

        public List<TicketChangeBase> TicketChangeList {
          get {
            return _TicketChangeList;
          }
          set {
            __isset.TicketChangeList = true;
            this._TicketChangeList = value;
          }
        }


        public void Read (TProtocol ip)
        {
          // Kept balanced by the finally block, including when an element's Read throws.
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
                    // No range check is applied, so an undefined result code is stored as its raw
                    // number.
                    Result = (SkillResult)ip.ReadI32();
                  } else { 
                    TProtocolUtil.Skip(ip, field.Type);
                  }
                  break;
                case 2:
                  if (field.Type == TType.List) {
                    {
                      // Replaces any list set earlier, so a repeated field 2 leaves only its last
                      // contents.
                      BarnChangeList = new List<BarnChangeBase>();
                      TList _list0 = ip.ReadListBegin();
                      // A count of 0 still produces an empty, assigned list.
                      for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                      {
                        BarnChangeBase _elem2;
                        _elem2 = new BarnChangeBase();
                        _elem2.Read(ip);
                        BarnChangeList.Add(_elem2);
                      }
                      ip.ReadListEnd();
                    }
                  } else { 
                    TProtocolUtil.Skip(ip, field.Type);
                  }
                  break;
                case 3:
                  if (field.Type == TType.List) {
                    {
                      // Field 3 is handled the same way as field 2, with the elements read as
                      // TicketChangeBase.
                      TicketChangeList = new List<TicketChangeBase>();
                      TList _list3 = ip.ReadListBegin();
                      for( int _i4 = 0; _i4 < _list3.Count; ++_i4)
                      {
                        TicketChangeBase _elem5;
                        _elem5 = new TicketChangeBase();
                        _elem5.Read(ip);
                        TicketChangeList.Add(_elem5);
                      }
                      ip.ReadListEnd();
                    }
                  } else { 
                    TProtocolUtil.Skip(ip, field.Type);
                  }
                  break;
                // Unknown field IDs are skipped by type, so newer senders with extra fields still
                // decode.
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
            TStruct struc = new TStruct("SkillTicketBuyAck");
            op.WriteStructBegin(struc);
            TField field = new TField();
            if (__isset.Result) {
              field.Name = "Result";
              field.Type = TType.I32;
              field.ID = 1;
              op.WriteFieldBegin(field);
              op.WriteI32((int)Result);
              op.WriteFieldEnd();
            }
            // The null check comes before Count, so an assigned null list is skipped without
            // error. For example, BarnChangeList set to a list with 0 items writes no field 2 at
            // all.
            if (__isset.BarnChangeList && BarnChangeList != null && BarnChangeList.Count != 0) {
              field.Name = "BarnChangeList";
              field.Type = TType.List;
              field.ID = 2;
              op.WriteFieldBegin(field);
              {
                // Elements are written in list order after a header giving the Struct element type
                // and the item count.
                op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
                foreach (BarnChangeBase _iter6 in BarnChangeList)
                {
                  _iter6.Write(op);
                }
                op.WriteListEnd();
              }
              op.WriteFieldEnd();
            }
            if (__isset.TicketChangeList && TicketChangeList != null && TicketChangeList.Count != 0) {
              field.Name = "TicketChangeList";
              field.Type = TType.List;
              field.ID = 3;
              op.WriteFieldBegin(field);
              {
                op.WriteListBegin(new TList(TType.Struct, TicketChangeList.Count));
                foreach (TicketChangeBase _iter7 in TicketChangeList)
                {
                  _iter7.Write(op);
                }
                op.WriteListEnd();
              }
              op.WriteFieldEnd();
            }
            // This Stop marker is what terminates the reader's field loop.
            op.WriteFieldStop();
            op.WriteStructEnd();
          }
          finally
          {
            op.DecrementRecursionDepth();
          }
        }

        private struct Isset {
          public bool Result;
          public bool BarnChangeList;
          public bool TicketChangeList;
        }

      }
}
