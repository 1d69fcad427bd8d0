/*
 * Holds a single advert id and serializes it as Thrift field 1 of type I32. Read assigns the id
 * through the setter, which flags it, and Write emits the field only when that flag is set. If the
 * id was never assigned, an empty struct goes out, and the receiving side keeps AdvertRef at 0
 * with its flag clear. Any other field id or type is skipped on read.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class AdvertFailRewardCollectReq : ReqBase, TBase
  {
    private int _AdvertRef;
    /// <summary>
    /// 広告ID
    /// </summary>
    public int AdvertRef
    {
      get
      {
        return _AdvertRef;
      }
      set
      {
        // Without this flag Write sends no id at all, even if the backing field happens to hold a
        // value.
        __isset.AdvertRef = true;
        this._AdvertRef = value;
      }
    }

    private struct Isset
    {
      public bool AdvertRef;
    }

    private Isset __isset;

    public AdvertFailRewardCollectReq()
    {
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
              // A field 1 of another wire type is skipped, so AdvertRef stays unset rather than
              // being read from mismatched bytes.
              if (field.Type == TType.I32) {
                AdvertRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default: 
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // Finishes the field on every path, whether the field was read, skipped for its type or
          // skipped as unknown.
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
        TStruct struc = new TStruct("AdvertFailRewardCollectReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.AdvertRef) {
          field.Name = "AdvertRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(AdvertRef);
          op.WriteFieldEnd();
        }
        // Writing the stop marker is required even when no field was emitted, or the reader would
        // not know the struct had ended.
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
