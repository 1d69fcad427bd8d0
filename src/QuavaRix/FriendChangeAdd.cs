/*
 * Describes a friend being added: a nested FriendPaperItem in field 1 and an updated 16-bit friend
 * count in field 2. Assigning either property sets its flag in __isset. Write sends a field only
 * when it is flagged, and sends the nested item only when it is also non-null. Read accepts the
 * fields in any order and hands the nested struct to FriendPaperItem.Read on the same protocol, so
 * the shared recursion counter also covers the nested depth.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FriendChangeAdd : TBase
  {
    private FriendPaperItem _NewFriendPaperItem;
    private short _GameFriendCount;

    public FriendPaperItem NewFriendPaperItem
    {
      get
      {
        return _NewFriendPaperItem;
      }
      set
      {
        __isset.NewFriendPaperItem = true;
        this._NewFriendPaperItem = value;
      }
    }

    public short GameFriendCount
    {
      get
      {
        return _GameFriendCount;
      }
      set
      {
        __isset.GameFriendCount = true;
        this._GameFriendCount = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool NewFriendPaperItem;
      public bool GameFriendCount;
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
              if (field.Type == TType.Struct)
              {
                // Each occurrence of field 1 creates a new item, so if the stream repeats the
                // field, the last copy wins.
                NewFriendPaperItem = new FriendPaperItem();
                NewFriendPaperItem.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I16)
              {
                // The count is stored as read, with no range check, and assigning it marks it as
                // set.
                GameFriendCount = ip.ReadI16();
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
        TStruct struc = new TStruct("FriendChangeAdd");
        op.WriteStructBegin(struc);
        // One TField is reused for every field, because Name, Type and ID are all overwritten
        // before each WriteFieldBegin.
        TField field = new TField();
        // Assigning null still sets the flag, so this null check keeps Write from calling Write on
        // a missing item; such a field is simply left out.
        if (NewFriendPaperItem != null && __isset.NewFriendPaperItem)
        {
          field.Name = "NewFriendPaperItem";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          NewFriendPaperItem.Write(op);
          op.WriteFieldEnd();
        }
        // A count of zero is still written once it has been assigned, because the flag decides and
        // not the value.
        if (__isset.GameFriendCount)
        {
          field.Name = "GameFriendCount";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(GameFriendCount);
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
