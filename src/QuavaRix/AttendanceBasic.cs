/*
 * Carries an optional list of AttendanceDay records and three optional 16-bit numbers as a Thrift
 * struct with field IDs 1 to 4. Every setter marks its field in Isset. Write sends flagged fields
 * in ID order, skips a null DayList, and closes with a stop marker. Read loops over incoming
 * fields until that marker and assigns through the setters. Each AttendanceDay element reads and
 * writes itself on the same protocol, nested inside this struct's list.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AttendanceBasic : TBase
  {
    private List<AttendanceDay> _DayList;
    /// <summary>
    /// These three travel as I16. A value arriving under ID 2, 3 or 4 with any other wire type is
    /// skipped.
    /// </summary>
    private short _EventCategory;
    private short _EventSort;
    private short _Month;

    public List<AttendanceDay> DayList
    {
      get
      {
        return _DayList;
      }
      set
      {
        __isset.DayList = true;
        this._DayList = value;
      }
    }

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

    public short Month
    {
      get
      {
        return _Month;
      }
      set
      {
        __isset.Month = true;
        this._Month = value;
      }
    }

    /// <summary>
    /// No code here clears a flag, so once a field is set it is written by every later Write.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool DayList;
      public bool EventCategory;
      public bool EventSort;
      public bool Month;
    }

    public void Read(TProtocol ip)
    {
      // Raising the depth before the nested AttendanceDay reads counts this struct as one level
      // above its elements. The finally block lowers it again even if a read throws.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
          {
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.List)
              {
                {
                  // DayList is replaced before any element is added, so its contents come from
                  // this read alone. A count of 0 leaves an empty list that Write later sends as
                  // an empty list.
                  DayList = new List<AttendanceDay>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    // Each element's own Read consumes that element's fields up to its stop marker
                    // before the loop moves on.
                    AttendanceDay _elem1 = new AttendanceDay();
                    _elem1.Read(ip);
                    DayList.Add(_elem1);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I16)
              {
                EventCategory = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I16)
              {
                EventSort = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I16)
              {
                Month = ip.ReadI16();
              }
              else
              {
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
        TStruct struc = new TStruct("AttendanceBasic");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A flagged but null DayList is left out, so a reader on the other side sees no ID 1 and
        // keeps its own DayList.
        if (DayList != null && __isset.DayList)
        {
          field.Name = "DayList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, DayList.Count));
            foreach (AttendanceDay _iter2 in DayList)
            {
              _iter2.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Assigning 0 sets the flag, so EventCategory 0 is sent, while a never-assigned one is
        // omitted even though both read as 0 locally.
        if (__isset.EventCategory)
        {
          field.Name = "EventCategory";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(EventCategory);
          op.WriteFieldEnd();
        }
        if (__isset.EventSort)
        {
          field.Name = "EventSort";
          field.Type = TType.I16;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI16(EventSort);
          op.WriteFieldEnd();
        }
        if (__isset.Month)
        {
          field.Name = "Month";
          field.Type = TType.I16;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI16(Month);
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
  }
}
