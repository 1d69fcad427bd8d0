/*
 * Carries one 64-bit avatar id as field 1 of a Thrift struct named FriendAddReq. Assigning
 * AvatarId sets a flag in __isset, and Write sends the field only when that flag is set, so a
 * fresh instance goes out as an empty struct instead of as zero. Read walks the fields until the
 * Stop marker and assigns through the property, so a decoded value also counts as set.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FriendAddReq : ReqBase, TBase
  {
    private long _AvatarId;

    public long AvatarId
    {
      get
      {
        return _AvatarId;
      }
      set
      {
        __isset.AvatarId = true;
        this._AvatarId = value;
      }
    }

    /// <summary>
    /// Records which fields were assigned. Nothing here clears it, so reading into a reused
    /// instance keeps earlier values for fields absent from the stream.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool AvatarId;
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
              if (field.Type == TType.I64)
              {
                AvatarId = ip.ReadI64();
              }
              else
              {
                // A field with the expected ID but a different wire type is skipped instead of
                // rejected, so decoding still continues.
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
        TStruct struc = new TStruct("FriendAddReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.AvatarId)
        {
          field.Name = "AvatarId";
          field.Type = TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI64(AvatarId);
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
