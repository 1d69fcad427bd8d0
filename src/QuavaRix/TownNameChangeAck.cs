/*
 * Serializes a reply holding a single TownResult, carried in Thrift field 1 as a 32-bit integer.
 * Read loops over field headers until Stop and accepts field 1 only when it is typed I32. Write
 * emits the result only after the property has been assigned.
 */
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;
using System;

namespace QuavaRix
{
  public class TownNameChangeAck : AckBase, TBase
  {
    private TownResult _Result;
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
    }

    public TownResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        // A value type cannot be null, so this flag is the only way Write can tell an assigned
        // result from the default.
        __isset.Result = true;
        this._Result = value;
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
              // A field 1 with another type is skipped and leaves Result unset, so the reply would
              // then be written back without it.
              if (field.Type == TType.I32) {
                Result = (TownResult)ip.ReadI32();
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
        TStruct struc = new TStruct("TownNameChangeAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (this.__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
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
