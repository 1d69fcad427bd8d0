/*
 * Reads and writes, over a Thrift protocol, a request carrying a single 32-bit order reference
 * under field ID 1. Write sends the reference only after it has been assigned, and Read skips
 * every other field ID.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class TimeOrderCloseReq : ReqBase, TBase
  {
    private int _TimeOrderRef;

    /// <summary>
    /// A never-set reference reads as 0, which looks the same as an assigned 0 except through the
    /// private flag that decides whether Write sends it.
    /// </summary>
    public int TimeOrderRef
    {
      get
      {
        return _TimeOrderRef;
      }
      set
      {
        __isset.TimeOrderRef = true;
        this._TimeOrderRef = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool TimeOrderRef;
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
              // If ID 1 arrives with any other type, it is skipped, and TimeOrderRef and its flag
              // stay as they were.
              if (field.Type == TType.I32)
              {
                TimeOrderRef = ip.ReadI32();
              }
              else
              {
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
        TStruct struc = new TStruct("TimeOrderCloseReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // If the reference was never assigned, the written struct holds only the stop marker.
        if (__isset.TimeOrderRef)
        {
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
