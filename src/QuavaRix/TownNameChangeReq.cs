/*
 * Serializes a request carrying the requested town name as a string in Thrift field 1. Read stores
 * the string when field 1 arrives with string type and discards everything else. Write sends the
 * name only when it was assigned and is neither null nor empty, so a blank name reaches the
 * receiver as an absent field.
 */
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;
using System;

namespace QuavaRix
{
  public class TownNameChangeReq : ReqBase, TBase
  {
    private string _TownName;
    private Isset __isset;
    private struct Isset
    {
      public bool TownName;
    }

    public string TownName
    {
      get
      {
        return _TownName;
      }
      set
      {
        // The flag is set even when the name is assigned null.
        __isset.TownName = true;
        this._TownName = value;
      }
    }

    public void Read (TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        ip.ReadStructBegin();
        while (true)
        {
          TField field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.String) {
                // If field 1 appears more than once, the last string read wins.
                TownName = ip.ReadString();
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

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("TownNameChangeReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (this.__isset.TownName) {
          // For example, TownName = "" sets the flag, but this check still skips the field, so
          // only the Stop marker is written.
          if (!string.IsNullOrEmpty(TownName)) {
            field.Name = "TownName";
            field.Type = TType.String;
            field.ID = 1;
            op.WriteFieldBegin(field);
            op.WriteString(TownName);
            op.WriteFieldEnd();
          }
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
