/*
 * Describes a rank range, RankMin (field 1) and RankMax (field 5), together with Equipment,
 * Furniture and Stuff item lists (fields 2–4) and scalar Coin, Crystal and Heart amounts (fields
 * 6–8), and moves it through a Thrift protocol. Coin, Crystal and Heart are single I32 values
 * here, not lists. Setters flag fields, Write sends the flagged ones in ID order, lists also need
 * a non-null value, and Read restores fields through the setters.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class RankingReward : TBase
  {
    /// <summary>
    /// Read and Write do not compare RankMin with RankMax; each bound is carried on its own.
    /// </summary>
    private int _RankMin;
    private List<RewardItem> _Equipment;
    private List<RewardItem> _Furniture;
    private List<RewardItem> _Stuff;
    /// <summary>
    /// RankMax is field 5. Because output follows field IDs, it is written after the three item
    /// lists, not next to RankMin.
    /// </summary>
    private int _RankMax;
    private int _Coin;
    private int _Crystal;
    private int _Heart;

    public int RankMin
    {
      get
      {
        return _RankMin;
      }
      set
      {
        __isset.RankMin = true;
        this._RankMin = value;
      }
    }

    public List<RewardItem> Equipment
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

    public List<RewardItem> Furniture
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

    public List<RewardItem> Stuff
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

    public int RankMax
    {
      get
      {
        return _RankMax;
      }
      set
      {
        __isset.RankMax = true;
        this._RankMax = value;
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

    private Isset __isset;
    private struct Isset
    {
      public bool RankMin;
      public bool Equipment;
      public bool Furniture;
      public bool Stuff;
      public bool RankMax;
      public bool Coin;
      public bool Crystal;
      public bool Heart;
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
              if (field.Type == TType.I32)
              {
                // Field 1 sets RankMin only when typed I32. An I16 or any other type is skipped,
                // and the previous RankMin is kept.
                RankMin = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List)
              {
                {
                  // Reading field 2 discards any earlier Equipment list and builds a new one from
                  // the header count. A count of 0 yields an empty list that is still flagged.
                  Equipment = new List<RewardItem>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    RewardItem _elem1 = new RewardItem();
                    // Each RewardItem reads its own struct, including its stop marker, before the
                    // next element begins.
                    _elem1.Read(ip);
                    Equipment.Add(_elem1);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.List)
              {
                {
                  Furniture = new List<RewardItem>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    RewardItem _elem2 = new RewardItem();
                    _elem2.Read(ip);
                    Furniture.Add(_elem2);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.List)
              {
                {
                  Stuff = new List<RewardItem>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    RewardItem _elem3 = new RewardItem();
                    _elem3.Read(ip);
                    Stuff.Add(_elem3);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I32)
              {
                // RankMax is read as I32 in the same way as RankMin, and arrives after the lists
                // when the sender writes in ID order.
                RankMax = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I32)
              {
                // Coin must be a single I32. If field 6 arrives shaped as a list, it is skipped as
                // a List type, and Coin stays 0 and unflagged.
                Coin = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.I32)
              {
                Crystal = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.I32)
              {
                Heart = ip.ReadI32();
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
        TStruct struc = new TStruct("RankingReward");
        op.WriteStructBegin(struc);
        // One TField is reused across all eight fields, with its Name, Type and ID replaced each
        // time.
        TField field = new TField();
        // RankMin is written whenever it is flagged, even at 0. With RankMin = 1 and RankMax = 10,
        // the value 1 is written first and 10 follows the lists as field 5.
        if (__isset.RankMin)
        {
          field.Name = "RankMin";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(RankMin);
          op.WriteFieldEnd();
        }
        // The list fields need both the flag and a non-null list. Equipment set to null is flagged
        // but skipped, so the reader sees no field 2.
        if (Equipment != null && __isset.Equipment)
        {
          field.Name = "Equipment";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header gives element type Struct and the current count. Two items give
            // TList(Struct, 2), followed by two nested structs.
            op.WriteListBegin(new TList(TType.Struct, Equipment.Count));
            foreach (RewardItem _iter4 in Equipment)
            {
              _iter4.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Furniture != null && __isset.Furniture)
        {
          field.Name = "Furniture";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Furniture.Count));
            foreach (RewardItem _iter5 in Furniture)
            {
              _iter5.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Stuff != null && __isset.Stuff)
        {
          field.Name = "Stuff";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, Stuff.Count));
            foreach (RewardItem _iter6 in Stuff)
            {
              _iter6.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (__isset.RankMax)
        {
          field.Name = "RankMax";
          field.Type = TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI32(RankMax);
          op.WriteFieldEnd();
        }
        // Coin, Crystal and Heart are written as single I32 values when flagged, so an assigned 0
        // is sent and an unassigned one is omitted.
        if (__isset.Coin)
        {
          field.Name = "Coin";
          field.Type = TType.I32;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI32(Coin);
          op.WriteFieldEnd();
        }
        if (__isset.Crystal)
        {
          field.Name = "Crystal";
          field.Type = TType.I32;
          field.ID = 7;
          op.WriteFieldBegin(field);
          op.WriteI32(Crystal);
          op.WriteFieldEnd();
        }
        if (__isset.Heart)
        {
          field.Name = "Heart";
          field.Type = TType.I32;
          field.ID = 8;
          op.WriteFieldBegin(field);
          op.WriteI32(Heart);
          op.WriteFieldEnd();
        }
        // The stop marker closes the struct, and the reader's loop depends on it to end.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        // Depth is lowered in the finally block, so it is restored even if a nested RewardItem
        // Write throws.
        op.DecrementRecursionDepth();
      }
    }
  }
}
