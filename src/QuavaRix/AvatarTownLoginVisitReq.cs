/*
 * Sends the identifiers needed for a town login visit: avatar, town and Facebook IDs as I64
 * values, a chat channel reference as I16 and a UI language code as a string. Every value is
 * optional on the wire: its setter raises a flag, and Write emits only flagged values, in ID order
 * 1 to 5. Read accepts fields in any order, matches each by ID and expected type, and skips the
 * rest. One field sent with the wrong type therefore leaves only that property unset.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AvatarTownLoginVisitReq : ReqBase, TBase
  {
    private long _AvatarId;
    private short _ChatChannelRef;
    private long _FacebookId;
    private long _TownId;
    private string _UiLangCode;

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

    public short ChatChannelRef
    {
      get
      {
        return _ChatChannelRef;
      }
      set
      {
        __isset.ChatChannelRef = true;
        this._ChatChannelRef = value;
      }
    }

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

    public long TownId
    {
      get
      {
        return _TownId;
      }
      set
      {
        __isset.TownId = true;
        this._TownId = value;
      }
    }

    public string UiLangCode
    {
      get
      {
        return _UiLangCode;
      }
      set
      {
        __isset.UiLangCode = true;
        this._UiLangCode = value;
      }
    }

    /// <summary>
    /// The flags are the only way to tell an assigned zero apart from a value that was never set,
    /// because the numeric backing fields default to 0.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool AvatarId;
      public bool ChatChannelRef;
      public bool FacebookId;
      public bool TownId;
      public bool UiLangCode;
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
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I16)
              {
                // A field 2 sent as I32 or I64 is skipped rather than narrowed, so ChatChannelRef
                // keeps its previous value. Accepted values run from -32,768 to 32,767.
                ChatChannelRef = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I64)
              {
                FacebookId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I64)
              {
                TownId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.String)
              {
                UiLangCode = ip.ReadString();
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
          // Every field is ended, whether it was read or skipped, so the protocol is positioned at
          // the next field header.
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      }
      finally
      {
        // This runs even when a read throws, keeping the recursion counter balanced for whatever
        // the protocol reads next.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("AvatarTownLoginVisitReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // An AvatarId of 0 is still written if it was assigned, because value-typed fields are
        // checked only against their flag.
        if (__isset.AvatarId)
        {
          field.Name = "AvatarId";
          field.Type = TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI64(AvatarId);
          op.WriteFieldEnd();
        }
        if (__isset.ChatChannelRef)
        {
          field.Name = "ChatChannelRef";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(ChatChannelRef);
          op.WriteFieldEnd();
        }
        if (__isset.FacebookId)
        {
          field.Name = "FacebookId";
          field.Type = TType.I64;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI64(FacebookId);
          op.WriteFieldEnd();
        }
        if (__isset.TownId)
        {
          field.Name = "TownId";
          field.Type = TType.I64;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI64(TownId);
          op.WriteFieldEnd();
        }
        // Strings are reference values, so the null check stops WriteString from being called when
        // UiLangCode was assigned null. The value-typed fields above need no such check.
        if (UiLangCode != null && __isset.UiLangCode)
        {
          field.Name = "UiLangCode";
          field.Type = TType.String;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteString(UiLangCode);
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
