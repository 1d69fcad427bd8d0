/*
 * Holds one shop entry and converts it to and from a Thrift stream. An entry has cost values,
 * several amounts, five nested RewardItem values, a shop type and a crystal cost. Each setter
 * marks a flag in Isset. Write emits a scalar field only when its flag is set, and a RewardItem
 * field only when it is flagged and also non-null. Read matches incoming fields by ID and builds a
 * fresh RewardItem for each nested struct, which then reads its own contents from the same
 * protocol. Unknown or mistyped fields are skipped, stay unset and are left out of any later
 * Write.
 */
namespace QuavaRix.Blueprint
{
  public class TicketShopItem : Thrift.Protocol.TBase
  {
    private  int _ID;
    private  int _CostTicket;
    /// <summary>
    /// Stored and sent as a 16-bit value, so quantities above 32767 cannot be represented.
    /// </summary>
    private  short _CostTicketQty;
    private  int _Coin;
    private  int _Crystal;
    private  int _Heart;
    /// <summary>
    /// These five reward fields may be null. A null one is never written, even when its flag is
    /// set.
    /// </summary>
    private RewardItem _Equipment;
    private RewardItem _Furniture;
    private RewardItem _Stuff;
    private RewardItem _Artifact;
    private RewardItem _Ticket;
    private  TicketShopType _ShopType;
    private  int _CostCrystal;

    /// <summary>
    /// Flags start false and only the setters turn them on. Assigning 0 still sets a flag, so the 0
    /// is written. Assigning null to a RewardItem property also sets its flag, but Write's null
    /// check keeps it out.
    /// </summary>
    private Isset __isset;
    private struct Isset {
      public bool ID;
      public bool CostTicket;
      public bool CostTicketQty;
      public bool Coin;
      public bool Crystal;
      public bool Heart;
      public bool Equipment;
      public bool Furniture;
      public bool Stuff;
      public bool Artifact;
      public bool Ticket;
      public bool ShopType;
      public bool CostCrystal;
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

    public int CostTicket
    {
      get
      {
        return _CostTicket;
      }
      set
      {
        __isset.CostTicket = true;
        this._CostTicket = value;
      }
    }

    public short CostTicketQty
    {
      get
      {
        return _CostTicketQty;
      }
      set
      {
        __isset.CostTicketQty = true;
        this._CostTicketQty = value;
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

    public RewardItem Equipment
    {
      get
      {
        return _Equipment;
      }
      set
      {
        __isset.Equipment = true;
        this._Equipment = value;
      }
    }

    public RewardItem Furniture
    {
      get
      {
        return _Furniture;
      }
      set
      {
        __isset.Furniture = true;
        this._Furniture = value;
      }
    }

    public RewardItem Stuff
    {
      get
      {
        return _Stuff;
      }
      set
      {
        __isset.Stuff = true;
        this._Stuff = value;
      }
    }

    public RewardItem Artifact
    {
      get
      {
        return _Artifact;
      }
      set
      {
        __isset.Artifact = true;
        this._Artifact = value;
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
        __isset.Ticket = true;
        this._Ticket = value;
      }
    }

    /// <summary>
    /// 商店種類
    /// </summary>
    public TicketShopType ShopType
    {
      get
      {
        return _ShopType;
      }
      set
      {
        __isset.ShopType = true;
        this._ShopType = value;
      }
    }

    public int CostCrystal
    {
      get
      {
        return _CostCrystal;
      }
      set
      {
        __isset.CostCrystal = true;
        this._CostCrystal = value;
      }
    }






    /// <summary>
    /// Fills this instance from the stream in whatever field order arrives. Nothing is reset
    /// beforehand, so a reused instance keeps its old values and flags for any field the input
    /// lacks.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // Nested RewardItem reads run inside this call on the same protocol. The finally block
      // restores the depth count even if one of them throws.
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          // Stop ends the struct, and this break is the loop's only exit.
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          // Dispatch is by ID, and a repeated ID overwrites the earlier value. For a struct field,
          // the second occurrence replaces the earlier RewardItem with a new object rather than
          // merging into it.
          switch (field.ID)
          {
            case 1:
              // A matching ID with the wrong wire type is skipped, so the stream stays aligned and
              // the property stays unflagged.
              if (field.Type == Thrift.Protocol.TType.I32) {
                ID = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I32) {
                CostTicket = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              // For example, CostTicketQty sent as I32 fails this check and is skipped. It stays 0
              // and unflagged, so Write omits it.
              if (field.Type == Thrift.Protocol.TType.I16) {
                CostTicketQty = iprot.ReadI16();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Coin = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Crystal = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 6:
              if (field.Type == Thrift.Protocol.TType.I32) {
                Heart = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 7:
              // A new RewardItem is created for each occurrence before reading. Any object
              // assigned earlier is replaced, not filled in. The setter runs before Read, so the
              // flag is already set even if the nested read then throws.
              if (field.Type == Thrift.Protocol.TType.Struct) {
                Equipment = new RewardItem();
                Equipment.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 8:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                Furniture = new RewardItem();
                Furniture.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 9:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                Stuff = new RewardItem();
                Stuff.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 10:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                Artifact = new RewardItem();
                Artifact.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 11:
              if (field.Type == Thrift.Protocol.TType.Struct) {
                Ticket = new RewardItem();
                Ticket.Read(iprot);
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 12:
              if (field.Type == Thrift.Protocol.TType.I32) {
                // The cast accepts any int, including numbers that are not defined TicketShopType
                // members.
                ShopType = (TicketShopType)iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 13:
              if (field.Type == Thrift.Protocol.TType.I32) {
                CostCrystal = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // IDs outside 1 to 13 are skipped, so extra fields in the input do not stop the read.
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Closes the field framing for every field, whether it was read or skipped.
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
    /// Emits flagged fields in ascending ID order and ends with a Stop marker. The IDs and wire
    /// types must stay in step with Read's cases, or the peer skips the field.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("TicketShopItem");
        oprot.WriteStructBegin(struc);
        // One TField is reused throughout. Each block must set its name, type and ID before
        // WriteFieldBegin, or the values from the previous field would carry over.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.ID) {
          field.Name = "ID";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(ID);
          oprot.WriteFieldEnd();
        }
        if (__isset.CostTicket) {
          field.Name = "CostTicket";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(CostTicket);
          oprot.WriteFieldEnd();
        }
        if (__isset.CostTicketQty) {
          field.Name = "CostTicketQty";
          field.Type = Thrift.Protocol.TType.I16;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(CostTicketQty);
          oprot.WriteFieldEnd();
        }
        if (__isset.Coin) {
          field.Name = "Coin";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Coin);
          oprot.WriteFieldEnd();
        }
        if (__isset.Crystal) {
          field.Name = "Crystal";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Crystal);
          oprot.WriteFieldEnd();
        }
        if (__isset.Heart) {
          field.Name = "Heart";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 6;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(Heart);
          oprot.WriteFieldEnd();
        }
        // Example: setting Equipment = null sets its flag, but this test fails, so field 7 is
        // omitted. A reader of the output then sees Equipment as null with its flag false.
        if (Equipment != null && __isset.Equipment) {
          field.Name = "Equipment";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 7;
          oprot.WriteFieldBegin(field);
          // The nested struct writes itself between this field's begin and end markers, on the
          // same protocol.
          Equipment.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (Furniture != null && __isset.Furniture) {
          field.Name = "Furniture";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 8;
          oprot.WriteFieldBegin(field);
          Furniture.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (Stuff != null && __isset.Stuff) {
          field.Name = "Stuff";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 9;
          oprot.WriteFieldBegin(field);
          Stuff.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (Artifact != null && __isset.Artifact) {
          field.Name = "Artifact";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 10;
          oprot.WriteFieldBegin(field);
          Artifact.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (Ticket != null && __isset.Ticket) {
          field.Name = "Ticket";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 11;
          oprot.WriteFieldBegin(field);
          Ticket.Write(oprot);
          oprot.WriteFieldEnd();
        }
        if (__isset.ShopType) {
          field.Name = "ShopType";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 12;
          oprot.WriteFieldBegin(field);
          // Sent as the enum's int value, which matches the int cast in Read.
          oprot.WriteI32((int)ShopType);
          oprot.WriteFieldEnd();
        }
        if (__isset.CostCrystal) {
          field.Name = "CostCrystal";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 13;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(CostCrystal);
          oprot.WriteFieldEnd();
        }
        // The Stop marker is what ends Read's field loop on the receiving side.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }
  }

}
