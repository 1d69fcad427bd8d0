/*
 * Carries one reply-type value to and from a Thrift protocol stream. The Type setter marks the
 * value as present. Write emits field 1 only when that mark is set. Read assigns through the same
 * setter, so a decoded value is marked and is written back out on a later Write.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class OneToOneChatChangeProposeReply : TBase
  {
    private OneToOneChatReplyType _Type;

    public OneToOneChatReplyType Type
    {
      get
      {
        return _Type;
      }
      set
      {
        __isset.Type = true;
        this._Type = value;
      }
    }

    /// <summary>
    /// Presence flags. A field is serialized only after its property has been assigned, even if the
    /// value assigned is the enum's default.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Type;
    }

    public void Read(TProtocol ip)
    {
      // The depth counter is raised before decoding and lowered in the finally block, so it is
      // restored even when a read throws.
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
                // The 32-bit value is cast with no range check, so a number that matches no named
                // member is kept as is.
                Type = (OneToOneChatReplyType)ip.ReadI32();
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
        TStruct struc = new TStruct("OneToOneChatChangeProposeReply");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Type)
        {
          field.Name = "Type";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Type);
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
