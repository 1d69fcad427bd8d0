/*
 * Holds one 뽑기 이벤트 record and moves it to and from a Thrift protocol as a struct of ten numbered
 * fields. Every property setter raises a matching flag in __isset, and Write emits only flagged
 * fields, so a field that was never assigned is left out of the output rather than sent as its
 * default. Read walks the incoming fields by ID and assigns through those same setters, which
 * flags whatever it finds. An instance read from a stream therefore writes back the same set of
 * fields, except that an empty ImageUrl or an empty StepList is dropped. Each nested step is read
 * and written by MoneyAccumulationEventStep's own Read and Write.
 */
using System;
using Thrift;
using Thrift.Collections;
using System.Collections.Generic;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  /// <summary>
  /// 뽑기 이벤트
  /// </summary>
  public class MoneyAccumulationEvent : TBase
  {
    private int _MoneyAccumulationEventRef;
    private QuavaRix.Blueprint.MoneyAccumulationEventPeriod _Period;
    private QuavaRix.Blueprint.MoneyAccumulationEventCategory _Category;
    /// <summary>
    /// StartAt and EndAt travel as DateTime.Ticks in an I64 field and the Kind is not sent, so a
    /// value read back always has DateTimeKind.Unspecified.
    /// </summary>
    private DateTime _StartAt;
    private DateTime _EndAt;
    private string _ImageUrl;
    private QuavaRix.Blueprint.MoneyAccumulationEventMoney _Money;
    /// <summary>
    /// Null until it is assigned or read; Read replaces it with a fresh list rather than appending
    /// to an existing one.
    /// </summary>
    private List<MoneyAccumulationEventStep> _StepList;
    private short _EventCategory;
    private short _EventSort;

    /// <summary>
    /// 뽑기 이벤트 (MoneyAccumulationEventRef),int,1,I32
    /// </summary>
    public int MoneyAccumulationEventRef
    {
      get
      {
        return _MoneyAccumulationEventRef;
      }
      set
      {
        // Assigning any value, including 0, flags the field so that Write emits it; no member
        // clears a flag once it is raised.
        __isset.MoneyAccumulationEventRef = true;
        this._MoneyAccumulationEventRef = value;
      }
    }

    /// <summary>
    /// 주차/연속 (Period),MoneyAccumulationEventPeriod,2,I32
    /// </summary>
    public QuavaRix.Blueprint.MoneyAccumulationEventPeriod Period
    {
      get
      {
        return _Period;
      }
      set
      {
        __isset.Period = true;
        this._Period = value;
      }
    }

    /// <summary>
    /// 유형 (Category),MoneyAccumulationEventCategory,3,I32
    /// </summary>
    public QuavaRix.Blueprint.MoneyAccumulationEventCategory Category
    {
      get
      {
        return _Category;
      }
      set
      {
        __isset.Category = true;
        this._Category = value;
      }
    }

    /// <summary>
    /// 시작시각 (StartAt),DateTime,4,I64/DateTime
    /// </summary>
    public DateTime StartAt
    {
      get
      {
        return _StartAt;
      }
      set
      {
        __isset.StartAt = true;
        this._StartAt = value;
      }
    }

    /// <summary>
    /// 종료시각 (EndAt),DateTime,5,I64/DateTime
    /// </summary>
    public DateTime EndAt
    {
      get
      {
        return _EndAt;
      }
      set
      {
        __isset.EndAt = true;
        this._EndAt = value;
      }
    }

    /// <summary>
    /// 이미지 (ImageUrl),string,6
    /// </summary>
    public string ImageUrl
    {
      get
      {
        return _ImageUrl;
      }
      set
      {
        __isset.ImageUrl = true;
        this._ImageUrl = value;
      }
    }

    /// <summary>
    /// 화폐 종류 (Money),MoneyAccumulationEventMoney,7,I32
    /// </summary>
    public QuavaRix.Blueprint.MoneyAccumulationEventMoney Money
    {
      get
      {
        return _Money;
      }
      set
      {
        __isset.Money = true;
        this._Money = value;
      }
    }

    public List<MoneyAccumulationEventStep> StepList
    {
      get
      {
        return _StepList;
      }
      set
      {
        __isset.StepList = true;
        this._StepList = value;
      }
    }

    /// <summary>
    /// 이벤트 구분(숫자) (EventCategory),short,9,I16
    /// </summary>
    public short EventCategory
    {
      get
      {
        return _EventCategory;
      }
      set
      {
        __isset.EventCategory = true;
        this._EventCategory = value;
      }
    }

    /// <summary>
    /// 출력 순번 - 낮은숫자가 먼저 출력 (EventSort),short,10,I16
    /// </summary>
    public short EventSort
    {
      get
      {
        return _EventSort;
      }
      set
      {
        __isset.EventSort = true;
        this._EventSort = value;
      }
    }


    /// <summary>
    /// One flag per field, all false on a new instance. Read leaves the flags and values of fields
    /// absent from the stream as they were, so reading into a reused instance keeps its earlier
    /// values for those fields.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool MoneyAccumulationEventRef;
      public bool Period;
      public bool Category;
      public bool StartAt;
      public bool EndAt;
      public bool ImageUrl;
      public bool Money;
      public bool StepList;
      public bool EventCategory;
      public bool EventSort;
    }

    /// <summary>
    /// Fills properties from fields whose ID and wire type both match; a known ID with another
    /// type, or an unknown ID, is skipped without error. If an ID appears twice, the later value
    /// overwrites the earlier one.
    /// </summary>
    public void Read (TProtocol ip)
    {
      // The depth count bounds nested struct reads, such as each step in StepList, by the
      // protocol's recursion limit; the finally block undoes it even when reading throws.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          // A Stop field marks the end of the struct and is the only way out of this loop.
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                MoneyAccumulationEventRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32) {
                // The int is cast to the enum without a range check, so a number that names no
                // member is kept as it is.
                Period = (QuavaRix.Blueprint.MoneyAccumulationEventPeriod)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32) {
                Category = (QuavaRix.Blueprint.MoneyAccumulationEventCategory)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I64) {
                // A tick count outside DateTime's range makes this constructor throw
                // ArgumentOutOfRangeException, which ends Read.
                StartAt = new DateTime(ip.ReadI64());
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I64) {
                EndAt = new DateTime(ip.ReadI64());
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.String) {
                ImageUrl = ip.ReadString();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.I32) {
                Money = (QuavaRix.Blueprint.MoneyAccumulationEventMoney)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.List) {
                {
                  // The list is created before its header is read, so an incoming list with zero
                  // elements still leaves StepList non-null and flagged.
                  StepList = new List<MoneyAccumulationEventStep>();
                  TList _list2 = ip.ReadListBegin();
                  // The element count comes from the list header, and each element reads itself
                  // from the same protocol.
                  for( int _i3 = 0; _i3 < _list2.Count; ++_i3)
                  {
                    MoneyAccumulationEventStep _elem4 = new MoneyAccumulationEventStep();
                    _elem4.Read(ip);
                    StepList.Add(_elem4);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == TType.I16) {
                EventCategory = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 10:
              if (field.Type == TType.I16) {
                EventSort = ip.ReadI16();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              // Unknown fields are skipped whole, including nested structs and lists, so the
              // stream stays aligned on the next field header.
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

    /// <summary>
    /// Writes the flagged fields in ascending ID order, followed by a Stop marker; the reader
    /// leaves any field that was not written at its default and unflagged.
    /// </summary>
    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("MoneyAccumulationEvent");
        oprot.WriteStructBegin(struc);
        // A single TField is reused for every field, so each block must set Name, Type and ID
        // before WriteFieldBegin.
        TField field = new TField();
        if (__isset.MoneyAccumulationEventRef) {
          field.Name = "MoneyAccumulationEventRef";
          field.Type = TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(MoneyAccumulationEventRef);
          oprot.WriteFieldEnd();
        }
        if (__isset.Period) {
          field.Name = "Period";
          field.Type = TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)Period);
          oprot.WriteFieldEnd();
        }
        if (__isset.Category) {
          field.Name = "Category";
          field.Type = TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)Category);
          oprot.WriteFieldEnd();
        }
        if (__isset.StartAt) {
          field.Name = "StartAt";
          field.Type = TType.I64;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          // Ticks keep the full 100-nanosecond resolution; for example, DateTime.MinValue is
          // written as 0, and Read turns 0 back into DateTime.MinValue.
          oprot.WriteI64(StartAt.Ticks);
          oprot.WriteFieldEnd();
        }
        if (__isset.EndAt) {
          field.Name = "EndAt";
          field.Type = TType.I64;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI64(EndAt.Ticks);
          oprot.WriteFieldEnd();
        }
        // A null or empty ImageUrl is not written even when it is flagged, so a reader of that
        // output keeps ImageUrl null and unflagged.
        if (__isset.ImageUrl && !string.IsNullOrEmpty(ImageUrl)) {
          field.Name = "ImageUrl";
          field.Type = TType.String;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(ImageUrl);
          oprot.WriteFieldEnd();
        }
        if (__isset.Money) {
          field.Name = "Money";
          field.Type = TType.I32;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32((int)Money);
          oprot.WriteFieldEnd();
        }
        // The list is written only when it is flagged, non-null and holds at least one step; an
        // empty list is omitted, so after a round trip the reader's StepList is null rather than
        // empty.
        if (__isset.StepList && StepList != null && StepList.Count != 0) {
          field.Name = "StepList";
          field.Type = TType.List;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          {
            // The header declares Struct elements and their count, and the loop runs over the same
            // list, so the count matches the number of steps written.
            oprot.WriteListBegin(new TList(TType.Struct, StepList.Count));
            foreach (MoneyAccumulationEventStep _iter5 in StepList)
            {
              _iter5.Write(oprot);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
        if (__isset.EventCategory) {
          field.Name = "EventCategory";
          field.Type = TType.I16;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(EventCategory);
          oprot.WriteFieldEnd();
        }
        if (__isset.EventSort) {
          field.Name = "EventSort";
          field.Type = TType.I16;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(EventSort);
          oprot.WriteFieldEnd();
        }
        // The Stop field is what ends Read's loop; without it, a reader would run on into whatever
        // data follows.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }
  }

}
