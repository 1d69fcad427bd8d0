/*
 * Carries an integer ID and three optional strings and serializes them as a Thrift struct with IDs
 * 1 to 4. Setters mark each field as assigned and Read assigns through them; Write emits ID when
 * flagged, but each string only when it is both flagged and non-empty.
 */
using System;
using Thrift.Protocol;
namespace QuavaRix.Blueprint
{
  public class QuestGuide : Thrift.Protocol.TBase
  {
    private int _ID;
    /// <summary>
    /// String fields start as null; a reader that never sees field 2, 3 or 4 leaves the matching
    /// property null.
    /// </summary>
    private string _IconName;
    private string _IconName2;
    private string _IconName3;
    private Isset __isset;
    private struct Isset {
      public bool ID;
      public bool IconName;
      public bool IconName2;
      public bool IconName3;
    }

    public int ID {
      get {
        return _ID;
      }
      set {
        __isset.ID = true;
        this._ID = value;
      }
    }

    public string IconName {
      get {
        return _IconName;
      }
      set {
        __isset.IconName = true;
        this._IconName = value;
      }
    }

    public string IconName2 {
      get {
        return _IconName2;
      }
      set {
        __isset.IconName2 = true;
        this._IconName2 = value;
      }
    }

    public string IconName3 {
      get {
        return _IconName3;
      }
      set {
        __isset.IconName3 = true;
        this._IconName3 = value;
      }
    }


    /// <summary>
    /// Read never clears flags or values first, so on a reused object any field absent from the
    /// stream keeps its value from before.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                ID = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              // A string field sent with any other wire type is skipped and the property keeps its
              // prior value.
              if (field.Type == Thrift.Protocol.TType.String) {
                IconName = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.String) {
                IconName2 = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.String) {
                IconName3 = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("QuestGuide");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        // ID has no emptiness check, so an assigned ID of 0 is still written.
        if (__isset.ID) {
          field.Name = "ID";
          field.Type = TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(ID);
          oprot.WriteFieldEnd();
        }
        // An empty or null string is dropped even when its flag is set. Trace: IconName = "" sets
        // the flag, Write omits field 2, and a fresh reader leaves IconName null with its flag
        // false, so empty and absent look the same after a round trip.
        if (!string.IsNullOrEmpty(IconName) && __isset.IconName) {
          field.Name = "IconName";
          field.Type = TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(IconName);
          oprot.WriteFieldEnd();
        }
        if (!string.IsNullOrEmpty(IconName2) && __isset.IconName2) {
          field.Name = "IconName2";
          field.Type = TType.String;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(IconName2);
          oprot.WriteFieldEnd();
        }
        if (!string.IsNullOrEmpty(IconName3) && __isset.IconName3) {
          field.Name = "IconName3";
          field.Type = TType.String;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(IconName3);
          oprot.WriteFieldEnd();
        }
        // Stop is written even when every field was left out, giving a valid empty struct.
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
