/*
 * Holds a string Key and its Text and maps them to Thrift struct fields 1 and 2, both strings.
 * Setters mark fields in __isset, and Write emits only marked fields. Read fills the properties
 * through the setters, so every field it receives is marked too.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix.Blueprint.L10N
{
  public class SystemString : TBase
  {
    private string _Key;
    private string _Text;

    /// <summary>
    /// Field Key of type STRING
    /// Key
    /// </summary>
    [ProtoPrimaryKey]
    public string Key
    {
      get
      {
        return _Key;
      }
      set
      {
        __isset.Key = true;
        this._Key = value;
      }
    }

    /// <summary>
    /// Field Text of type STRING
    /// Value_text
    /// </summary>
    public string Text
    {
      get
      {
        return _Text;
      }
      set
      {
        __isset.Text = true;
        this._Text = value;
      }
    }


    /// <summary>
    /// Assigned flags for Key and Text. They are false on construction and never cleared here.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Key;
      public bool Text;
    }

    /// <summary>
    /// Consumes fields until Stop and skips any field whose ID is not 1 or 2 or whose type is not
    /// string. Without those Skip calls, the unread bytes would be taken as the next field header.
    /// Missing fields leave the current values untouched.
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
              if (field.Type == TType.String) {
                Key = ip.ReadString();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.String) {
                Text = ip.ReadString();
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
        TStruct struc = new TStruct("SystemString");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Both fields must be assigned and non-empty. A record whose Key and Text are both empty
        // strings therefore writes only the struct framing and the Stop marker.
        if (!string.IsNullOrEmpty(Key) && __isset.Key) {
          field.Name = "Key";
          field.Type = TType.String;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteString(Key);
          op.WriteFieldEnd();
        }
        if (!string.IsNullOrEmpty(Text) && __isset.Text) {
          field.Name = "Text";
          field.Type = TType.String;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteString(Text);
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
