/*
 * Describes one advert-paper entry with the values State, StuffRef, TownId, Count, Nickname, Price
 * and SellerId, and moves it to and from Thrift's field-tagged encoding under IDs 1 to 7. Each
 * property raises its own flag in __isset when assigned. Write emits only flagged fields, so zero
 * or empty values are sent only if they were explicitly set. Read walks the incoming fields by ID,
 * checks each wire type against the expected one and routes matches through the setters, so a
 * decoded item can be written back out with the same fields present.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class RoadShopAdvertPaperItem : TBase
  {
    private FriendState _State;
    private int _StuffRef;
    private long _TownId;
    /// <summary>
    /// Sent as an I16, so the value is limited to -32768 through 32767.
    /// </summary>
    private short _Count;
    private string _Nickname;
    private int _Price;
    private long _SellerId;

    /// <summary>
    /// Travels as an I32. Read casts the integer straight to FriendState without checking it
    /// against the enum's defined values.
    /// </summary>
    public FriendState State
    {
      get
      {
        return _State;
      }
      set
      {
        __isset.State = true;
        this._State = value;
      }
    }

    public int StuffRef
    {
      get
      {
        return _StuffRef;
      }
      set
      {
        __isset.StuffRef = true;
        this._StuffRef = value;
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

    public short Count
    {
      get
      {
        return _Count;
      }
      set
      {
        __isset.Count = true;
        this._Count = value;
      }
    }

    /// <summary>
    /// A null assigned here counts as set in __isset, yet Write's null check still leaves it out.
    /// </summary>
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

    public int Price
    {
      get
      {
        return _Price;
      }
      set
      {
        __isset.Price = true;
        this._Price = value;
      }
    }

    public long SellerId
    {
      get
      {
        return _SellerId;
      }
      set
      {
        __isset.SellerId = true;
        this._SellerId = value;
      }
    }

    /// <summary>
    /// Flags start false and nothing in this class clears them. Once a property is assigned, it is
    /// included in every later Write, and reusing an instance for Read keeps flags from earlier
    /// data.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool State;
      public bool StuffRef;
      public bool TownId;
      public bool Count;
      public bool Nickname;
      public bool Price;
      public bool SellerId;
    }

    /// <summary>
    /// Fields may arrive in any order. Each case checks the wire type first, so a field 3 sent as
    /// I32 instead of I64 is skipped and TownId keeps whatever it held before. A repeated ID
    /// overwrites the earlier value, and IDs outside 1 to 7 are skipped.
    /// </summary>
    public void Read(TProtocol ip)
    {
      // Raised here and lowered in finally, so the depth counter balances even if a field fails to
      // decode.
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
                State = (FriendState)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                StuffRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I64)
              {
                TownId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I16)
              {
                Count = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.String)
              {
                Nickname = ip.ReadString();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I32)
              {
                Price = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.I64)
              {
                SellerId = ip.ReadI64();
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
          // Called after every field, including skipped ones, to keep the protocol's field framing
          // in step.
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
    /// One TField is reused, and each block sets Name, Type and ID before WriteFieldBegin; a block
    /// that set fewer would carry the previous field's values. For example, an item with only Price
    /// 500 and SellerId 42 set yields field 6 (I32 500), field 7 (I64 42), then stop.
    /// </summary>
    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("RoadShopAdvertPaperItem");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.State)
        {
          field.Name = "State";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)State);
          op.WriteFieldEnd();
        }
        if (__isset.StuffRef)
        {
          field.Name = "StuffRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(StuffRef);
          op.WriteFieldEnd();
        }
        if (__isset.TownId)
        {
          field.Name = "TownId";
          field.Type = TType.I64;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI64(TownId);
          op.WriteFieldEnd();
        }
        if (__isset.Count)
        {
          field.Name = "Count";
          field.Type = TType.I16;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI16(Count);
          op.WriteFieldEnd();
        }
        // Needs both a non-null string and a raised flag; an empty string passes both checks and
        // is written.
        if (Nickname != null && __isset.Nickname)
        {
          field.Name = "Nickname";
          field.Type = TType.String;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteString(Nickname);
          op.WriteFieldEnd();
        }
        if (__isset.Price)
        {
          field.Name = "Price";
          field.Type = TType.I32;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI32(Price);
          op.WriteFieldEnd();
        }
        if (__isset.SellerId)
        {
          field.Name = "SellerId";
          field.Type = TType.I64;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteI64(SellerId);
          op.WriteFieldEnd();
        }
        // The stop marker is what ends the reader's loop, so it must follow the last field.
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
