/*
 * Reports a selling-state change for one slot, holding BuyerId, Nickname, a RoadShopItemState and
 * SlotNo as Thrift fields 1 to 4, and RoadShopChangeBase nests it as field 4. Each setter raises a
 * flag in __isset. Write emits only flagged fields, and the nickname only when it is non-null.
 * Read fills the properties through those setters after checking each wire type.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class RoadShopChangeItemSellingState : TBase
  {
    private long _BuyerId;
    private string _Nickname;
    /// <summary>
    /// Travels as an I32; Read casts it to RoadShopItemState with no check against the enum's
    /// defined values.
    /// </summary>
    private RoadShopItemState _SellingState;
    private short _SlotNo;

    public long BuyerId
    {
      get
      {
        return _BuyerId;
      }
      set
      {
        __isset.BuyerId = true;
        this._BuyerId = value;
      }
    }

    public string Nickname
    {
      get
      {
        return _Nickname;
      }
      set
      {
        __isset.Nickname = true;
        this._Nickname = value;
      }
    }

    public RoadShopItemState SellingState
    {
      get
      {
        return _SellingState;
      }
      set
      {
        __isset.SellingState = true;
        this._SellingState = value;
      }
    }

    public short SlotNo
    {
      get
      {
        return _SlotNo;
      }
      set
      {
        __isset.SlotNo = true;
        this._SlotNo = value;
      }
    }

    /// <summary>
    /// Flags start false and are never cleared, so a reused instance keeps earlier flags across
    /// reads.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool BuyerId;
      public bool Nickname;
      public bool SellingState;
      public bool SlotNo;
    }

    /// <summary>
    /// Fields 1 to 4 must arrive as I64, String, I32 and I16 in turn; a mismatch skips the value
    /// and leaves that property and its flag as they were. For example, a message with only fields
    /// 3 and 4 sets SellingState and SlotNo, while BuyerId stays 0 and unflagged, so a later Write
    /// omits it.
    /// </summary>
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
                BuyerId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.String)
              {
                Nickname = ip.ReadString();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                SellingState = (RoadShopItemState)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I16)
              {
                SlotNo = ip.ReadI16();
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

    /// <summary>
    /// Writes BuyerId, Nickname, SellingState and SlotNo in ID order, then stop; the reused TField
    /// gets its Name, Type and ID in each block.
    /// </summary>
    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("RoadShopChangeItemSellingState");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.BuyerId)
        {
          field.Name = "BuyerId";
          field.Type = TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI64(BuyerId);
          op.WriteFieldEnd();
        }
        // A null nickname is omitted even when flagged; an empty string is written.
        if (Nickname != null && __isset.Nickname)
        {
          field.Name = "Nickname";
          field.Type = TType.String;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteString(Nickname);
          op.WriteFieldEnd();
        }
        if (__isset.SellingState)
        {
          field.Name = "SellingState";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32((int)SellingState);
          op.WriteFieldEnd();
        }
        if (__isset.SlotNo)
        {
          field.Name = "SlotNo";
          field.Type = TType.I16;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI16(SlotNo);
          op.WriteFieldEnd();
        }
        // The stop marker closes the struct so that RoadShopChangeBase's reader can go on to its
        // next field.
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
