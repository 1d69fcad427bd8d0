/*
 * Holds the response to a level reward collection: a result code plus fifteen optional lists of
 * change records covering level, money, barn, silo, quests, factories, farms, livestock, trees and
 * more, with Thrift Read and Write methods. Every property setter raises its own flag in the
 * private Isset struct. Write consults those flags field by field, emits IDs 1 to 16 in ascending
 * order, and leaves out lists that are unset or null. Read decodes each known ID into a freshly
 * built list through the same setters and skips everything else, so the flags after Read show
 * which fields arrived with the expected type.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class LevelRewardCollectAck : AckBase, TBase
  {
    /// <summary>
    /// This is field 1 on the wire and the only value-type member, so Write sends it whenever its
    /// flag is set, with no null check.
    /// </summary>
    private LevelRewardCollectResult _Result;
    /// <summary>
    /// Fields 2 through 16 follow in declaration order: LevelChangeList is 2, each later list takes
    /// the next ID, and TreeChangeList is 16. Read and Write must keep that mapping identical.
    /// </summary>
    private List<AvatarLevelChangeBase> _LevelChangeList;
    private List<AvatarMoneyChangeBase> _MoneyChangeList;
    private List<BarnChangeBase> _BarnChangeList;
    private List<SiloChangeBase> _SiloChangeList;
    private List<TicketChangeBase> _TicketChangeList;
    private List<FurnitureChangeBase> _FurnitureChangeList;
    private List<ArtifactChangeBase> _ArtifactChangeList;
    private List<MainQuestChangeBase> _MainQuestChangeList;
    private List<SideQuestChangeBase> _SideQuestChangeList;
    private List<GoalItemEventChangeBase> _GoalItemEventChangeList;
    private List<LevelChanceShopChangeBase> _LevelChanceShopChangeList;
    private List<FactoryChangeBase> _FactoryChangeList;
    private List<FarmChangeBase> _FarmChangeList;
    private List<LivestockChangeBase> _LivestockChangeList;
    private List<TreeChangeBase> _TreeChangeList;

    public LevelRewardCollectResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        // Assigning Result, even to the enum's default value, is what makes Write include field 1.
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
        // Setting a list raises its flag even when the value is null; Write then omits the field,
        // but the flag stays raised, since nothing here ever lowers it.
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
        // The list reference is stored as given rather than copied, so changes the caller later
        // makes to it show up when Write runs.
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

    public List<FurnitureChangeBase> FurnitureChangeList
    {
      get
      {
        return _FurnitureChangeList;
      }
      set
      {
        __isset.FurnitureChangeList = true;
        this._FurnitureChangeList = value;
      }
    }

    public List<ArtifactChangeBase> ArtifactChangeList
    {
      get
      {
        return _ArtifactChangeList;
      }
      set
      {
        __isset.ArtifactChangeList = true;
        this._ArtifactChangeList = value;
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

    public List<SideQuestChangeBase> SideQuestChangeList
    {
      get
      {
        return _SideQuestChangeList;
      }
      set
      {
        __isset.SideQuestChangeList = true;
        this._SideQuestChangeList = value;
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

    public List<LevelChanceShopChangeBase> LevelChanceShopChangeList
    {
      get
      {
        return _LevelChanceShopChangeList;
      }
      set
      {
        __isset.LevelChanceShopChangeList = true;
        this._LevelChanceShopChangeList = value;
      }
    }

    public List<FactoryChangeBase> FactoryChangeList
    {
      get
      {
        return _FactoryChangeList;
      }
      set
      {
        __isset.FactoryChangeList = true;
        this._FactoryChangeList = value;
      }
    }

    public List<FarmChangeBase> FarmChangeList
    {
      get
      {
        return _FarmChangeList;
      }
      set
      {
        __isset.FarmChangeList = true;
        this._FarmChangeList = value;
      }
    }

    public List<LivestockChangeBase> LivestockChangeList
    {
      get
      {
        return _LivestockChangeList;
      }
      set
      {
        __isset.LivestockChangeList = true;
        this._LivestockChangeList = value;
      }
    }

    public List<TreeChangeBase> TreeChangeList
    {
      get
      {
        return _TreeChangeList;
      }
      set
      {
        __isset.TreeChangeList = true;
        this._TreeChangeList = value;
      }
    }

    private Isset __isset;
    /// <summary>
    /// Holds one flag per field, all false on a new instance because the struct defaults to zeros;
    /// flags only ever go from false to true.
    /// </summary>
    private struct Isset
    {
      public bool Result;
      public bool LevelChangeList;
      public bool MoneyChangeList;
      public bool BarnChangeList;
      public bool SiloChangeList;
      public bool TicketChangeList;
      public bool FurnitureChangeList;
      public bool ArtifactChangeList;
      public bool MainQuestChangeList;
      public bool SideQuestChangeList;
      public bool GoalItemEventChangeList;
      public bool LevelChanceShopChangeList;
      public bool FactoryChangeList;
      public bool FarmChangeList;
      public bool LivestockChangeList;
      public bool TreeChangeList;
    }

    public void Read(TProtocol ip)
    {
      // Raises the protocol's nesting depth for the whole struct, including every nested element
      // read below; the finally block lowers it again on success or failure.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          // Each iteration consumes one field header. A Stop type ends the struct, and any other
          // header is followed by exactly one value, which a case or Skip consumes.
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
                // The cast accepts any 32-bit value, including ones with no named
                // LevelRewardCollectResult member.
                Result = (LevelRewardCollectResult)ip.ReadI32();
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
                  // A new list replaces whatever LevelChangeList held before, so a second field 2
                  // in the same message discards the first one's elements rather than appending to
                  // them.
                  LevelChangeList = new List<AvatarLevelChangeBase>();
                  // The header's count drives the loop: for a count of 3, three
                  // AvatarLevelChangeBase objects are created, each reading its own nested struct,
                  // and they are added in wire order.
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    AvatarLevelChangeBase _elem1 = new AvatarLevelChangeBase();
                    _elem1.Read(ip);
                    LevelChangeList.Add(_elem1);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                // A field 2 that is not a list is skipped whole, and LevelChangeList and its flag
                // keep whatever they held before this field.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.List)
              {
                {
                  // Follows the same steps as field 2 with AvatarMoneyChangeBase elements. An
                  // empty list on the wire still yields a non-null empty list with its flag set,
                  // whereas an absent field 3 leaves the property null.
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
                  BarnChangeList = new List<BarnChangeBase>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    // Each element gets its own BarnChangeBase instance. If an element's Read
                    // throws, the exception leaves this method with BarnChangeList already
                    // assigned and holding the elements read so far.
                    BarnChangeBase _elem3 = new BarnChangeBase();
                    _elem3.Read(ip);
                    BarnChangeList.Add(_elem3);
                  }
                  // Closes the list before ReadFieldEnd below; the begin and end calls for list
                  // and field must pair up in this nesting order.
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
                  // Silo changes decode into a list separate from the barn changes; both use the
                  // same handling, but neither touches the other's flag.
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
                  // Assigning through the property rather than the backing field is what raises
                  // the flag that Write later checks. If only _TicketChangeList were set, the data
                  // would be decoded but left out when this object is written again.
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
                  // IDs, not positions, select the case, so fields 7 and 8 decode correctly in
                  // whichever order they arrive.
                  FurnitureChangeList = new List<FurnitureChangeBase>();
                  TList _list6 = ip.ReadListBegin();
                  for (int _i6 = 0; _i6 < _list6.Count; ++_i6)
                  {
                    FurnitureChangeBase _elem6 = new FurnitureChangeBase();
                    _elem6.Read(ip);
                    FurnitureChangeList.Add(_elem6);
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
                  ArtifactChangeList = new List<ArtifactChangeBase>();
                  TList _list7 = ip.ReadListBegin();
                  for (int _i7 = 0; _i7 < _list7.Count; ++_i7)
                  {
                    ArtifactChangeBase _elem7 = new ArtifactChangeBase();
                    _elem7.Read(ip);
                    ArtifactChangeList.Add(_elem7);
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
                  // Main quest changes here and side quest changes in field 10 are separate lists
                  // with separate flags, so a message may carry either one without the other.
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
            case 10:
              if (field.Type == TType.List)
              {
                {
                  SideQuestChangeList = new List<SideQuestChangeBase>();
                  TList _list9 = ip.ReadListBegin();
                  for (int _i9 = 0; _i9 < _list9.Count; ++_i9)
                  {
                    SideQuestChangeBase _elem9 = new SideQuestChangeBase();
                    _elem9.Read(ip);
                    SideQuestChangeList.Add(_elem9);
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
                  GoalItemEventChangeList = new List<GoalItemEventChangeBase>();
                  TList _list10 = ip.ReadListBegin();
                  for (int _i10 = 0; _i10 < _list10.Count; ++_i10)
                  {
                    GoalItemEventChangeBase _elem10 = new GoalItemEventChangeBase();
                    _elem10.Read(ip);
                    GoalItemEventChangeList.Add(_elem10);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 12:
              if (field.Type == TType.List)
              {
                {
                  LevelChanceShopChangeList = new List<LevelChanceShopChangeBase>();
                  TList _list11 = ip.ReadListBegin();
                  for (int _i11 = 0; _i11 < _list11.Count; ++_i11)
                  {
                    LevelChanceShopChangeBase _elem11 = new LevelChanceShopChangeBase();
                    _elem11.Read(ip);
                    LevelChanceShopChangeList.Add(_elem11);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 13:
              if (field.Type == TType.List)
              {
                {
                  // Factory, farm, livestock and tree changes (fields 13 to 16) follow the same
                  // steps: build a new list, read the header, create and read one element per
                  // counted entry, then close the list.
                  FactoryChangeList = new List<FactoryChangeBase>();
                  TList _list12 = ip.ReadListBegin();
                  for (int _i12 = 0; _i12 < _list12.Count; ++_i12)
                  {
                    FactoryChangeBase _elem12 = new FactoryChangeBase();
                    _elem12.Read(ip);
                    FactoryChangeList.Add(_elem12);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 14:
              if (field.Type == TType.List)
              {
                {
                  FarmChangeList = new List<FarmChangeBase>();
                  TList _list13 = ip.ReadListBegin();
                  for (int _i13 = 0; _i13 < _list13.Count; ++_i13)
                  {
                    FarmChangeBase _elem13 = new FarmChangeBase();
                    _elem13.Read(ip);
                    FarmChangeList.Add(_elem13);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 15:
              if (field.Type == TType.List)
              {
                {
                  LivestockChangeList = new List<LivestockChangeBase>();
                  TList _list14 = ip.ReadListBegin();
                  for (int _i14 = 0; _i14 < _list14.Count; ++_i14)
                  {
                    LivestockChangeBase _elem14 = new LivestockChangeBase();
                    _elem14.Read(ip);
                    LivestockChangeList.Add(_elem14);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 16:
              if (field.Type == TType.List)
              {
                {
                  // Field 16 is the highest known ID; any higher ID falls to the default case
                  // below.
                  TreeChangeList = new List<TreeChangeBase>();
                  TList _list15 = ip.ReadListBegin();
                  for (int _i15 = 0; _i15 < _list15.Count; ++_i15)
                  {
                    TreeChangeBase _elem15 = new TreeChangeBase();
                    _elem15.Read(ip);
                    TreeChangeList.Add(_elem15);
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
              // Unknown IDs are skipped according to their wire type, which keeps the reader in
              // step with the stream for fields this class does not decode.
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // Called after every field, including skipped ones, to pair with ReadFieldBegin above.
          ip.ReadFieldEnd();
        }
        // Reached only after the Stop header, once every field up to it has been consumed.
        ip.ReadStructEnd();
      }
      finally
      {
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      // Increments before any bytes are written; the matching decrement sits in the finally block
      // at the end.
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("LevelRewardCollectAck");
        // Writes the struct header named LevelRewardCollectAck; the field headers that follow
        // carry the names and IDs set in each block.
        op.WriteStructBegin(struc);
        // One TField is reused for every field. Each block overwrites its Name, Type and ID before
        // WriteFieldBegin, so no value carries over between fields.
        TField field = new TField();
        // Only the flag is checked here, so Result goes out whenever its setter ran, whatever its
        // value.
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // The null check keeps a list that was flagged by assigning null from reaching the Count
        // access and the loop below.
        if (LevelChangeList != null && __isset.LevelChangeList)
        {
          field.Name = "LevelChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header declares Struct elements and the current count; for a list of two, the
            // header says 2 and exactly two element structs follow, which is what Read's loop
            // expects.
            op.WriteListBegin(new TList(TType.Struct, LevelChangeList.Count));
            foreach (AvatarLevelChangeBase _iter16 in LevelChangeList)
            {
              // Each element writes itself; a null entry in the list makes this call throw after
              // the header has already been sent.
              _iter16.Write(op);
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
            // Enumerating with foreach means the list must not be modified during Write, or the
            // List enumerator throws InvalidOperationException.
            foreach (AvatarMoneyChangeBase _iter17 in MoneyChangeList)
            {
              _iter17.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // An empty list is still written, as a header with count 0 and no elements, so the
        // receiver sees the field as present with an empty list.
        if (BarnChangeList != null && __isset.BarnChangeList)
        {
          field.Name = "BarnChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
            foreach (BarnChangeBase _iter18 in BarnChangeList)
            {
              _iter18.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Each list block writes the field header, list header, elements, list end and field end
        // in that order; any other order gives a stream Read cannot follow.
        if (SiloChangeList != null && __isset.SiloChangeList)
        {
          field.Name = "SiloChangeList";
          field.Type = TType.List;
          field.ID = 5;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, SiloChangeList.Count));
            foreach (SiloChangeBase _iter19 in SiloChangeList)
            {
              _iter19.Write(op);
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
            foreach (TicketChangeBase _iter20 in TicketChangeList)
            {
              _iter20.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (FurnitureChangeList != null && __isset.FurnitureChangeList)
        {
          field.Name = "FurnitureChangeList";
          field.Type = TType.List;
          field.ID = 7;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FurnitureChangeList.Count));
            foreach (FurnitureChangeBase _iter21 in FurnitureChangeList)
            {
              _iter21.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // A list that is left out produces no bytes at all, so on the receiving side that property
        // stays null and its flag stays false.
        if (ArtifactChangeList != null && __isset.ArtifactChangeList)
        {
          field.Name = "ArtifactChangeList";
          field.Type = TType.List;
          field.ID = 8;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, ArtifactChangeList.Count));
            foreach (ArtifactChangeBase _iter22 in ArtifactChangeList)
            {
              _iter22.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (MainQuestChangeList != null && __isset.MainQuestChangeList)
        {
          field.Name = "MainQuestChangeList";
          field.Type = TType.List;
          field.ID = 9;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MainQuestChangeList.Count));
            foreach (MainQuestChangeBase _iter23 in MainQuestChangeList)
            {
              _iter23.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (SideQuestChangeList != null && __isset.SideQuestChangeList)
        {
          field.Name = "SideQuestChangeList";
          field.Type = TType.List;
          field.ID = 10;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, SideQuestChangeList.Count));
            foreach (SideQuestChangeBase _iter24 in SideQuestChangeList)
            {
              _iter24.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The ID here must match the one in Read's switch; under any other ID, the receiver would
        // skip GoalItemEventChangeList or decode it into the wrong list.
        if (GoalItemEventChangeList != null && __isset.GoalItemEventChangeList)
        {
          field.Name = "GoalItemEventChangeList";
          field.Type = TType.List;
          field.ID = 11;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, GoalItemEventChangeList.Count));
            foreach (GoalItemEventChangeBase _iter25 in GoalItemEventChangeList)
            {
              _iter25.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (LevelChanceShopChangeList != null && __isset.LevelChanceShopChangeList)
        {
          field.Name = "LevelChanceShopChangeList";
          field.Type = TType.List;
          field.ID = 12;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, LevelChanceShopChangeList.Count));
            foreach (LevelChanceShopChangeBase _iter26 in LevelChanceShopChangeList)
            {
              _iter26.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Factory, farm, livestock and tree lists (IDs 13 to 16) are written only after all lower
        // IDs, matching their declaration order.
        if (FactoryChangeList != null && __isset.FactoryChangeList)
        {
          field.Name = "FactoryChangeList";
          field.Type = TType.List;
          field.ID = 13;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FactoryChangeList.Count));
            foreach (FactoryChangeBase _iter27 in FactoryChangeList)
            {
              _iter27.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (FarmChangeList != null && __isset.FarmChangeList)
        {
          field.Name = "FarmChangeList";
          field.Type = TType.List;
          field.ID = 14;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FarmChangeList.Count));
            foreach (FarmChangeBase _iter28 in FarmChangeList)
            {
              _iter28.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (LivestockChangeList != null && __isset.LivestockChangeList)
        {
          field.Name = "LivestockChangeList";
          field.Type = TType.List;
          field.ID = 15;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, LivestockChangeList.Count));
            foreach (LivestockChangeBase _iter29 in LivestockChangeList)
            {
              _iter29.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Field 16 is written last, which keeps the IDs in ascending order.
        if (TreeChangeList != null && __isset.TreeChangeList)
        {
          field.Name = "TreeChangeList";
          field.Type = TType.List;
          field.ID = 16;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, TreeChangeList.Count));
            foreach (TreeChangeBase _iter30 in TreeChangeList)
            {
              _iter30.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The stop marker ends the struct, and Read's loop relies on it to terminate, so it is
        // written even when no field was.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        // Lowered in finally, so an exception from any element's Write still leaves the depth
        // counter balanced for the caller.
        op.DecrementRecursionDepth();
      }
    }
  }
}
