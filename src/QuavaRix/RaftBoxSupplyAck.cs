/*
 * Carries a reply that pairs a RaftResult code with eight optional lists of change records, and
 * converts it to and from a Thrift protocol stream. Field ID 1 is Result and IDs 2 through 9 are
 * the lists in declaration order; Read and Write must keep that mapping in step. Every setter
 * raises its flag in the private Isset struct. Write sends only flagged fields whose value is
 * non-null, and Read fills fields through the same setters, so a decoded object sends again
 * exactly what it received. Fields absent from the stream keep whatever they held before Read.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class RaftBoxSupplyAck : AckBase, TBase
  {
    /// <summary>
    /// Result is a value type, so it reads as the enum's zero value until it is assigned or
    /// decoded; Write still leaves it out until the setter runs.
    /// </summary>
    private RaftResult _Result;
    /// <summary>
    /// Each list stays null until it is assigned or decoded, and a null list is never written even
    /// when its flag is set.
    /// </summary>
    private List<AvatarLevelChangeBase> _LevelChangeList;
    private List<AvatarMoneyChangeBase> _MoneyChangeList;
    private List<BarnChangeBase> _BarnChangeList;
    private List<SiloChangeBase> _SiloChangeList;
    private List<TicketChangeBase> _TicketChangeList;
    private List<BingoChangeBase> _BingoChangeList;
    private List<RaftChangeBase> _RaftChangeList;
    private List<MainQuestChangeBase> _MainQuestChangeList;

    public RaftResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        // Setting Result to the value it already holds still marks it present, which changes what
        // Write emits.
        __isset.Result = true;
        this._Result = value;
      }
    }

    public List<AvatarLevelChangeBase> LevelChangeList
    {
      get
      {
        return _LevelChangeList;
      }
      set
      {
        // The setter stores the caller's list reference itself, so later changes to that list show
        // up in the next Write.
        __isset.LevelChangeList = true;
        this._LevelChangeList = value;
      }
    }

    public List<AvatarMoneyChangeBase> MoneyChangeList
    {
      get
      {
        return _MoneyChangeList;
      }
      set
      {
        __isset.MoneyChangeList = true;
        this._MoneyChangeList = value;
      }
    }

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

    public List<TicketChangeBase> TicketChangeList
    {
      get
      {
        return _TicketChangeList;
      }
      set
      {
        __isset.TicketChangeList = true;
        this._TicketChangeList = value;
      }
    }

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

    public List<RaftChangeBase> RaftChangeList
    {
      get
      {
        return _RaftChangeList;
      }
      set
      {
        __isset.RaftChangeList = true;
        this._RaftChangeList = value;
      }
    }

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

    /// <summary>
    /// There is one flag per field; all start false, so a fresh instance writes only the Stop
    /// marker.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool LevelChangeList;
      public bool MoneyChangeList;
      public bool BarnChangeList;
      public bool SiloChangeList;
      public bool TicketChangeList;
      public bool BingoChangeList;
      public bool RaftChangeList;
      public bool MainQuestChangeList;
    }

    public void Read(TProtocol ip)
    {
      // The depth is raised before any read and lowered in finally, so the protocol's counter
      // returns to its prior value whether the nested element reads succeed or throw.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          // Fields may arrive in any order and in any subset; the loop dispatches on ID until the
          // Stop marker rather than expecting a fixed sequence.
          field = ip.ReadFieldBegin();
          if (field.Type == TType.Stop)
          {
            break;
          }
          switch (field.ID)
          {
            case 1:
              // Both the wire type and the ID are checked; a Result sent as, say, I16 falls to
              // Skip and leaves Result unset.
              if (field.Type == TType.I32)
              {
                // The enum cast keeps any int, even one not defined in RaftResult, so code
                // comparing Result can meet undefined values.
                Result = (RaftResult)ip.ReadI32();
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
                  // Assigning through the property flags the field before any element is read, so
                  // a list whose read fails part way stays flagged and partly filled.
                  LevelChangeList = new List<AvatarLevelChangeBase>();
                  // The header's Count bounds the loop: a count of 2 builds two
                  // AvatarLevelChangeBase objects in stream order, and each reads its own nested
                  // struct.
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    AvatarLevelChangeBase _elem1 = new AvatarLevelChangeBase();
                    _elem1.Read(ip);
                    LevelChangeList.Add(_elem1);
                  }
                  // ReadListEnd must follow the last element so the protocol stays aligned for the
                  // next field header.
                  ip.ReadListEnd();
                }
              }
              else
              {
                // Skip consumes the whole value of the unexpected type, including nested lists or
                // structs, so the loop resumes at the next field header.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.List)
              {
                {
                  // This follows the same pattern as field 2: a duplicate field 3 later in the
                  // stream would replace this list rather than append to it.
                  MoneyChangeList = new List<AvatarMoneyChangeBase>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    AvatarMoneyChangeBase _elem2 = new AvatarMoneyChangeBase();
                    _elem2.Read(ip);
                    MoneyChangeList.Add(_elem2);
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
                  // Barn changes use ID 4, and each element decodes itself with
                  // BarnChangeBase.Read, so the element type must match what the peer wrote.
                  BarnChangeList = new List<BarnChangeBase>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    BarnChangeBase _elem3 = new BarnChangeBase();
                    _elem3.Read(ip);
                    BarnChangeList.Add(_elem3);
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
                  // An empty list on the wire (count 0) still yields a non-null, empty
                  // SiloChangeList, which Write would send back as a zero-length list.
                  SiloChangeList = new List<SiloChangeBase>();
                  TList _list4 = ip.ReadListBegin();
                  for (int _i4 = 0; _i4 < _list4.Count; ++_i4)
                  {
                    SiloChangeBase _elem4 = new SiloChangeBase();
                    _elem4.Read(ip);
                    SiloChangeList.Add(_elem4);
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
                  TicketChangeList = new List<TicketChangeBase>();
                  TList _list5 = ip.ReadListBegin();
                  for (int _i5 = 0; _i5 < _list5.Count; ++_i5)
                  {
                    TicketChangeBase _elem5 = new TicketChangeBase();
                    _elem5.Read(ip);
                    TicketChangeList.Add(_elem5);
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
                  // ID 7 here carries bingo changes, while RaftBoxSupplyHelpAck uses 7 for fame
                  // changes, so the two classes' streams are not interchangeable from ID 7 onward.
                  BingoChangeList = new List<BingoChangeBase>();
                  TList _list6 = ip.ReadListBegin();
                  for (int _i6 = 0; _i6 < _list6.Count; ++_i6)
                  {
                    BingoChangeBase _elem6 = new BingoChangeBase();
                    _elem6.Read(ip);
                    BingoChangeList.Add(_elem6);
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
                  // Raft changes sit at ID 8 here, one lower than in RaftBoxSupplyHelpAck.
                  RaftChangeList = new List<RaftChangeBase>();
                  TList _list7 = ip.ReadListBegin();
                  for (int _i7 = 0; _i7 < _list7.Count; ++_i7)
                  {
                    RaftChangeBase _elem7 = new RaftChangeBase();
                    _elem7.Read(ip);
                    RaftChangeList.Add(_elem7);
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
                  MainQuestChangeList = new List<MainQuestChangeBase>();
                  TList _list8 = ip.ReadListBegin();
                  for (int _i8 = 0; _i8 < _list8.Count; ++_i8)
                  {
                    MainQuestChangeBase _elem8 = new MainQuestChangeBase();
                    _elem8.Read(ip);
                    MainQuestChangeList.Add(_elem8);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are skipped, so this class can still read a peer that sends extra
            // fields.
            default:
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // This is called for every field, including skipped ones, to keep the protocol framing
          // balanced.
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
      // Mirrors Read: the depth raised here covers the nested Write calls of every list element.
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("RaftBoxSupplyAck");
        op.WriteStructBegin(struc);
        // One TField is reused for every field, with its Name, Type and ID overwritten before each
        // WriteFieldBegin.
        TField field = new TField();
        // Result is a value type, so only the flag decides: an unset Result is left out instead of
        // being sent as the zero value.
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // A list assigned null keeps its flag but is dropped here, so the reader sees the field as
        // absent rather than empty.
        if (LevelChangeList != null && __isset.LevelChangeList)
        {
          field.Name = "LevelChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The count is taken before iterating; for example, 4 level changes give a header of 4
            // followed by four nested structs, which Read's loop consumes exactly.
            op.WriteListBegin(new TList(TType.Struct, LevelChangeList.Count));
            foreach (AvatarLevelChangeBase _iter9 in LevelChangeList)
            {
              _iter9.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (MoneyChangeList != null && __isset.MoneyChangeList)
        {
          field.Name = "MoneyChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
            foreach (AvatarMoneyChangeBase _iter10 in MoneyChangeList)
            {
              _iter10.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (BarnChangeList != null && __isset.BarnChangeList)
        {
          field.Name = "BarnChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
            foreach (BarnChangeBase _iter11 in BarnChangeList)
            {
              _iter11.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (SiloChangeList != null && __isset.SiloChangeList)
        {
          field.Name = "SiloChangeList";
          field.Type = TType.List;
          field.ID = 5;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, SiloChangeList.Count));
            foreach (SiloChangeBase _iter12 in SiloChangeList)
            {
              _iter12.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Ticket changes use ID 6 in both this class and RaftBoxSupplyHelpAck; the IDs differ from
        // 7 onward.
        if (TicketChangeList != null && __isset.TicketChangeList)
        {
          field.Name = "TicketChangeList";
          field.Type = TType.List;
          field.ID = 6;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, TicketChangeList.Count));
            foreach (TicketChangeBase _iter13 in TicketChangeList)
            {
              _iter13.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (BingoChangeList != null && __isset.BingoChangeList)
        {
          field.Name = "BingoChangeList";
          field.Type = TType.List;
          field.ID = 7;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, BingoChangeList.Count));
            foreach (BingoChangeBase _iter14 in BingoChangeList)
            {
              _iter14.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // ID 8 must match the case 8 branch in Read; renumbering one side alone would send raft
        // changes into another case or into Skip.
        if (RaftChangeList != null && __isset.RaftChangeList)
        {
          field.Name = "RaftChangeList";
          field.Type = TType.List;
          field.ID = 8;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, RaftChangeList.Count));
            foreach (RaftChangeBase _iter15 in RaftChangeList)
            {
              _iter15.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Main quest changes close the struct at ID 9, the highest ID that Read recognises here.
        if (MainQuestChangeList != null && __isset.MainQuestChangeList)
        {
          field.Name = "MainQuestChangeList";
          field.Type = TType.List;
          field.ID = 9;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MainQuestChangeList.Count));
            foreach (MainQuestChangeBase _iter16 in MainQuestChangeList)
            {
              _iter16.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The Stop marker is what ends Read's loop; without it, a reader would take the following
        // bytes as another field header.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        // Restores the depth counter raised at the start of Write, whether or not an element's
        // Write threw.
        op.DecrementRecursionDepth();
      }
    }
  }
}
