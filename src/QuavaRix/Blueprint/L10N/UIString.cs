/*
 * Holds a string Name and a string T and maps them to Thrift struct fields 1 and 2, both strings.
 * Setters flag assignments in __isset. Write emits only flagged non-empty values, and Read fills
 * properties through the setters.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix.Blueprint.L10N
{
  /// <summary>
  /// UISTRING _UI_Text
  /// </summary>
  public class UIString : TBase
  {
    private string _Name;
    private string _T;

    /// <summary>
    /// Field Name of type STRING
    /// 内部名稱
    /// </summary>
    [ProtoPrimaryKey]
    public string Name
    {
      get
      {
        return _Name;
      }
      set
      {
        __isset.Name = true;
        this._Name = value;
      }
    }

    /// <summary>
    /// Field T of type STRING
    /// 翻譯用字串
    /// </summary>
    public string T
    {
      get
      {
        return _T;
      }
      set
      {
        __isset.T = true;
        this._T = value;
      }
    }


    /// <summary>
    /// Assigned flags for Name and T, never cleared once set.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Name;
      public bool T;
    }

    /// <summary>
    /// Consumes fields until Stop and accepts only string fields with IDs 1 and 2. Everything else
    /// is skipped. Fields not present leave the current values as they were.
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
                Name = ip.ReadString();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.String) {
                T = ip.ReadString();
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
    /// Name and T are each written only if assigned and non-empty. A T assigned as an empty string
    /// is therefore absent from the output and reads back as null.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("UIString");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (!string.IsNullOrEmpty(Name) && __isset.Name) {
          field.Name = "Name";
          field.Type = TType.String;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteString(Name);
          op.WriteFieldEnd();
        }
        if (!string.IsNullOrEmpty(T) && __isset.T) {
          field.Name = "T";
          field.Type = TType.String;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteString(T);
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        // In finally so the depth raised at the start is always lowered.
        op.DecrementRecursionDepth();
      }
    }

  }

}
