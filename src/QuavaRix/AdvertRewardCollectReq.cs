/*
 * Holds one advert id and reads and writes it as Thrift field 1 of type I32. The setter flags the
 * id in __isset. Read assigns through that setter, and Write sends the field only when it is
 * flagged, so an id never set is omitted rather than sent as 0. Unknown ids and type mismatches
 * are skipped on read.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class AdvertRewardCollectReq : ReqBase, TBase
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
        // This flag is what makes Write include field 1, so assigning 0 explicitly still sends 0.
        __isset.AdvertRef = true;
        this._AdvertRef = value;
      }
    }

    private struct Isset
    {
      public bool AdvertRef;
    }

    private Isset __isset;

    public AdvertRewardCollectReq()
    {
    }

    public void Read(TProtocol ip)
    {
      // The nesting count raised here is lowered in finally on every exit path, including a throw.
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
                // Only an I32 field 1 is accepted; any other type for this id is skipped.
                AdvertRef = ip.ReadI32();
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
        TStruct struc = new TStruct("AdvertRewardCollectReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Unset means absent on the wire, and the receiver then keeps AdvertRef at 0 with its flag
        // clear.
        if (__isset.AdvertRef) {
          field.Name = "AdvertRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(AdvertRef);
          op.WriteFieldEnd();
        }
        // Required to end the struct even when it carries no fields.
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
