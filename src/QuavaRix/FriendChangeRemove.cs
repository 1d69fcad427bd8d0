/*
 * Reports a removal as just the updated 16-bit friend count, in field 1 of the struct
 * FriendChangeRemove. Assigning through the property sets the __isset flag, and Write sends the
 * field only when it is flagged. Read fills the field through the same property, skips unknown or
 * mistyped fields, and stops at the Stop marker.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FriendChangeRemove : TBase
  {
    private short _GameFriendCount;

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
              if (field.Type == TType.I16)
              {
                // The value is kept as read, with no range check, so zero or a negative count is
                // stored as is.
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
        TStruct struc = new TStruct("FriendChangeRemove");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Zero is written if it was assigned, because the flag, not the value, decides whether the
        // field goes out.
        if (__isset.GameFriendCount)
        {
          field.Name = "GameFriendCount";
          field.Type = TType.I16;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI16(GameFriendCount);
          op.WriteFieldEnd();
        }
        // The Stop marker ends the field list, and the reader's loop runs until it sees this
        // marker.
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
