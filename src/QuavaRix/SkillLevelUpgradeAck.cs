using Thrift.Protocol;
using Thrift.Transport;
using System;
using QuavaRix;
using System.Collections.Generic;

namespace QuavaRix {
      /// <summary>
      /// Holds the reply to a skill upgrade: a SkillResult code plus three lists of skill, money
      /// and ticket change records, each element being a struct with its own Read and Write. Read
      /// walks the fields until Stop, builds each list from its header count, and delegates every
      /// element to that element's Read. Write emits Result whenever it was assigned, but emits a
      /// list only when it is assigned, non-null and non-empty. As a result, an empty list
      /// round-trips as a null, unset property. Unknown field IDs and fields with unexpected types
      /// are skipped.
      /// </summary>
      public class SkillLevelUpgradeAck : AckBase, TBase
        {
        private SkillResult _Result;
        private List<SkillChangeBase> _SkillChangeList;
        private List<AvatarMoneyChangeBase> _MoneyChangeList;
        private List<TicketChangeBase> _TicketChangeList;
        /// <summary>
        /// One flag per property, set by the property setters and read only by Write.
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

        public List<SkillChangeBase> SkillChangeList {
          get {
            return _SkillChangeList;
          }
          set {
            __isset.SkillChangeList = true;
            this._SkillChangeList = value;
          }
        }

        public List<AvatarMoneyChangeBase> MoneyChangeList {
          get {
            return _MoneyChangeList;
          }
          set {
            __isset.MoneyChangeList = true;
            this._MoneyChangeList = value;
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
          // The nested element Reads below raise the depth again, so a deeply nested payload hits
          // the protocol's depth limit instead of recursing without bound.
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
                    // The raw int is cast without a range check, so a code that SkillResult does
                    // not define is kept as that number.
                    Result = (SkillResult)ip.ReadI32();
                  } else { 
                    TProtocolUtil.Skip(ip, field.Type);
                  }
                  break;
                case 2:
                  if (field.Type == TType.List) {
                    {
                      // A fresh list replaces any earlier one, so if field 2 appears twice, only
                      // the last occurrence survives.
                      SkillChangeList = new List<SkillChangeBase>();
                      TList _list0 = ip.ReadListBegin();
                      // The loop runs as many times as the header's count says; with a count of 0,
                      // the property is still set to an empty list.
                      for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                      {
                        SkillChangeBase _elem2;
                        _elem2 = new SkillChangeBase();
                        // Each element consumes exactly its own struct, which leaves the stream
                        // positioned at the next element or at the list end.
                        _elem2.Read(ip);
                        SkillChangeList.Add(_elem2);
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
                      MoneyChangeList = new List<AvatarMoneyChangeBase>();
                      TList _list3 = ip.ReadListBegin();
                      for( int _i4 = 0; _i4 < _list3.Count; ++_i4)
                      {
                        AvatarMoneyChangeBase _elem5;
                        _elem5 = new AvatarMoneyChangeBase();
                        _elem5.Read(ip);
                        MoneyChangeList.Add(_elem5);
                      }
                      ip.ReadListEnd();
                    }
                  } else { 
                    TProtocolUtil.Skip(ip, field.Type);
                  }
                  break;
                case 4:
                  if (field.Type == TType.List) {
                    {
                      TicketChangeList = new List<TicketChangeBase>();
                      TList _list6 = ip.ReadListBegin();
                      for( int _i7 = 0; _i7 < _list6.Count; ++_i7)
                      {
                        TicketChangeBase _elem8;
                        _elem8 = new TicketChangeBase();
                        _elem8.Read(ip);
                        TicketChangeList.Add(_elem8);
                      }
                      ip.ReadListEnd();
                    }
                  } else { 
                    TProtocolUtil.Skip(ip, field.Type);
                  }
                  break;
                // An unrecognised field ID is skipped by its declared type, so a message carrying
                // extra fields still decodes.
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
            // A single TField is reused for every field, so Name, Type and ID must all be
            // reassigned before each WriteFieldBegin.
            TStruct struc = new TStruct("SkillLevelUpgradeAck");
            op.WriteStructBegin(struc);
            TField field = new TField();
            if (__isset.Result) {
              field.Name = "Result";
              field.Type = TType.I32;
              field.ID = 1;
              op.WriteFieldBegin(field);
              // Written whenever Result was assigned, even to the enum's zero value.
              op.WriteI32((int)Result);
              op.WriteFieldEnd();
            }
            // An assigned but empty list is omitted entirely. For example, SkillChangeList = new
            // List() with zero items writes nothing for field 2, and the reader sees null with the
            // flag unset.
            if (__isset.SkillChangeList && SkillChangeList != null && SkillChangeList.Count != 0) {
              field.Name = "SkillChangeList";
              field.Type = TType.List;
              field.ID = 2;
              op.WriteFieldBegin(field);
              {
                // The header records the element type as Struct and the count, then each element
                // serialises itself in list order.
                op.WriteListBegin(new TList(TType.Struct, SkillChangeList.Count));
                foreach (SkillChangeBase _iter9 in SkillChangeList)
                {
                  _iter9.Write(op);
                }
                op.WriteListEnd();
              }
              op.WriteFieldEnd();
            }
            if (__isset.MoneyChangeList && MoneyChangeList != null && MoneyChangeList.Count != 0) {
              field.Name = "MoneyChangeList";
              field.Type = TType.List;
              field.ID = 3;
              op.WriteFieldBegin(field);
              {
                op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
                foreach (AvatarMoneyChangeBase _iter10 in MoneyChangeList)
                {
                  _iter10.Write(op);
                }
                op.WriteListEnd();
              }
              op.WriteFieldEnd();
            }
            if (__isset.TicketChangeList && TicketChangeList != null && TicketChangeList.Count != 0) {
              field.Name = "TicketChangeList";
              field.Type = TType.List;
              field.ID = 4;
              op.WriteFieldBegin(field);
              {
                op.WriteListBegin(new TList(TType.Struct, TicketChangeList.Count));
                foreach (TicketChangeBase _iter11 in TicketChangeList)
                {
                  _iter11.Write(op);
                }
                op.WriteListEnd();
              }
              op.WriteFieldEnd();
            }
            // The Stop marker is what ends the reader's loop; without it, Read would keep
            // consuming the following bytes as fields.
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
          public bool SkillChangeList;
          public bool MoneyChangeList;
          public bool TicketChangeList;
        }

      }
}
