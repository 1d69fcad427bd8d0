/*
 * Serializes a request holding a target avatar ID as Thrift field 1 (I64). The setter flags the ID
 * as present, and Write emits it only when flagged, followed by the stop marker. Read scans fields
 * until the stop marker, taking field 1 when it is an I64 and skipping everything else.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class OneToOneChatProposeReq : ReqBase, TBase
  {
    private long _TargetAvatarId;

    public long TargetAvatarId
    {
      get
      {
        return _TargetAvatarId;
      }
      set
      {
        __isset.TargetAvatarId = true;
        this._TargetAvatarId = value;
      }
    }

    /// <summary>
    /// Until TargetAvatarId is assigned, Write sends an empty struct.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool TargetAvatarId;
    }

    public void Read(TProtocol ip)
    {
      // Raised before decoding and lowered in finally, so the depth counter stays balanced even if
      // the stream is malformed.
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
              if (field.Type == TType.I64)
              {
                // Assigned through the property, so a decoded ID is flagged and is written again
                // if the object is re-sent.
                TargetAvatarId = ip.ReadI64();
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
        TStruct struc = new TStruct("OneToOneChatProposeReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.TargetAvatarId)
        {
          field.Name = "TargetAvatarId";
          field.Type = TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI64(TargetAvatarId);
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
