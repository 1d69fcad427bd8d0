/*
 * Holds two integer ids, a direction, a position struct, an expiry time and a list of ShopItem
 * structs, and converts them to and from a Thrift protocol. Each setter flags its field. Read
 * accepts incoming fields in any order and assigns them through those setters. Write emits only
 * flagged fields, in ID order 1 to 6, so an object that was read writes back the same set of
 * fields. Nested GrPos and ShopItem values are handled by their own Read and Write.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class Shop : TBase
  {
    private int _ShopRef;
    private int _ShopNo;
    private QuavaRix.Blueprint.Direction _Direction;
    private GrPos _Pos;
    private DateTime _ItemExpireAt;
    private List<ShopItem> _ItemList;

    public int ShopRef
    {
      get
      {
        return _ShopRef;
      }
      set
      {
        __isset.ShopRef = true;
        this._ShopRef = value;
      }
    }

    public int ShopNo
    {
      get
      {
        return _ShopNo;
      }
      set
      {
        __isset.ShopNo = true;
        this._ShopNo = value;
      }
    }

    public QuavaRix.Blueprint.Direction Direction
    {
      get
      {
        return _Direction;
      }
      set
      {
        __isset.Direction = true;
        this._Direction = value;
      }
    }

    public GrPos Pos
    {
      get
      {
        return _Pos;
      }
      set
      {
        __isset.Pos = true;
        this._Pos = value;
      }
    }

    public DateTime ItemExpireAt
    {
      get
      {
        return _ItemExpireAt;
      }
      set
      {
        __isset.ItemExpireAt = true;
        this._ItemExpireAt = value;
      }
    }

    public List<ShopItem> ItemList
    {
      get
      {
        return _ItemList;
      }
      set
      {
        __isset.ItemList = true;
        this._ItemList = value;
      }
    }

    /// <summary>
    /// One flag per field; value-type fields such as ShopNo have no null to signal absence, so a
    /// zero that was never assigned is left out of the output, while an explicitly assigned zero is
    /// written.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool ShopRef;
      public bool ShopNo;
      public bool Direction;
      public bool Pos;
      public bool ItemExpireAt;
      public bool ItemList;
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
              // A field is taken only when both its ID and its wire type match; otherwise
              // TProtocolUtil.Skip consumes it so the stream stays aligned for the next field
              // header.
              if (field.Type == TType.I32)
              {
                ShopRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                ShopNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                // The cast accepts any 32-bit value, so a number with no named Direction member is
                // kept as that raw number rather than rejected.
                Direction = (QuavaRix.Blueprint.Direction)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.Struct)
              {
                // A fresh GrPos is assigned first and then filled by its own Read, which consumes
                // the nested struct up to its own stop marker.
                Pos = new GrPos();
                Pos.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I64)
              {
                // The I64 is taken as DateTime ticks (100-nanosecond units from the start of year
                // 1), matching Write's use of Ticks; for example, 864000000000 ticks is one day
                // after DateTime.MinValue. The result's Kind is Unspecified, and a tick count
                // outside DateTime's range makes the constructor throw.
                ItemExpireAt = new DateTime(ip.ReadI64());
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.List)
              {
                {
                  // Each element is a new ShopItem that reads its own nested struct, and the
                  // number of elements comes from the list header.
                  ItemList = new List<ShopItem>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    ShopItem _elem1 = new ShopItem();
                    _elem1.Read(ip);
                    ItemList.Add(_elem1);
                  }
                  ip.ReadListEnd();
                }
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
        TStruct struc = new TStruct("Shop");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.ShopRef)
        {
          field.Name = "ShopRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ShopRef);
          op.WriteFieldEnd();
        }
        if (__isset.ShopNo)
        {
          field.Name = "ShopNo";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(ShopNo);
          op.WriteFieldEnd();
        }
        if (__isset.Direction)
        {
          field.Name = "Direction";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Direction);
          op.WriteFieldEnd();
        }
        // Pos is written only when it is flagged and not null, so assigning null through the
        // setter leaves field 4 out instead of writing an empty struct.
        if (Pos != null && __isset.Pos)
        {
          field.Name = "Pos";
          field.Type = TType.Struct;
          field.ID = 4;
          op.WriteFieldBegin(field);
          Pos.Write(op);
          op.WriteFieldEnd();
        }
        if (__isset.ItemExpireAt)
        {
          field.Name = "ItemExpireAt";
          field.Type = TType.I64;
          field.ID = 5;
          op.WriteFieldBegin(field);
          // Only Ticks is sent, so the DateTime Kind is not carried; a local value and a UTC value
          // with equal ticks produce the same bytes.
          op.WriteI64(ItemExpireAt.Ticks);
          op.WriteFieldEnd();
        }
        if (ItemList != null && __isset.ItemList)
        {
          field.Name = "ItemList";
          field.Type = TType.List;
          field.ID = 6;
          op.WriteFieldBegin(field);
          {
            // The header gives the element type and count before the elements, and the reader
            // relies on it to know how many ShopItem structs follow; an empty list still writes a
            // header with count 0.
            op.WriteListBegin(new TList(TType.Struct, ItemList.Count));
            foreach (ShopItem _iter2 in ItemList)
            {
              _iter2.Write(op);
            }
            op.WriteListEnd();
          }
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
