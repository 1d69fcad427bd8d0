/*
 * Carries a single ChatResult code and moves it to and from a Thrift protocol stream as a 32-bit
 * integer in field 1. The setter marks the field as set, Write emits it only when marked, and Read
 * assigns through the setter and skips anything else.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class ChatChannelSwitchAck : AckBase, TBase
  {
    private ChatResult _Result;
    private ChatChannelSwitchAck.Isset __isset;
    public ChatChannelSwitchAck()
    {
    }

    public ChatResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        this._Result = value;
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
                // Any 32-bit value is cast without range checking, so an unnamed code passes
                // through as a ChatResult value.
                Result = (ChatResult)ip.ReadI32();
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
        TStruct struc = new TStruct("ChatChannelSwitchAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // An enum field is written whenever flagged, so an assigned Result equal to the enum's
        // zero value is still sent; a never-assigned Result is absent and a reader keeps its
        // default.
        if (__isset.Result) {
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

    private struct Isset
    {
      public bool Result;
    }
  }

}
