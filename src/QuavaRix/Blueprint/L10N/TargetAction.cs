/*
 * Pairs a string ID with a Label and maps them to Thrift struct fields 1 and 2, both strings.
 * Because ID is a string here, it is dropped on write when empty. Setters flag fields in __isset,
 * Write emits only flagged non-empty fields, and Read assigns through the setters.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix.Blueprint.L10N
{
  /// <summary>
  /// TARGETACTION
  /// </summary>
  public class TargetAction : TBase
  {
    private string _ID;
    private string _Label;

    /// <summary>
    /// Field ID of type STRING
    /// 對應檔
    /// </summary>
    [ProtoPrimaryKey]
    public string ID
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
    /// Field Label of type STRING
    /// 描述
    /// </summary>
    public string Label
    {
      get
      {
        return _Label;
      }
      set
      {
        __isset.Label = true;
        this._Label = value;
      }
    }


    /// <summary>
    /// One assigned flag per property, set only by the setters.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool ID;
      public bool Label;
    }

    /// <summary>
    /// Field 1 is accepted only as a string, so an ID sent as an integer is skipped and ID stays
    /// unchanged. The loop ends at the Stop marker. Unknown IDs are skipped, so input carrying
    /// extra fields still reads.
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
                ID = ip.ReadString();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.String) {
                Label = ip.ReadString();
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
    /// Writes ID and then Label, each only if assigned and non-empty, and always closes with a
    /// field stop.
    /// </summary>
    public void Write(TProtocol op) {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("TargetAction");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (!string.IsNullOrEmpty(ID) && __isset.ID) {
          field.Name = "ID";
          field.Type = TType.String;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteString(ID);
          op.WriteFieldEnd();
        }
        if (!string.IsNullOrEmpty(Label) && __isset.Label) {
          field.Name = "Label";
          field.Type = TType.String;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteString(Label);
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        // Runs whether or not a write throws, matching the increment at the top.
        op.DecrementRecursionDepth();
      }
    }

  }

}
