/*
 * Serializes a struct carrying one optional town name string as Thrift field 1. Read consumes
 * field headers until the Stop marker, stores field 1 when it arrives as a string and skips every
 * other field. Write emits the name only when it was assigned and is non-empty.
 */
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;
using System;

namespace QuavaRix
{
  public class TownChangeName : TBase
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
        // The flag is set even for null or empty values, so it alone does not guarantee that Write
        // will emit anything.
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
                // A repeated field 1 overwrites the earlier value.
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
        TStruct struc = new TStruct("TownChangeName");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (this.__isset.TownName) {
          // Empty strings are dropped too: writing "" and reading it back yields null with the
          // flag unset.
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
