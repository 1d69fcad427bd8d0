/*
 * Carries the request to close one main quest, named by a single 32-bit reference, as a Thrift
 * struct. Read assigns the reference through its setter only when field 1 arrives as I32 and skips
 * everything else. Write emits it only when the setter has run, then writes the stop marker.
 */
using System;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class MainQuestCloseReq : ReqBase, TBase
  {
    private int _MainQuestRef;

    public int MainQuestRef
    {
      get
      {
        return _MainQuestRef;
      }
      set
      {
        // The flag turns on for any assignment, zero included, so an explicitly set 0 is still
        // written.
        __isset.MainQuestRef = true;
        this._MainQuestRef = value;
      }
    }

    public void Read(TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
          { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32) {
                // Going through the property marks the field as set, so writing this instance
                // again sends the same field.
                MainQuestRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are skipped, which leaves room for extra fields from the sender.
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
        TStruct struc = new TStruct("MainQuestCloseReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // An unassigned reference is left out, and a reader then sees 0 with its flag false.
        if (__isset.MainQuestRef) {
          field.Name = "MainQuestRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(MainQuestRef);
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
    private Isset __isset;
    private struct Isset {
      public bool MainQuestRef;
    }
  }
}
