/*
 * Serializes a wrapper struct holding an optional nested TownChangeName as Thrift field 1. Read
 * walks field headers until the Stop marker, creates the nested value and lets its own Read
 * consume it. Write emits field 1 only when the value was assigned and is non-null, then writes
 * the Stop marker. Nesting depth is raised on entry and lowered in finally, so the protocol's
 * depth count stays balanced even when reading or writing throws.
 */
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;
using System;

namespace QuavaRix
{
  public class TownChangeBase : TBase
  {
    private TownChangeName _TownChangeName;
    /// <summary>
    /// Records which fields were assigned through the property, including assignments made by Read.
    /// Write checks it before emitting anything.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool TownChangeName;
    }

    public TownChangeName TownChangeName
    {
      get
      {
        return _TownChangeName;
      }
      set
      {
        // Assigning null still marks the field as set, so Write needs its own null check as well.
        __isset.TownChangeName = true;
        this._TownChangeName = value;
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
              // A field 1 of any other type is skipped, which leaves the field unset and null.
              if (field.Type == TType.Struct) {
                this.TownChangeName = new TownChangeName();
                this.TownChangeName.Read(ip);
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
        TStruct struc = new TStruct("TownChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (this.__isset.TownChangeName) {
          if (TownChangeName != null) {
            field.Name = "TownChangeName";
            field.Type = TType.Struct;
            field.ID = 1;
            op.WriteFieldBegin(field);
            this.TownChangeName.Write(op);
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
