/*
 * Serializes a request with a proposer ID (field 1, I64) and a reply type (field 2, I32 enum).
 * Each setter records presence. Write emits the recorded fields in ID order before the stop
 * marker. Read fills the properties through their setters as matching fields arrive in any order.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class OneToOneChatProposeReplyReq : ReqBase, TBase
  {
    private long _ProposerId;
    private OneToOneChatReplyType _Type;

    public long ProposerId
    {
      get
      {
        return _ProposerId;
      }
      set
      {
        __isset.ProposerId = true;
        this._ProposerId = value;
      }
    }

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
    /// The flags separate "never assigned" from "assigned zero". Only assigned fields reach the
    /// stream.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool ProposerId;
      public bool Type;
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
          // Each field must match both its ID and its expected wire type. Otherwise it is skipped
          // and the property stays as it was.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I64)
              {
                ProposerId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                // No range check is made, so any 32-bit number becomes a reply-type value.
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
        TStruct struc = new TStruct("OneToOneChatProposeReplyReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A ProposerId of 0 is sent once assigned. An unassigned one is omitted entirely.
        if (__isset.ProposerId)
        {
          field.Name = "ProposerId";
          field.Type = TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI64(ProposerId);
          op.WriteFieldEnd();
        }
        // The reuse of one TField instance is sound, because every field written overwrites its
        // Name, Type and ID first.
        if (__isset.Type)
        {
          field.Name = "Type";
          field.Type = TType.I32;
          field.ID = 2;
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
