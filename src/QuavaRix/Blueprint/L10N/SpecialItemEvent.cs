/*
 * Holds a record of an integer key, SpecialItemEventID, and two strings, Title and ImageUrl, and
 * moves it through a Thrift protocol. Setters raise flags in the private Isset struct. Read walks
 * fields to the stop marker and assigns through those setters. Write emits field 1 when flagged,
 * and fields 2 and 3 only when flagged and non-empty.
 */
using System;
using Thrift;
using Thrift.Collections;
using QuavaRix.Blueprint.L10N;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix.Blueprint.L10N
{
  /// <summary>
  /// USAGE:
  /// SpecialItemEventID:[SpecialItemEventID]
  /// Title:[TitleString]
  /// ImageUrl:[ImageUrl]
  /// </summary>
  public class SpecialItemEvent : TBase
  {
    private int _SpecialItemEventID;
    private string _Title;
    private string _ImageUrl;
    /// <summary>
    /// Tracks assignment, not value, so a key deliberately set to 0 is still written.
    /// </summary>
    private Isset __isset;

    [ProtoPrimaryKey]
    public int SpecialItemEventID
    {
      get
      {
        return _SpecialItemEventID;
      }
      set
      {
        // The flag is raised before the value is stored; both Read and direct assignment go
        // through here.
        __isset.SpecialItemEventID = true;
        this._SpecialItemEventID = value;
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
    /// Nested class-mirror of the primitive types (bool, int, etc) that is used to determine if the value has ever been written
    /// or not.  This is what allows for chained objects to determine whether a field has been explicitly set.
    /// </summary>
    private struct Isset {
      public bool SpecialItemEventID;
      public bool Title;
      public bool ImageUrl;
    }

    public SpecialItemEvent() {
    }

    public void Read (TProtocol ip)
    {
      // Each struct read adds one level to the protocol's depth count, restored in finally on
      // every exit.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          // Fields may arrive in any order; the switch matches on ID only, and a repeated ID
          // overwrites the earlier value.
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // Field 1 is accepted only as I32; any other type is skipped and the key keeps its
              // previous value.
              if (field.Type == TType.I32) {
                SpecialItemEventID = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.String) {
                Title = ip.ReadString();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.String) {
                ImageUrl = ip.ReadString();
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
        TStruct struc = new TStruct("SpecialItemEvent");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.SpecialItemEventID) {
          field.Name = "SpecialItemEventID";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(SpecialItemEventID);
          op.WriteFieldEnd();
        }
        if (__isset.Title) {
          // A Title of null or "" is dropped even though flagged, so a reader gets no field 2 and,
          // if freshly constructed, a null Title.
          if (!string.IsNullOrEmpty(Title)) {
            field.Name = "Title";
            field.Type = TType.String;
            field.ID = 2;
            op.WriteFieldBegin(field);
            op.WriteString(Title);
            op.WriteFieldEnd();
          }
        }
        if (__isset.ImageUrl) {
          if (!string.IsNullOrEmpty(ImageUrl)) {
            field.Name = "ImageUrl";
            field.Type = TType.String;
            field.ID = 3;
            op.WriteFieldBegin(field);
            op.WriteString(ImageUrl);
            op.WriteFieldEnd();
          }
        }
        // Read's loop ends only on this stop marker, so it must follow the last field.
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
