/*
 * Holds a result code plus ten optional lists of change records and serializes them as Thrift
 * fields 1 through 11. Each property setter marks its field in the private Isset struct. Write
 * sends only marked fields, and sends lists only when they are also non-null. Read rebuilds each
 * list from the stream and assigns it through the setter, so the flags match what was received.
 * Each element reads and writes itself through its own Read and Write, and unknown or mistyped
 * fields are skipped rather than rejected.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class RaftCloseAck : AckBase, TBase
  {
    /// <summary>
    /// Held as a RaftResult but carried on the wire as a 32-bit integer, cast in both Read and
    /// Write.
    /// </summary>
    private RaftResult _Result;
    /// <summary>
    /// All ten list fields start null and are only ever assigned through their setters, so a
    /// non-null list always has its flag set.
    /// </summary>
    private List<BingoChangeBase> _BingoChangeList;
    private List<RaftChangeBase> _RaftChangeList;
    private List<AvatarLevelChangeBase> _LevelChangeList;
    private List<AvatarMoneyChangeBase> _MoneyChangeList;
    private List<TicketChangeBase> _TicketChangeList;
    private List<FameChangeBase> _FameChangeList;
    private List<MainQuestChangeBase> _MainQuestChangeList;
    private List<AchievementChangeBase> _AchievementChangeList;
    private List<GoalItemEventChangeBase> _GoalItemEventChangeList;
    private List<GoalAchieveEventChangeBase> _GoalAchieveEventChangeList;

    /// <summary>
    /// Any assignment marks Result for writing, even the enum's default value, and no member here
    /// clears the flag again.
    /// </summary>
    public RaftResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        __isset.Result = true;
        this._Result = value;
      }
    }

    /// <summary>
    /// Assigning null still sets the flag, but Write also tests for null, so a null list is just
    /// left out of the output.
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

    public List<AvatarLevelChangeBase> LevelChangeList
    {
      get
      {
        return _LevelChangeList;
      }
      set
      {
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

    public List<FameChangeBase> FameChangeList
    {
      get
      {
        return _FameChangeList;
      }
      set
      {
        __isset.FameChangeList = true;
        this._FameChangeList = value;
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

    public List<AchievementChangeBase> AchievementChangeList
    {
      get
      {
        return _AchievementChangeList;
      }
      set
      {
        __isset.AchievementChangeList = true;
        this._AchievementChangeList = value;
      }
    }

    public List<GoalItemEventChangeBase> GoalItemEventChangeList
    {
      get
      {
        return _GoalItemEventChangeList;
      }
      set
      {
        __isset.GoalItemEventChangeList = true;
        this._GoalItemEventChangeList = value;
      }
    }

    public List<GoalAchieveEventChangeBase> GoalAchieveEventChangeList
    {
      get
      {
        return _GoalAchieveEventChangeList;
      }
      set
      {
        __isset.GoalAchieveEventChangeList = true;
        this._GoalAchieveEventChangeList = value;
      }
    }

    /// <summary>
    /// The flags start all false in each new instance because Isset is a struct held by value, so a
    /// fresh ack writes nothing but the Stop marker.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool BingoChangeList;
      public bool RaftChangeList;
      public bool LevelChangeList;
      public bool MoneyChangeList;
      public bool TicketChangeList;
      public bool FameChangeList;
      public bool MainQuestChangeList;
      public bool AchievementChangeList;
      public bool GoalItemEventChangeList;
      public bool GoalAchieveEventChangeList;
    }

    /// <summary>
    /// Reads fields until the Stop marker, in whatever order they arrive. If an ID appears twice,
    /// the later value wins, and a repeated list replaces the earlier one instead of adding to it.
    /// </summary>
    public void Read(TProtocol ip)
    {
      // The protocol's depth counter limits how deeply nested structs may be read, and the finally
      // block pairs every increment with a decrement even when a read throws partway.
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
              // A matching ID with the wrong wire type is skipped whole, so Result stays
              // unassigned instead of misreading bytes.
              if (field.Type == TType.I32)
              {
                // The cast accepts any 32-bit value, including numbers that match no named
                // RaftResult member.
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
                  // The list is created before the header is read, so a zero-length list on the
                  // wire still yields an empty, non-null list with its flag set, which Write will
                  // send back as an empty list.
                  BingoChangeList = new List<BingoChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // The loop runs exactly the count given in the list header. Each element struct
                  // consumes its own bytes up to its Stop marker, so after the loop the stream
                  // sits at the list end that ReadListEnd expects.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    BingoChangeBase _elem1 = new BingoChangeBase();
                    // Each element's Read raises the recursion depth again, so nesting inside
                    // change records counts toward the same limit.
                    _elem1.Read(ip);
                    BingoChangeList.Add(_elem1);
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
                  // Cases 3 through 11 repeat the case 2 pattern, each with its own field ID and
                  // element type. If the element type were swapped, the wrong struct's Read would
                  // consume the bytes.
                  RaftChangeList = new List<RaftChangeBase>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    RaftChangeBase _elem2 = new RaftChangeBase();
                    _elem2.Read(ip);
                    RaftChangeList.Add(_elem2);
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
                  LevelChangeList = new List<AvatarLevelChangeBase>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    AvatarLevelChangeBase _elem3 = new AvatarLevelChangeBase();
                    _elem3.Read(ip);
                    LevelChangeList.Add(_elem3);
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
                  MoneyChangeList = new List<AvatarMoneyChangeBase>();
                  TList _list4 = ip.ReadListBegin();
                  for (int _i4 = 0; _i4 < _list4.Count; ++_i4)
                  {
                    AvatarMoneyChangeBase _elem4 = new AvatarMoneyChangeBase();
                    _elem4.Read(ip);
                    MoneyChangeList.Add(_elem4);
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
                  FameChangeList = new List<FameChangeBase>();
                  TList _list6 = ip.ReadListBegin();
                  for (int _i6 = 0; _i6 < _list6.Count; ++_i6)
                  {
                    FameChangeBase _elem6 = new FameChangeBase();
                    _elem6.Read(ip);
                    FameChangeList.Add(_elem6);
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
                  MainQuestChangeList = new List<MainQuestChangeBase>();
                  TList _list7 = ip.ReadListBegin();
                  for (int _i7 = 0; _i7 < _list7.Count; ++_i7)
                  {
                    MainQuestChangeBase _elem7 = new MainQuestChangeBase();
                    _elem7.Read(ip);
                    MainQuestChangeList.Add(_elem7);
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
                  AchievementChangeList = new List<AchievementChangeBase>();
                  TList _list8 = ip.ReadListBegin();
                  for (int _i8 = 0; _i8 < _list8.Count; ++_i8)
                  {
                    AchievementChangeBase _elem8 = new AchievementChangeBase();
                    _elem8.Read(ip);
                    AchievementChangeList.Add(_elem8);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 10:
              if (field.Type == TType.List)
              {
                {
                  GoalItemEventChangeList = new List<GoalItemEventChangeBase>();
                  TList _list9 = ip.ReadListBegin();
                  for (int _i9 = 0; _i9 < _list9.Count; ++_i9)
                  {
                    GoalItemEventChangeBase _elem9 = new GoalItemEventChangeBase();
                    _elem9.Read(ip);
                    GoalItemEventChangeList.Add(_elem9);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 11:
              if (field.Type == TType.List)
              {
                {
                  GoalAchieveEventChangeList = new List<GoalAchieveEventChangeBase>();
                  TList _list10 = ip.ReadListBegin();
                  for (int _i10 = 0; _i10 < _list10.Count; ++_i10)
                  {
                    GoalAchieveEventChangeBase _elem10 = new GoalAchieveEventChangeBase();
                    _elem10.Read(ip);
                    GoalAchieveEventChangeList.Add(_elem10);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are skipped whole, including any nested structs or lists, so a sender
            // with extra fields can still be read.
            default:
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // ReadFieldEnd runs for matched, mistyped and unknown fields alike, keeping each loop
          // pass balanced with its ReadFieldBegin.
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
    /// Writes fields in fixed ID order from 1 to 11, whatever order they were assigned in, then the
    /// Stop marker.
    /// </summary>
    public void Write(TProtocol op)
    {
      // This mirrors Read: nested element writes count toward the same depth limit, and the
      // finally block restores the counter on failure.
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("RaftCloseAck");
        op.WriteStructBegin(struc);
        // One TField is reused for every field. Its name, type and ID are overwritten before each
        // WriteFieldBegin, so all three must be set in every block.
        TField field = new TField();
        // Result is a value type and needs no null test; it is written whenever it has been
        // assigned.
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // For example, a Result assigned from the number 2 by Read is written back as the
          // integer 2.
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // The null test keeps a null assignment, which still sets the flag, from reaching Count
        // and throwing.
        if (BingoChangeList != null && __isset.BingoChangeList)
        {
          field.Name = "BingoChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header gives the Struct element type and the count taken now. For example, a
            // list of three entries writes a header of Struct with 3, then three nested structs,
            // matching the loop Read uses.
            op.WriteListBegin(new TList(TType.Struct, BingoChangeList.Count));
            // The list must not change while it is written, because the header already holds the
            // count and enumerating a List throws if it is modified.
            foreach (BingoChangeBase _iter11 in BingoChangeList)
            {
              _iter11.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Fields 3 through 11 below follow the same rules as field 2: flag and null test, a Struct
        // list header with the current count, then each element's own Write.
        if (RaftChangeList != null && __isset.RaftChangeList)
        {
          field.Name = "RaftChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, RaftChangeList.Count));
            foreach (RaftChangeBase _iter12 in RaftChangeList)
            {
              _iter12.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // LevelChangeList is sent under ID 4 with AvatarLevelChangeBase elements, and Read must
        // use the same ID and type to rebuild it.
        if (LevelChangeList != null && __isset.LevelChangeList)
        {
          field.Name = "LevelChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, LevelChangeList.Count));
            foreach (AvatarLevelChangeBase _iter13 in LevelChangeList)
            {
              _iter13.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // MoneyChangeList is ID 5 with AvatarMoneyChangeBase elements, the same pairing that case
        // 5 in Read expects.
        if (MoneyChangeList != null && __isset.MoneyChangeList)
        {
          field.Name = "MoneyChangeList";
          field.Type = TType.List;
          field.ID = 5;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
            foreach (AvatarMoneyChangeBase _iter14 in MoneyChangeList)
            {
              _iter14.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (TicketChangeList != null && __isset.TicketChangeList)
        {
          field.Name = "TicketChangeList";
          field.Type = TType.List;
          field.ID = 6;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, TicketChangeList.Count));
            foreach (TicketChangeBase _iter15 in TicketChangeList)
            {
              _iter15.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (FameChangeList != null && __isset.FameChangeList)
        {
          field.Name = "FameChangeList";
          field.Type = TType.List;
          field.ID = 7;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FameChangeList.Count));
            foreach (FameChangeBase _iter16 in FameChangeList)
            {
              _iter16.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (MainQuestChangeList != null && __isset.MainQuestChangeList)
        {
          field.Name = "MainQuestChangeList";
          field.Type = TType.List;
          field.ID = 8;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MainQuestChangeList.Count));
            foreach (MainQuestChangeBase _iter17 in MainQuestChangeList)
            {
              _iter17.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (AchievementChangeList != null && __isset.AchievementChangeList)
        {
          field.Name = "AchievementChangeList";
          field.Type = TType.List;
          field.ID = 9;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, AchievementChangeList.Count));
            foreach (AchievementChangeBase _iter18 in AchievementChangeList)
            {
              _iter18.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (GoalItemEventChangeList != null && __isset.GoalItemEventChangeList)
        {
          field.Name = "GoalItemEventChangeList";
          field.Type = TType.List;
          field.ID = 10;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, GoalItemEventChangeList.Count));
            foreach (GoalItemEventChangeBase _iter19 in GoalItemEventChangeList)
            {
              _iter19.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // GoalAchieveEventChangeList is the last optional field, ID 11, and an empty list is still
        // written when assigned.
        if (GoalAchieveEventChangeList != null && __isset.GoalAchieveEventChangeList)
        {
          field.Name = "GoalAchieveEventChangeList";
          field.Type = TType.List;
          field.ID = 11;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, GoalAchieveEventChangeList.Count));
            foreach (GoalAchieveEventChangeBase _iter20 in GoalAchieveEventChangeList)
            {
              _iter20.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The Stop marker ends the struct. Without it, Read's loop would go on treating the
        // following bytes as more fields.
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
