/*
 * Describes an attendance event and converts it to and from Thrift using field IDs 1 to 15. The
 * event holds a list of days, a reference number, start and end times, three int amounts (Coin,
 * Crystal, Heart), five optional RewardItem rewards, a category, a sort value and an image URL.
 * Setters mark __isset, and Write emits each marked field; the list, the string and the struct
 * fields must also be non-null. Times travel as I64 DateTime tick counts, so both ends must agree
 * on that encoding, and the DateTime kind is not carried.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AttendanceComebackEvent : TBase
  {
    private List<AttendanceDay> _DayList;
    private int _AttendanceComebackEventRef;
    /// <summary>
    /// EndAt and StartAt hold DateTime.MinValue, which is 0 ticks, until they are set. A time that
    /// was never set is not written.
    /// </summary>
    private DateTime _EndAt;
    private DateTime _StartAt;
    /// <summary>
    /// The RewardItem fields start null. Assigning null marks the flag, but Write still leaves the
    /// field out.
    /// </summary>
    private RewardItem _Artifact;
    private int _Coin;
    private int _Crystal;
    private RewardItem _Equipment;
    private short _EventCategory;
    private short _EventSort;
    private RewardItem _Furniture;
    private int _Heart;
    private string _ImageUrl;
    private RewardItem _Stuff;
    private RewardItem _Ticket;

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

    public int AttendanceComebackEventRef
    {
      get
      {
        return _AttendanceComebackEventRef;
      }
      set
      {
        __isset.AttendanceComebackEventRef = true;
        this._AttendanceComebackEventRef = value;
      }
    }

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

    public RewardItem Artifact
    {
      get
      {
        return _Artifact;
      }
      set
      {
        __isset.Artifact = true;
        this._Artifact = value;
      }
    }

    public int Coin
    {
      get
      {
        return _Coin;
      }
      set
      {
        __isset.Coin = true;
        this._Coin = value;
      }
    }

    public int Crystal
    {
      get
      {
        return _Crystal;
      }
      set
      {
        __isset.Crystal = true;
        this._Crystal = value;
      }
    }

    public RewardItem Equipment
    {
      get
      {
        return _Equipment;
      }
      set
      {
        __isset.Equipment = true;
        this._Equipment = value;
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

    public RewardItem Furniture
    {
      get
      {
        return _Furniture;
      }
      set
      {
        __isset.Furniture = true;
        this._Furniture = value;
      }
    }

    public int Heart
    {
      get
      {
        return _Heart;
      }
      set
      {
        __isset.Heart = true;
        this._Heart = value;
      }
    }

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

    public RewardItem Stuff
    {
      get
      {
        return _Stuff;
      }
      set
      {
        __isset.Stuff = true;
        this._Stuff = value;
      }
    }

    public RewardItem Ticket
    {
      get
      {
        return _Ticket;
      }
      set
      {
        __isset.Ticket = true;
        this._Ticket = value;
      }
    }

    /// <summary>
    /// Flags are only ever set; no member clears them. Once a field is marked, it is written on
    /// every later Write for as long as its value stays non-null where that is checked.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool DayList;
      public bool AttendanceComebackEventRef;
      public bool EndAt;
      public bool StartAt;
      public bool Artifact;
      public bool Coin;
      public bool Crystal;
      public bool Equipment;
      public bool EventCategory;
      public bool EventSort;
      public bool Furniture;
      public bool Heart;
      public bool ImageUrl;
      public bool Stuff;
      public bool Ticket;
    }

    /// <summary>
    /// Reads fields until Stop and dispatches on the ID. Each ID expects one wire type, and a
    /// mismatch or an unknown ID is skipped. Fields that are not present keep their prior values
    /// and flags, so reading into a fresh instance is what yields only the fields that were sent.
    /// </summary>
    public void Read(TProtocol ip)
    {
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
                  // A new list replaces any earlier DayList. A header with count 0 gives an empty
                  // but flagged list.
                  DayList = new List<AttendanceDay>();
                  TList _list1 = ip.ReadListBegin();
                  // Each day is its own struct, read in header order. The header's element type is
                  // not checked.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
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
              if (field.Type == TType.I32)
              {
                // A plain I32 with no range check, so any int is stored.
                AttendanceComebackEventRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I64)
              {
                // The I64 is taken as DateTime ticks of 100 nanoseconds; for example, 864000000000
                // is exactly one day after DateTime.MinValue. The constructor throws
                // ArgumentOutOfRangeException for a negative value or one above
                // DateTime.MaxValue.Ticks, and the result has Kind Unspecified.
                EndAt = new DateTime(ip.ReadI64());
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I64)
              {
                // Uses the same tick decoding as EndAt. Nothing here checks that StartAt comes
                // before EndAt.
                StartAt = new DateTime(ip.ReadI64());
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.Struct)
              {
                // A new RewardItem is created for each occurrence, and its own Read consumes the
                // nested struct up to its Stop marker.
                Artifact = new RewardItem();
                Artifact.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I32)
              {
                // Coin, Crystal and Heart are read as signed I32 with no bounds check, so negative
                // amounts are accepted as they are.
                Coin = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.I32)
              {
                Crystal = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.Struct)
              {
                Equipment = new RewardItem();
                Equipment.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == TType.I16)
              {
                // EventCategory and EventSort are I16, so their range is -32768 to 32767.
                EventCategory = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 10:
              if (field.Type == TType.I16)
              {
                EventSort = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 11:
              if (field.Type == TType.Struct)
              {
                Furniture = new RewardItem();
                Furniture.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 12:
              if (field.Type == TType.I32)
              {
                Heart = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 13:
              if (field.Type == TType.String)
              {
                // Thrift strings are UTF-8 text on the wire. A zero-length string is stored and
                // counts as set.
                ImageUrl = ip.ReadString();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 14:
              if (field.Type == TType.Struct)
              {
                Stuff = new RewardItem();
                Stuff.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 15:
              if (field.Type == TType.Struct)
              {
                Ticket = new RewardItem();
                Ticket.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // IDs outside 1 to 15 are skipped by their wire type, so a stream carrying extra
              // fields still decodes.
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
    /// Writes the present fields in ID order 1 to 15, then the Stop marker. Value-type fields need
    /// only their flag. DayList, ImageUrl and the RewardItem fields also need a non-null value.
    /// </summary>
    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("AttendanceComebackEvent");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (DayList != null && __isset.DayList)
        {
          field.Name = "DayList";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // The header gives Struct as the element type and the current count, and each
            // AttendanceDay then writes itself.
            op.WriteListBegin(new TList(TType.Struct, DayList.Count));
            foreach (AttendanceDay _iter2 in DayList)
            {
              _iter2.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (__isset.AttendanceComebackEventRef)
        {
          field.Name = "AttendanceComebackEventRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(AttendanceComebackEventRef);
          op.WriteFieldEnd();
        }
        if (__isset.EndAt)
        {
          field.Name = "EndAt";
          field.Type = TType.I64;
          field.ID = 3;
          op.WriteFieldBegin(field);
          // Only Ticks is sent, so Kind is dropped. A Utc or Local time comes back as Unspecified
          // with the same tick count.
          op.WriteI64(EndAt.Ticks);
          op.WriteFieldEnd();
        }
        if (__isset.StartAt)
        {
          field.Name = "StartAt";
          field.Type = TType.I64;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI64(StartAt.Ticks);
          op.WriteFieldEnd();
        }
        // Struct rewards are handed to RewardItem.Write, nested between this field's begin and
        // end.
        if (Artifact != null && __isset.Artifact)
        {
          field.Name = "Artifact";
          field.Type = TType.Struct;
          field.ID = 5;
          op.WriteFieldBegin(field);
          Artifact.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.Coin)
        {
          field.Name = "Coin";
          field.Type = TType.I32;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI32(Coin);
          op.WriteFieldEnd();
        }
        if (__isset.Crystal)
        {
          field.Name = "Crystal";
          field.Type = TType.I32;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteI32(Crystal);
          op.WriteFieldEnd();
        }
        if (Equipment != null && __isset.Equipment)
        {
          field.Name = "Equipment";
          field.Type = TType.Struct;
          field.ID = 8;
          op.WriteFieldBegin(field);
          Equipment.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.EventCategory)
        {
          field.Name = "EventCategory";
          field.Type = TType.I16;
          field.ID = 9;
          op.WriteFieldBegin(field);
          op.WriteI16(EventCategory);
          op.WriteFieldEnd();
        }
        if (__isset.EventSort)
        {
          field.Name = "EventSort";
          field.Type = TType.I16;
          field.ID = 10;
          op.WriteFieldBegin(field);
          op.WriteI16(EventSort);
          op.WriteFieldEnd();
        }
        if (Furniture != null && __isset.Furniture)
        {
          field.Name = "Furniture";
          field.Type = TType.Struct;
          field.ID = 11;
          op.WriteFieldBegin(field);
          Furniture.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.Heart)
        {
          field.Name = "Heart";
          field.Type = TType.I32;
          field.ID = 12;
          op.WriteFieldBegin(field);
          op.WriteI32(Heart);
          op.WriteFieldEnd();
        }
        // A null ImageUrl is left out even when flagged, while an empty string is still written.
        if (ImageUrl != null && __isset.ImageUrl)
        {
          field.Name = "ImageUrl";
          field.Type = TType.String;
          field.ID = 13;
          op.WriteFieldBegin(field);
          op.WriteString(ImageUrl);
          op.WriteFieldEnd();
        }
        if (Stuff != null && __isset.Stuff)
        {
          field.Name = "Stuff";
          field.Type = TType.Struct;
          field.ID = 14;
          op.WriteFieldBegin(field);
          Stuff.Write(op);
          op.WriteFieldEnd();
        }
        if (Ticket != null && __isset.Ticket)
        {
          field.Name = "Ticket";
          field.Type = TType.Struct;
          field.ID = 15;
          op.WriteFieldBegin(field);
          Ticket.Write(op);
          op.WriteFieldEnd();
        }
        // The Stop marker ends the reader's field loop for this struct.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        // In finally so the depth count stays balanced even when a nested Write throws.
        op.DecrementRecursionDepth();
      }
    }
  }
}
