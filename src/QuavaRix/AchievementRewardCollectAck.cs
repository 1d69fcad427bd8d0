/*
 * Carries a result code under field 1 and ten optional lists of change records under fields 2 to
 * 11, which cover achievements, mail, artifacts, barn, cloth bag, furniture, level, money, silo
 * and tickets. Read decodes each list from its header count, then reads that many nested structs,
 * each through its own Read. Write mirrors this with a header of element type Struct and the
 * list's Count. Setters flag fields, and Write skips any list that is unflagged or null.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  /// <summary>
  /// Read and Write below touch only the fields declared in this class, so nothing from AckBase is
  /// encoded here.
  /// </summary>
  public class AchievementRewardCollectAck : AckBase, TBase
  {
    /// <summary>
    /// Result is sent as a 32-bit integer; unlike the lists, Write checks only its Isset flag, with
    /// no null check.
    /// </summary>
    private AchievementResult _Result;
    /// <summary>
    /// Read never appends to one of these lists: it replaces the list with a new one built from the
    /// stream.
    /// </summary>
    private List<AchievementChangeBase> _AchievementChangeList;
    private List<MailChangeBase> _MailChangeList;
    private List<ArtifactChangeBase> _ArtifactChangeList;
    private List<BarnChangeBase> _BarnChangeList;
    private List<ClothBagChangeBase> _ClothBagChangeList;
    private List<FurnitureChangeBase> _FurnitureChangeList;
    private List<AvatarLevelChangeBase> _LevelChangeList;
    private List<AvatarMoneyChangeBase> _MoneyChangeList;
    private List<SiloChangeBase> _SiloChangeList;
    private List<TicketChangeBase> _TicketChangeList;

    public AchievementResult Result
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

    public List<AchievementChangeBase> AchievementChangeList
    {
      get
      {
        return _AchievementChangeList;
      }
      // Stores the caller's list reference itself, so the caller's later changes to that list show
      // up in the next Write.
      set
      {
        __isset.AchievementChangeList = true;
        this._AchievementChangeList = value;
      }
    }

    public List<MailChangeBase> MailChangeList
    {
      get
      {
        return _MailChangeList;
      }
      set
      {
        __isset.MailChangeList = true;
        this._MailChangeList = value;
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

    public List<ClothBagChangeBase> ClothBagChangeList
    {
      get
      {
        return _ClothBagChangeList;
      }
      set
      {
        __isset.ClothBagChangeList = true;
        this._ClothBagChangeList = value;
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

    /// <summary>
    /// Flags start false and become true only through the property setters, which Read also uses;
    /// they are never cleared.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool AchievementChangeList;
      public bool MailChangeList;
      public bool ArtifactChangeList;
      public bool BarnChangeList;
      public bool ClothBagChangeList;
      public bool FurnitureChangeList;
      public bool LevelChangeList;
      public bool MoneyChangeList;
      public bool SiloChangeList;
      public bool TicketChangeList;
    }

    /// <summary>
    /// Each list field is accepted only when its wire type is List. The element type in the list
    /// header is not checked, and every element is decoded as the declared struct type.
    /// </summary>
    public void Read(TProtocol ip)
    {
      // Each nested element's Read raises the depth once more, so the protocol's depth limit
      // applies across the whole nesting.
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
                // The cast does not validate, so an integer with no named AchievementResult member
                // is kept unchanged.
                Result = (AchievementResult)ip.ReadI32();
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
                  // The list is created before its header is read, so a count of 0 gives an empty,
                  // flagged list that Write later sends as an empty list rather than leaving out.
                  AchievementChangeList = new List<AchievementChangeBase>();
                  // The header gives the element count; for example, a count of 3 makes the loop
                  // below read exactly three AchievementChangeBase structs.
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    // A new element is made on each pass; if its Read throws, the partly built
                    // list stays assigned to the property.
                    AchievementChangeBase _elem1 = new AchievementChangeBase();
                    _elem1.Read(ip);
                    AchievementChangeList.Add(_elem1);
                  }
                  // Closes the list framing; this must follow the loop and come before
                  // ReadFieldEnd.
                  ip.ReadListEnd();
                }
              }
              else
              {
                // On a wrong wire type the whole value is skipped, and the property keeps whatever
                // it held before.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.List)
              {
                {
                  // Field 3 follows the same steps as field 2: replace the list, read the count,
                  // decode each element, then close the list.
                  MailChangeList = new List<MailChangeBase>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    MailChangeBase _elem2 = new MailChangeBase();
                    _elem2.Read(ip);
                    MailChangeList.Add(_elem2);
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
                  ArtifactChangeList = new List<ArtifactChangeBase>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    ArtifactChangeBase _elem3 = new ArtifactChangeBase();
                    _elem3.Read(ip);
                    ArtifactChangeList.Add(_elem3);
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
                  BarnChangeList = new List<BarnChangeBase>();
                  TList _list4 = ip.ReadListBegin();
                  for (int _i4 = 0; _i4 < _list4.Count; ++_i4)
                  {
                    BarnChangeBase _elem4 = new BarnChangeBase();
                    _elem4.Read(ip);
                    BarnChangeList.Add(_elem4);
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
                  ClothBagChangeList = new List<ClothBagChangeBase>();
                  TList _list5 = ip.ReadListBegin();
                  for (int _i5 = 0; _i5 < _list5.Count; ++_i5)
                  {
                    ClothBagChangeBase _elem5 = new ClothBagChangeBase();
                    _elem5.Read(ip);
                    ClothBagChangeList.Add(_elem5);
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
                  // Field 8 fills LevelChangeList and field 9 fills MoneyChangeList; their element
                  // types have an Avatar prefix that the property names drop, so match them by ID
                  // when editing.
                  LevelChangeList = new List<AvatarLevelChangeBase>();
                  TList _list7 = ip.ReadListBegin();
                  for (int _i7 = 0; _i7 < _list7.Count; ++_i7)
                  {
                    AvatarLevelChangeBase _elem7 = new AvatarLevelChangeBase();
                    _elem7.Read(ip);
                    LevelChangeList.Add(_elem7);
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
                  MoneyChangeList = new List<AvatarMoneyChangeBase>();
                  TList _list8 = ip.ReadListBegin();
                  for (int _i8 = 0; _i8 < _list8.Count; ++_i8)
                  {
                    AvatarMoneyChangeBase _elem8 = new AvatarMoneyChangeBase();
                    _elem8.Read(ip);
                    MoneyChangeList.Add(_elem8);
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
                  SiloChangeList = new List<SiloChangeBase>();
                  TList _list9 = ip.ReadListBegin();
                  for (int _i9 = 0; _i9 < _list9.Count; ++_i9)
                  {
                    SiloChangeBase _elem9 = new SiloChangeBase();
                    _elem9.Read(ip);
                    SiloChangeList.Add(_elem9);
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
                  // Field 11 is the highest known ID, and anything above it falls to the default
                  // branch.
                  TicketChangeList = new List<TicketChangeBase>();
                  TList _list10 = ip.ReadListBegin();
                  for (int _i10 = 0; _i10 < _list10.Count; ++_i10)
                  {
                    TicketChangeBase _elem10 = new TicketChangeBase();
                    _elem10.Read(ip);
                    TicketChangeList.Add(_elem10);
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
              // Unknown IDs are skipped whole, so extra fields in the stream do not break decoding
              // of the known ones.
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      }
      finally
      {
        // Lowered in finally, so the depth stays balanced even if an element read throws.
        ip.DecrementRecursionDepth();
      }
    }

    /// <summary>
    /// Writes the result, then each flagged, non-null list in ascending field ID order, and ends
    /// with Stop. Every element of a written list must be non-null, because each element's Write is
    /// called directly.
    /// </summary>
    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("AchievementRewardCollectAck");
        op.WriteStructBegin(struc);
        // One TField is reused; Name, Type and ID are reset before each WriteFieldBegin.
        TField field = new TField();
        // Written whenever it is flagged, even when the value is the enum's zero value.
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // An assigned but null list is skipped despite its flag, while an empty list is still
        // written with a count of 0.
        if (AchievementChangeList != null && __isset.AchievementChangeList)
        {
          field.Name = "AchievementChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header takes the count before the loop; for example, two entries give a header
            // of (Struct, 2) followed by two struct bodies. Changing the list during the loop
            // makes foreach throw.
            op.WriteListBegin(new TList(TType.Struct, AchievementChangeList.Count));
            foreach (AchievementChangeBase _iter11 in AchievementChangeList)
            {
              _iter11.Write(op);
            }
            op.WriteListEnd();
          }
          // Closes the field only after the list end, matching the order Read expects.
          op.WriteFieldEnd();
        }
        if (MailChangeList != null && __isset.MailChangeList)
        {
          field.Name = "MailChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MailChangeList.Count));
            foreach (MailChangeBase _iter12 in MailChangeList)
            {
              _iter12.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (ArtifactChangeList != null && __isset.ArtifactChangeList)
        {
          field.Name = "ArtifactChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, ArtifactChangeList.Count));
            foreach (ArtifactChangeBase _iter13 in ArtifactChangeList)
            {
              _iter13.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (BarnChangeList != null && __isset.BarnChangeList)
        {
          field.Name = "BarnChangeList";
          field.Type = TType.List;
          field.ID = 5;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
            foreach (BarnChangeBase _iter14 in BarnChangeList)
            {
              _iter14.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (ClothBagChangeList != null && __isset.ClothBagChangeList)
        {
          field.Name = "ClothBagChangeList";
          field.Type = TType.List;
          field.ID = 6;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, ClothBagChangeList.Count));
            foreach (ClothBagChangeBase _iter15 in ClothBagChangeList)
            {
              _iter15.Write(op);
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
            foreach (FurnitureChangeBase _iter16 in FurnitureChangeList)
            {
              _iter16.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (LevelChangeList != null && __isset.LevelChangeList)
        {
          field.Name = "LevelChangeList";
          field.Type = TType.List;
          field.ID = 8;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, LevelChangeList.Count));
            foreach (AvatarLevelChangeBase _iter17 in LevelChangeList)
            {
              _iter17.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (MoneyChangeList != null && __isset.MoneyChangeList)
        {
          field.Name = "MoneyChangeList";
          field.Type = TType.List;
          field.ID = 9;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
            foreach (AvatarMoneyChangeBase _iter18 in MoneyChangeList)
            {
              _iter18.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (SiloChangeList != null && __isset.SiloChangeList)
        {
          field.Name = "SiloChangeList";
          field.Type = TType.List;
          field.ID = 10;
          op.WriteFieldBegin(field);
          {
            // Field 10 uses the same header-then-elements order as the lists above it.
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
          field.ID = 11;
          op.WriteFieldBegin(field);
          {
            // Field 11 is written last, so the fields appear in ID order from 1 to 11.
            op.WriteListBegin(new TList(TType.Struct, TicketChangeList.Count));
            foreach (TicketChangeBase _iter20 in TicketChangeList)
            {
              _iter20.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The Stop marker is what ends Read's loop on the receiving side.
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
