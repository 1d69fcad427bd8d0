/*
 * Request that names the advert to abandon by its integer reference, sent as Thrift field 1. The
 * flag raised by the AdvertRef setter decides whether Write emits the field, so a request whose
 * reference was never assigned goes out with no field rather than a zero. Read raises the flag
 * only when field 1 arrives as an I32.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AdvertAbandonReq : ReqBase, TBase
  {
    private int _AdvertRef;

    public int AdvertRef
    {
      get
      {
        return _AdvertRef;
      }
      set
      {
        __isset.AdvertRef = true;
        this._AdvertRef = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool AdvertRef;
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
              // A field 1 of another wire type is skipped, so AdvertRef keeps its previous value
              // and stays unflagged if it was never set.
              if (field.Type == TType.I32)
              {
                AdvertRef = ip.ReadI32();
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
        TStruct struc = new TStruct("AdvertAbandonReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.AdvertRef)
        {
          field.Name = "AdvertRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(AdvertRef);
          op.WriteFieldEnd();
        }
        // The Stop marker is written even when no field was, since the reader's loop only ends on
        // it.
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
