/*
 * Holds one reward tier record with a friend count, three currency amounts and an optional nested
 * reward item, and moves it to and from a Thrift protocol stream under field IDs 1 to 6. Setters
 * flag each value as present; Write emits only flagged fields, and the nested item only when it is
 * also non-null. Read assigns through the setters, so every field it accepts is flagged again.
 */
namespace QuavaRix.Blueprint
{

  public class FacebookFriendReward : Thrift.Protocol.TBase
  {
    private int _ID;
    /// <summary>
    /// 16-bit and sent as I16, so it ranges from -32768 to 32767; the other amounts here are 32-bit
    /// I32.
    /// </summary>
    private short _FriendQty;
    /// <summary>
    /// Coin, Crystal and Heart are ints here, so a source sending them as I16 would have them
    /// skipped on read.
    /// </summary>
    private int _Coin;
    private int _Crystal;
    private int _Heart;
    /// <summary>
    /// Held by reference; the getter returns the same object, so changes made through it show up in
    /// the next Write.
    /// </summary>
    private RewardItem _Ticket;
    private Isset __isset;

    public FacebookFriendReward()
    {
    }

    public int ID
    {
      get
      {
        return _ID;
      }
      set
      {
        __isset.ID = true;
        this._ID = value;
      }
    }

    public short FriendQty
    {
      get
      {
        return _FriendQty;
      }
      set
      {
        __isset.FriendQty = true;
        this._FriendQty = value;
      }
    }

    public int Coin
    {
      get
      {
        return _Coin;
      }
      set
      {
        __isset.Coin = true;
        this._Coin = value;
      }
    }

    public int Crystal
    {
      get
      {
        return _Crystal;
      }
      set
      {
        __isset.Crystal = true;
        this._Crystal = value;
      }
    }

    public int Heart
    {
      get
      {
        return _Heart;
      }
      set
      {
        __isset.Heart = true;
        this._Heart = value;
      }
    }

    public RewardItem Ticket
    {
      get
      {
        return _Ticket;
      }
      set
      {
        // Assigning null still sets the flag, but Write then omits field 6 because it checks for
        // null first.
        __isset.Ticket = true;
        this._Ticket = value;
      }
    }


    /// <summary>
    /// Reads fields until the Stop marker, skipping unknown IDs and wrong wire types; it does not
    /// clear values that the stream leaves out.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                ID = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I16) {
                FriendQty = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Coin = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Crystal = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Heart = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                // A new item is created for each occurrence, so a repeated field 6 replaces the
                // earlier one rather than merging with it.
                Ticket = new RewardItem();
                Ticket.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes flagged fields in ID order 1 to 6, then the Stop marker; the depth counter is
    /// restored in finally even if a nested write throws.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("FacebookFriendReward");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.ID) {
          field.Name = "ID";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(ID);
          oprot.WriteFieldEnd();
        }
        if (__isset.FriendQty) {
          field.Name = "FriendQty";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(FriendQty);
          oprot.WriteFieldEnd();
        }
        if (__isset.Coin) {
          field.Name = "Coin";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Coin);
          oprot.WriteFieldEnd();
        }
        if (__isset.Crystal) {
          field.Name = "Crystal";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Crystal);
          oprot.WriteFieldEnd();
        }
        if (__isset.Heart) {
          field.Name = "Heart";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Heart);
          oprot.WriteFieldEnd();
        }
        // Both the null check and the flag must pass; the nested item writes its own struct inside
        // this field.
        if (Ticket != null && __isset.Ticket) {
          field.Name = "Ticket";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          Ticket.Write(oprot);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// One flag per property, six in all, each starting false.
    /// </summary>
    private struct Isset {
      public bool ID;
      public bool FriendQty;
      public bool Coin;
      public bool Crystal;
      public bool Heart;
      public bool Ticket;
    }
  }
}
