/*
 * Serializes a request with a single 32-bit TimeOrderRef over Thrift. The setter flags the field,
 * Write emits field 1 only when it is flagged, and Read assigns the value through that setter.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class TimeOrderAddHackReq : ReqBase, Thrift.Protocol.TBase
  {
    private int _TimeOrderRef;

    // isset
    struct Isset {
      public bool TimeOrderRef;
    }
    /// <summary>
    /// The flag is what separates "not sent" from a TimeOrderRef of 0, since both leave the stored
    /// int at 0.
    /// </summary>
    private Isset __isset;

    public int TimeOrderRef {
      get {
        return _TimeOrderRef;
      }
      set {
        __isset.TimeOrderRef = true;
        this._TimeOrderRef = value;
      }
    }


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
                // When field 1 appears more than once, each read passes through the setter and the
                // last value wins.
                TimeOrderRef = ip.ReadI32();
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
        TStruct struc = new TStruct("TimeOrderAddHackReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // An instance whose TimeOrderRef was never assigned writes an empty struct: just the begin
        // marker, the stop field and the end marker.
        if (__isset.TimeOrderRef) {
          field.Name = "TimeOrderRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(TimeOrderRef);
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
