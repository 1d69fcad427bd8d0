/*
 * Carries the server's answer to a road-shop sell request: a result code plus up to five optional
 * lists of change records for the road shop, bingo, barn, silo and main quests. It moves that data
 * to and from a Thrift protocol. Every property setter raises a matching flag in the private Isset
 * struct, and Write checks those flags, so only values that were assigned or read go on the wire.
 * Read walks fields in whatever order they arrive, matching on field ID and wire type, and each
 * list element reads its own nested struct.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class RoadShopItemTradeSellAck : AckBase, TBase
  {
    /// <summary>
    /// Keeps the enum's zero value until Result is assigned or read, and Write sends it only once
    /// the matching Isset flag is raised.
    /// </summary>
    private RoadShopResult _Result;
    private List<RoadShopChangeBase> _RoadShopChangeList;
    private List<BingoChangeBase> _BingoChangeList;
    private List<BarnChangeBase> _BarnChangeList;
    private List<SiloChangeBase> _SiloChangeList;
    private List<MainQuestChangeBase> _MainQuestChangeList;
    /// <summary>
    /// Tracks which properties have been assigned; as a struct its flags all start false, so a
    /// fresh instance writes no fields at all.
    /// </summary>
    private Isset __isset;

    public RoadShopItemTradeSellAck()
    {
    }

    /// <summary>
    /// 노점 판매 Request 결과
    /// </summary>
    public RoadShopResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        // The flag is raised on any assignment, so even the enum's zero value marks Result for
        // writing.
        __isset.Result = true;
        this._Result = value;
      }
    }

    /// <summary>
    /// 변경내역이 없는 경우 생략
    /// </summary>
    public List<RoadShopChangeBase> RoadShopChangeList
    {
      get
      {
        return _RoadShopChangeList;
      }
      set
      {
        // Assigning null still raises the flag; Write separately tests for null and for an empty
        // list, so neither reaches the wire.
        __isset.RoadShopChangeList = true;
        this._RoadShopChangeList = value;
      }
    }

    /// <summary>
    /// 빙고 변경내역이 없는 경우 생략
    /// </summary>
    public List<BingoChangeBase> BingoChangeList
    {
      get
      {
        return _BingoChangeList;
      }
      set
      {
        __isset.BingoChangeList = true;
        this._BingoChangeList = value;
      }
    }

    /// <summary>
    /// 축사 변경내역
    /// </summary>
    public List<BarnChangeBase> BarnChangeList
    {
      get
      {
        return _BarnChangeList;
      }
      set
      {
        __isset.BarnChangeList = true;
        this._BarnChangeList = value;
      }
    }

    /// <summary>
    /// 창고 변경사항
    /// </summary>
    public List<SiloChangeBase> SiloChangeList
    {
      get
      {
        return _SiloChangeList;
      }
      set
      {
        __isset.SiloChangeList = true;
        this._SiloChangeList = value;
      }
    }

    /// <summary>
    /// 변경사항이 없는 경우 생략
    /// </summary>
    public List<MainQuestChangeBase> MainQuestChangeList
    {
      get
      {
        return _MainQuestChangeList;
      }
      set
      {
        __isset.MainQuestChangeList = true;
        this._MainQuestChangeList = value;
      }
    }

    public void Read (TProtocol ip)
    {
      // Raised before any reading and lowered in the finally block, so the protocol's nesting
      // count returns to its prior value even when a read throws part-way through.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        // Fields may arrive in any order and the loop ends only at a Stop marker; a field ID seen
        // twice is applied twice, with the later value replacing the earlier one.
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // The ID alone is not enough: a field 1 sent with any type other than I32 is
              // skipped, leaving Result unset and unflagged.
              if (field.Type == TType.I32) {
                // The cast does not check the number against RoadShopResult's named members, so an
                // unknown code is kept as a bare enum value.
                Result = (RoadShopResult)ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.List) {
                {
                  // A fresh list replaces any earlier one before elements are added, so a repeated
                  // field 2 keeps only its last contents.
                  RoadShopChangeList = new List<RoadShopChangeBase>();
                  TList _list10 = ip.ReadListBegin();
                  // The element count comes from the list header: for a header of 3, the loop
                  // reads exactly three RoadShopChangeBase structs before ReadListEnd.
                  for( int _i11 = 0; _i11 < _list10.Count; ++_i11)
                  {
                    RoadShopChangeBase _elem12 = new RoadShopChangeBase();
                    // Each element consumes its own nested struct from the same protocol, which
                    // moves the stream past it before the next element.
                    _elem12.Read(ip);
                    RoadShopChangeList.Add(_elem12);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.List) {
                {
                  BingoChangeList = new List<BingoChangeBase>();
                  TList _list13 = ip.ReadListBegin();
                  for( int _i14 = 0; _i14 < _list13.Count; ++_i14)
                  {
                    BingoChangeBase _elem15 = new BingoChangeBase();
                    _elem15.Read(ip);
                    BingoChangeList.Add(_elem15);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.List) {
                {
                  BarnChangeList = new List<BarnChangeBase>();
                  TList _list16 = ip.ReadListBegin();
                  for( int _i17 = 0; _i17 < _list16.Count; ++_i17)
                  {
                    BarnChangeBase _elem18 = new BarnChangeBase();
                    _elem18.Read(ip);
                    BarnChangeList.Add(_elem18);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.List) {
                {
                  SiloChangeList = new List<SiloChangeBase>();
                  TList _list19 = ip.ReadListBegin();
                  for( int _i20 = 0; _i20 < _list19.Count; ++_i20)
                  {
                    SiloChangeBase _elem21 = new SiloChangeBase();
                    _elem21.Read(ip);
                    SiloChangeList.Add(_elem21);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.List) {
                {
                  MainQuestChangeList = new List<MainQuestChangeBase>();
                  TList _list22 = ip.ReadListBegin();
                  for( int _i23 = 0; _i23 < _list22.Count; ++_i23)
                  {
                    MainQuestChangeBase _elem24 = new MainQuestChangeBase();
                    _elem24.Read(ip);
                    MainQuestChangeList.Add(_elem24);
                  }
                  ip.ReadListEnd();
                }
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs, such as a field 7 from a newer peer, are skipped by their type, so the
            // rest of the struct still parses.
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
      // Mirrors Read: the depth counter is raised before writing and restored in finally.
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("RoadShopItemTradeSellAck");
        op.WriteStructBegin(struc);
        // One TField is reused for every field; each block overwrites its name, type and ID before
        // WriteFieldBegin.
        TField field = new TField();
        // Result is sent whenever its flag is set, even when its value is the enum's zero.
        if (__isset.Result) {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // A list is written only when it was assigned, is non-null and holds at least one item; an
        // assigned empty list is dropped, so the receiver sees RoadShopChangeList as null rather
        // than empty.
        if (RoadShopChangeList != null && __isset.RoadShopChangeList && RoadShopChangeList.Count != 0) {
          field.Name = "RoadShopChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header declares Struct elements and the current count, and the loop writes
            // exactly that many, so the reader's count-driven loop stays in step.
            op.WriteListBegin(new TList(TType.Struct, RoadShopChangeList.Count));
            foreach (RoadShopChangeBase _iter25 in RoadShopChangeList)
            {
              _iter25.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (BingoChangeList != null && __isset.BingoChangeList && BingoChangeList.Count != 0) {
          field.Name = "BingoChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, BingoChangeList.Count));
            foreach (BingoChangeBase _iter26 in BingoChangeList)
            {
              _iter26.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (BarnChangeList != null && __isset.BarnChangeList && BarnChangeList.Count != 0) {
          field.Name = "BarnChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
            foreach (BarnChangeBase _iter27 in BarnChangeList)
            {
              _iter27.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (SiloChangeList != null && __isset.SiloChangeList && SiloChangeList.Count != 0) {
          field.Name = "SiloChangeList";
          field.Type = TType.List;
          field.ID = 5;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, SiloChangeList.Count));
            foreach (SiloChangeBase _iter28 in SiloChangeList)
            {
              _iter28.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (MainQuestChangeList != null && __isset.MainQuestChangeList && MainQuestChangeList.Count != 0) {
          field.Name = "MainQuestChangeList";
          field.Type = TType.List;
          field.ID = 6;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MainQuestChangeList.Count));
            foreach (MainQuestChangeBase _iter29 in MainQuestChangeList)
            {
              _iter29.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The Stop marker is what ends the reader's loop; without it, Read would take the next
        // bytes as another field header.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Holds one flag per property; only the setters raise them and nothing here clears them.
    /// </summary>
    private struct Isset {
      public bool Result;
      public bool RoadShopChangeList;
      public bool BingoChangeList;
      public bool BarnChangeList;
      public bool SiloChangeList;
      public bool MainQuestChangeList;
    }
  }

}
