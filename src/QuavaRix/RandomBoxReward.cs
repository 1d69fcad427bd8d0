/*
 * Bundles nine reward lists for Thrift transport. Fields 1–5 (Equipment, Artifact, Furniture,
 * Stuff, Ticket) are lists of RewardItem structs that serialize themselves. Fields 6–9 (Coin,
 * Crystal, Exp, Heart) are plain lists of 32-bit integers. Each setter flags its field. Write
 * sends a list only when it is both flagged and non-null, going in ID order 1 to 9. Read rebuilds
 * every list it finds through the setters.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class RandomBoxReward : TBase
  {
    /// <summary>
    /// The five RewardItem lists share one shape. Each is a Thrift list whose header type is
    /// Struct, and each element reads and writes its own fields.
    /// </summary>
    private List<RewardItem> _EquipmentReward;
    private List<RewardItem> _ArtifactReward;
    private List<RewardItem> _FurnitureReward;
    private List<RewardItem> _StuffReward;
    private List<RewardItem> _TicketReward;
    /// <summary>
    /// The four int lists hold one 32-bit value per element. Coin = [100, 50], for example, is
    /// written as a List field whose header is (I32, 2), followed by 100 and then 50.
    /// </summary>
    private List<int> _Coin;
    private List<int> _Crystal;
    private List<int> _Exp;
    private List<int> _Heart;

    public List<RewardItem> EquipmentReward
    {
      get
      {
        return _EquipmentReward;
      }
      set
      {
        __isset.EquipmentReward = true;
        this._EquipmentReward = value;
      }
    }

    public List<RewardItem> ArtifactReward
    {
      get
      {
        return _ArtifactReward;
      }
      set
      {
        __isset.ArtifactReward = true;
        this._ArtifactReward = value;
      }
    }

    public List<RewardItem> FurnitureReward
    {
      get
      {
        return _FurnitureReward;
      }
      set
      {
        __isset.FurnitureReward = true;
        this._FurnitureReward = value;
      }
    }

    public List<RewardItem> StuffReward
    {
      get
      {
        return _StuffReward;
      }
      set
      {
        __isset.StuffReward = true;
        this._StuffReward = value;
      }
    }

    public List<RewardItem> TicketReward
    {
      get
      {
        return _TicketReward;
      }
      set
      {
        __isset.TicketReward = true;
        this._TicketReward = value;
      }
    }

    public List<int> Coin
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

    public List<int> Crystal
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

    public List<int> Exp
    {
      get
      {
        return _Exp;
      }
      set
      {
        __isset.Exp = true;
        this._Exp = value;
      }
    }

    public List<int> Heart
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

    /// <summary>
    /// There is one flag per list. A flag stays false until its property is assigned, either
    /// directly or by Read, and nothing here ever resets it to false.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool EquipmentReward;
      public bool ArtifactReward;
      public bool FurnitureReward;
      public bool StuffReward;
      public bool TicketReward;
      public bool Coin;
      public bool Crystal;
      public bool Exp;
      public bool Heart;
    }

    public void Read(TProtocol ip)
    {
      // This is raised once for the reward itself. Each RewardItem raises it again inside its own
      // Read, so nesting depth is counted per level.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          // Fields may arrive in any order and any subset. Read dispatches on ID rather than
          // position, so fields 9 then 1 are read just as well as 1 then 9.
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
          {
            break;
          }
          switch (field.ID)
          {
            case 1:
              // The wire type must be List before any list is read. Field 1 sent as a single
              // struct or an integer is skipped whole, and EquipmentReward keeps its earlier value
              // and flag.
              if (field.Type == TType.List)
              {
                {
                  // A new list is assigned before any element is read. If an element's Read
                  // throws, EquipmentReward is left flagged and holding only the elements read so
                  // far.
                  EquipmentReward = new List<RewardItem>();
                  TList _list1 = ip.ReadListBegin();
                  // The loop count comes from the list header. A header count of 2, for example,
                  // reads exactly two RewardItem structs, and the element type in the header is
                  // not compared with Struct here.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    RewardItem _elem1 = new RewardItem();
                    _elem1.Read(ip);
                    EquipmentReward.Add(_elem1);
                  }
                  ip.ReadListEnd();
                }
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
                  ArtifactReward = new List<RewardItem>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    RewardItem _elem2 = new RewardItem();
                    _elem2.Read(ip);
                    ArtifactReward.Add(_elem2);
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
                  // Fields 2–5 repeat field 1's pattern for their own lists. Each read of a field
                  // replaces that list, so a duplicate field ID keeps only the last copy.
                  FurnitureReward = new List<RewardItem>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    RewardItem _elem3 = new RewardItem();
                    _elem3.Read(ip);
                    FurnitureReward.Add(_elem3);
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
                  StuffReward = new List<RewardItem>();
                  TList _list4 = ip.ReadListBegin();
                  for (int _i4 = 0; _i4 < _list4.Count; ++_i4)
                  {
                    RewardItem _elem4 = new RewardItem();
                    _elem4.Read(ip);
                    StuffReward.Add(_elem4);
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
              if (field.Type == TType.List)
              {
                {
                  TicketReward = new List<RewardItem>();
                  TList _list5 = ip.ReadListBegin();
                  for (int _i5 = 0; _i5 < _list5.Count; ++_i5)
                  {
                    RewardItem _elem5 = new RewardItem();
                    _elem5.Read(ip);
                    TicketReward.Add(_elem5);
                  }
                  ip.ReadListEnd();
                }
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
                  // From field 6 on, elements are raw I32 values read directly from the protocol,
                  // with no per-element struct or extra recursion depth.
                  Coin = new List<int>();
                  TList _list6 = ip.ReadListBegin();
                  for (int _i6 = 0; _i6 < _list6.Count; ++_i6)
                  {
                    // Each int is read in header order and appended, so the list keeps the
                    // sender's order. A header of (I32, 3) with 5, 5, 7 gives [5, 5, 7], and
                    // duplicates are kept.
                    int _elem6 = ip.ReadI32();
                    Coin.Add(_elem6);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              if (field.Type == TType.List)
              {
                {
                  Crystal = new List<int>();
                  TList _list7 = ip.ReadListBegin();
                  for (int _i7 = 0; _i7 < _list7.Count; ++_i7)
                  {
                    int _elem7 = ip.ReadI32();
                    Crystal.Add(_elem7);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 8:
              if (field.Type == TType.List)
              {
                {
                  Exp = new List<int>();
                  TList _list8 = ip.ReadListBegin();
                  for (int _i8 = 0; _i8 < _list8.Count; ++_i8)
                  {
                    int _elem8 = ip.ReadI32();
                    Exp.Add(_elem8);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 9:
              if (field.Type == TType.List)
              {
                {
                  // Heart is the last field ID. A count of 0 leaves an empty, flagged list, which
                  // Write then sends back as an empty list rather than omitting it.
                  Heart = new List<int>();
                  TList _list9 = ip.ReadListBegin();
                  for (int _i9 = 0; _i9 < _list9.Count; ++_i9)
                  {
                    int _elem9 = ip.ReadI32();
                    Heart.Add(_elem9);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // IDs above 9 or below 1 are skipped by their declared type, which keeps the stream
            // aligned for the next field.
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
        TStruct struc = new TStruct("RandomBoxReward");
        op.WriteStructBegin(struc);
        // One TField is reused for all nine fields, with Name, Type and ID reset before each
        // WriteFieldBegin.
        TField field = new TField();
        // An assigned list that is later set to null is still flagged but is not written, so it
        // will be absent when read back.
        if (EquipmentReward != null && __isset.EquipmentReward)
        {
          field.Name = "EquipmentReward";
          field.Type = TType.List;
          field.ID = 1;
          op.WriteFieldBegin(field);
          {
            // The count in the header is taken from the list at this moment. The list must not
            // change during the foreach, or the enumeration throws.
            op.WriteListBegin(new TList(TType.Struct, EquipmentReward.Count));
            foreach (RewardItem _iter10 in EquipmentReward)
            {
              _iter10.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (ArtifactReward != null && __isset.ArtifactReward)
        {
          field.Name = "ArtifactReward";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, ArtifactReward.Count));
            foreach (RewardItem _iter11 in ArtifactReward)
            {
              _iter11.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (FurnitureReward != null && __isset.FurnitureReward)
        {
          field.Name = "FurnitureReward";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FurnitureReward.Count));
            foreach (RewardItem _iter12 in FurnitureReward)
            {
              _iter12.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (StuffReward != null && __isset.StuffReward)
        {
          field.Name = "StuffReward";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, StuffReward.Count));
            foreach (RewardItem _iter13 in StuffReward)
            {
              _iter13.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (TicketReward != null && __isset.TicketReward)
        {
          field.Name = "TicketReward";
          field.Type = TType.List;
          field.ID = 5;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, TicketReward.Count));
            foreach (RewardItem _iter14 in TicketReward)
            {
              _iter14.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Coin != null && __isset.Coin)
        {
          field.Name = "Coin";
          field.Type = TType.List;
          field.ID = 6;
          op.WriteFieldBegin(field);
          {
            // For fields 6–9 the header's element type is I32 rather than Struct, and each value
            // is written with WriteI32 instead of an element Write.
            op.WriteListBegin(new TList(TType.I32, Coin.Count));
            foreach (int _iter15 in Coin)
            {
              op.WriteI32(_iter15);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Crystal != null && __isset.Crystal)
        {
          field.Name = "Crystal";
          field.Type = TType.List;
          field.ID = 7;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.I32, Crystal.Count));
            foreach (int _iter16 in Crystal)
            {
              op.WriteI32(_iter16);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Exp != null && __isset.Exp)
        {
          field.Name = "Exp";
          field.Type = TType.List;
          field.ID = 8;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.I32, Exp.Count));
            foreach (int _iter17 in Exp)
            {
              op.WriteI32(_iter17);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Heart != null && __isset.Heart)
        {
          field.Name = "Heart";
          field.Type = TType.List;
          field.ID = 9;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.I32, Heart.Count));
            foreach (int _iter18 in Heart)
            {
              op.WriteI32(_iter18);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The stop marker is written last, after all flagged lists, and ends the reader's field
        // loop.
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
