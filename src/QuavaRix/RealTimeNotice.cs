/*
 * Represents a notice with a display window and text held in two string-to-string maps, sent as a
 * Thrift struct. StartAt and EndAt travel as DateTime tick counts in 64-bit fields and are rebuilt
 * from ticks on read. Content and Title travel as string maps. The setters mark fields in the
 * Isset struct; Write sends only marked fields, and the maps must also be non-null. Read fills the
 * properties through the same setters.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class RealTimeNotice : TBase
  {
    /// <summary>
    /// Only the tick count crosses the wire, so a value built as UTC or local comes back with
    /// DateTimeKind.Unspecified. Both sides must agree on the time zone separately.
    /// </summary>
    private DateTime _StartAt;
    private Dictionary<string, string> _Content;
    private Dictionary<string, string> _Title;
    private DateTime _EndAt;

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

    public Dictionary<string, string> Content
    {
      get
      {
        return _Content;
      }
      set
      {
        __isset.Content = true;
        this._Content = value;
      }
    }

    public Dictionary<string, string> Title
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

    private Isset __isset;
    private struct Isset
    {
      public bool StartAt;
      public bool Content;
      public bool Title;
      public bool EndAt;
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
              if (field.Type == TType.I64)
              {
                // new DateTime(long) throws ArgumentOutOfRangeException for a negative tick count
                // or one above DateTime.MaxValue.Ticks, and that exception leaves Read after the
                // finally runs. A tick count of 0 yields DateTime.MinValue.
                StartAt = new DateTime(ip.ReadI64());
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Map)
              {
                {
                  // The map is assigned before its entries are read, and entries go in through the
                  // indexer, so a repeated key keeps the last value instead of throwing. For
                  // example, a header count of 2 with entries ("a","x") and ("a","y") leaves
                  // Content with one entry, "a" mapped to "y", and a later Write announces a count
                  // of 1.
                  Content = new Dictionary<string, string>();
                  TMap _map1 = ip.ReadMapBegin();
                  for (int _i1 = 0; _i1 < _map1.Count; ++_i1)
                  {
                    string _key1 = ip.ReadString();
                    string _val1 = ip.ReadString();
                    Content[_key1] = _val1;
                  }
                  ip.ReadMapEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Map)
              {
                {
                  Title = new Dictionary<string, string>();
                  TMap _map2 = ip.ReadMapBegin();
                  for (int _i2 = 0; _i2 < _map2.Count; ++_i2)
                  {
                    string _key2 = ip.ReadString();
                    string _val2 = ip.ReadString();
                    Title[_key2] = _val2;
                  }
                  ip.ReadMapEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I64)
              {
                EndAt = new DateTime(ip.ReadI64());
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
        TStruct struc = new TStruct("RealTimeNotice");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.StartAt)
        {
          field.Name = "StartAt";
          field.Type = TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // Ticks is written unchanged, so the reader rebuilds the same instant but drops the
          // Kind.
          op.WriteI64(StartAt.Ticks);
          op.WriteFieldEnd();
        }
        if (Content != null && __isset.Content)
        {
          field.Name = "Content";
          field.Type = TType.Map;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteMapBegin(new TMap(TType.String, TType.String, Content.Count));
            // Entries are written in the dictionary's enumeration order, which is not guaranteed
            // to follow insertion order, so equal maps can produce different bytes. The header
            // count comes from Content.Count before the loop, and the map must not change while it
            // is written.
            foreach (string _key3 in Content.Keys)
            {
              op.WriteString(_key3);
              op.WriteString(Content[_key3]);
            }
            op.WriteMapEnd();
          }
          op.WriteFieldEnd();
        }
        if (Title != null && __isset.Title)
        {
          field.Name = "Title";
          field.Type = TType.Map;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteMapBegin(new TMap(TType.String, TType.String, Title.Count));
            foreach (string _key4 in Title.Keys)
            {
              op.WriteString(_key4);
              op.WriteString(Title[_key4]);
            }
            op.WriteMapEnd();
          }
          op.WriteFieldEnd();
        }
        // EndAt is written independently of StartAt; this class never compares the two times.
        if (__isset.EndAt)
        {
          field.Name = "EndAt";
          field.Type = TType.I64;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI64(EndAt.Ticks);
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
