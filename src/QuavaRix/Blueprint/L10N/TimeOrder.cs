/*
 * Holds an integer ID and a Title string and converts them to and from a Thrift struct as field 1
 * (i32) and field 2 (string). Setters flag assigned fields in __isset. Write emits only flagged
 * fields, and Read assigns through the setters, so received fields are flagged.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix.Blueprint.L10N
{
  public class TimeOrder : TBase
  {
    private int _ID;
    private string _Title;

    /// <summary>
    /// Field ID of type INT
    /// ID
    /// </summary>
    [ProtoPrimaryKey]
    public int ID
    {
      get
      {
        return _ID;
      }
      set
      {
        __isset.ID = true;
        this._ID = value;
      }
    }

    /// <summary>
    /// Field Title of type STRING
    /// 标题
    /// </summary>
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


    /// <summary>
    /// Assigned flags for ID and Title, set by the setters and never cleared.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool ID;
      public bool Title;
    }

    /// <summary>
    /// Reads until Stop. Field 1 is taken only as i32 and field 2 only as string; anything else is
    /// skipped whole, so the next field header is read from the right position.
    /// </summary>
    public void Read (TProtocol ip)
    {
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
                ID = ip.ReadI32();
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

    /// <summary>
    /// An assigned ID is written even when it is 0. Title is written only if assigned and
    /// non-empty, so an empty Title is left out and later reads back as null.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("TimeOrder");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.ID) {
          field.Name = "ID";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ID);
          op.WriteFieldEnd();
        }
        if (!string.IsNullOrEmpty(Title) && __isset.Title) {
          field.Name = "Title";
          field.Type = TType.String;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteString(Title);
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        // Keeps the depth counter balanced even if a write throws.
        op.DecrementRecursionDepth();
      }
    }

  }

}
