/*
 * Moves a request that carries a single 64-bit FacebookId as field 1. The setter raises a presence
 * flag, and Write sends the field only when that flag is set. An instance with no id assigned
 * therefore goes out as an empty struct, and the reader is left with 0.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FacebookAccountRegisterReq : ReqBase, TBase
  {
    /// <summary>
    /// Held as a long, so any 64-bit value, including 0 and negatives, can be carried.
    /// </summary>
    private long _FacebookId;

    public long FacebookId
    {
      get
      {
        return _FacebookId;
      }
      set
      {
        __isset.FacebookId = true;
        this._FacebookId = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool FacebookId;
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
              // The field must arrive typed I64; an I32 under ID 1 is skipped rather than widened,
              // leaving FacebookId at 0 and unflagged.
              if (field.Type == TType.I64)
              {
                FacebookId = ip.ReadI64();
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
        TStruct struc = new TStruct("FacebookAccountRegisterReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // An explicitly assigned 0 is still written, because only the flag is tested, not the
        // value.
        if (__isset.FacebookId)
        {
          field.Name = "FacebookId";
          field.Type = TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI64(FacebookId);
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
