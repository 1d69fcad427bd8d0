/*
 * Serialises a request with a single field: a Socket enum value sent as a 32-bit integer under ID
 * 1. The setter flags the value, and Write sends it only when flagged. Read fills it from the
 * stream and skips anything else.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class OutfitRemoveReq : ReqBase, TBase
  {
    private QuavaRix.Blueprint.Socket _Socket;

    public QuavaRix.Blueprint.Socket Socket
    {
      get
      {
        return _Socket;
      }
      set
      {
        // Without this flag, Write would send nothing but the stop marker.
        __isset.Socket = true;
        this._Socket = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Socket;
    }

    public void Read(TProtocol ip)
    {
      // The matching decrement is in finally, so a failed read still restores the depth count.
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
              if (field.Type == TType.I32)
              {
                // The cast is unchecked, so integers that Socket does not define are kept as they
                // are.
                Socket = (QuavaRix.Blueprint.Socket)ip.ReadI32();
              }
              else
              {
                // A field 1 of any type other than I32 is consumed and ignored, leaving Socket
                // unset.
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
        TStruct struc = new TStruct("OutfitRemoveReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Socket)
        {
          field.Name = "Socket";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Socket);
          op.WriteFieldEnd();
        }
        // The stop marker is written even when Socket is unset, so the struct is always properly
        // terminated.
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
