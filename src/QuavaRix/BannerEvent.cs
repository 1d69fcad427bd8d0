/*
 * Describes a banner event for transfer over Thrift: a reference number, a category, a sort key,
 * image and link URLs, a title, and start and end times. Numbers go out as I32 and I16, strings as
 * strings, and both times as raw DateTime tick counts in I64 fields. Each setter flags its value.
 * Write emits flagged values in ID order and also drops strings that are null, while Read fills
 * only properties whose field arrives with the expected type. EndAt has ID 7 and StartAt ID 8.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class BannerEvent : TBase
  {
    private int _BannerEventRef;
    private short _EventCategory;
    private short _EventSort;
    private string _ImageUrl;
    private string _LinkUrl;
    private string _Title;
    private DateTime _EndAt;
    private DateTime _StartAt;

    public int BannerEventRef
    {
      get
      {
        return _BannerEventRef;
      }
      set
      {
        __isset.BannerEventRef = true;
        this._BannerEventRef = value;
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

    public string LinkUrl
    {
      get
      {
        return _LinkUrl;
      }
      set
      {
        __isset.LinkUrl = true;
        this._LinkUrl = value;
      }
    }

    public string Title
    {
      get
      {
        return _Title;
      }
      set
      {
        __isset.Title = true;
        this._Title = value;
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

    /// <summary>
    /// There is one flag per property, separating a value never set from a default such as 0, null
    /// or DateTime.MinValue; flags are never cleared once set.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool BannerEventRef;
      public bool EventCategory;
      public bool EventSort;
      public bool ImageUrl;
      public bool LinkUrl;
      public bool Title;
      public bool EndAt;
      public bool StartAt;
    }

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
              if (field.Type == TType.I32)
              {
                BannerEventRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              // Both EventCategory and EventSort require I16, so a peer that sends either one as
              // I32 has it skipped and the property left unset.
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
              // Fields 4 to 6 follow the same pattern: the string is taken only when the wire type
              // is String, and otherwise the value is skipped.
              if (field.Type == TType.String)
              {
                ImageUrl = ip.ReadString();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.String)
              {
                LinkUrl = ip.ReadString();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.String)
              {
                Title = ip.ReadString();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.I64)
              {
                // Ticks become a DateTime with Kind Unspecified. For example, 864,000,000,000
                // ticks reads back as exactly one day after DateTime.MinValue.
                EndAt = new DateTime(ip.ReadI64());
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.I64)
              {
                StartAt = new DateTime(ip.ReadI64());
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
        // The depth is lowered in finally, so a throw while reading a field still leaves the
        // protocol's depth counter where it started.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("BannerEvent");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.BannerEventRef)
        {
          field.Name = "BannerEventRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(BannerEventRef);
          op.WriteFieldEnd();
        }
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
        // A flagged but null string is left out, so the reader sees no field 4 and keeps ImageUrl
        // as it was.
        if (ImageUrl != null && __isset.ImageUrl)
        {
          field.Name = "ImageUrl";
          field.Type = TType.String;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteString(ImageUrl);
          op.WriteFieldEnd();
        }
        if (LinkUrl != null && __isset.LinkUrl)
        {
          field.Name = "LinkUrl";
          field.Type = TType.String;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteString(LinkUrl);
          op.WriteFieldEnd();
        }
        if (Title != null && __isset.Title)
        {
          field.Name = "Title";
          field.Type = TType.String;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteString(Title);
          op.WriteFieldEnd();
        }
        // Only the tick count is written, so the reader's DateTime carries the same tick value but
        // not the sender's Kind.
        if (__isset.EndAt)
        {
          field.Name = "EndAt";
          field.Type = TType.I64;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteI64(EndAt.Ticks);
          op.WriteFieldEnd();
        }
        // StartAt follows EndAt on the wire because fields are written in ID order, not in the
        // order a reader might expect.
        if (__isset.StartAt)
        {
          field.Name = "StartAt";
          field.Type = TType.I64;
          field.ID = 8;
          op.WriteFieldBegin(field);
          op.WriteI64(StartAt.Ticks);
          op.WriteFieldEnd();
        }
        // The stop marker ends the struct so that Read's loop terminates; without it a reader
        // would take the following bytes as another field header.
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
