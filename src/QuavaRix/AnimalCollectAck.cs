/*
 * Reply to an animal collect request: a result code followed by seven optional lists of changes
 * for achievements, animals, bingo, main quests, barn, money and silo, each element a nested
 * struct that serializes itself. Read decodes fields 1 to 8 in whatever order they arrive and
 * rebuilds each list from its header count; Write emits them in ID order and skips any list that
 * is unset or null. Presence is tracked per field in __isset and raised only by the setters, so
 * after Read an absent list is null and unflagged while an empty one is a flagged list with no
 * items.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AnimalCollectAck : AckBase, TBase
  {
    private AnimalResult _Result;
    private List<AchievementChangeBase> _AchievementChangeList;
    private List<AnimalChangeBase> _AnimalChangeList;
    private List<BingoChangeBase> _BingoChangeList;
    private List<MainQuestChangeBase> _MainQuestChangeList;
    private List<BarnChangeBase> _BarnChangeList;
    /// <summary>
    /// Travels as field 7 and holds AvatarMoneyChangeBase elements, though the property is named
    /// MoneyChangeList.
    /// </summary>
    private List<AvatarMoneyChangeBase> _MoneyChangeList;
    private List<SiloChangeBase> _SiloChangeList;

    public AnimalResult Result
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
      set
      {
        __isset.AchievementChangeList = true;
        this._AchievementChangeList = value;
      }
    }

    public List<AnimalChangeBase> AnimalChangeList
    {
      get
      {
        return _AnimalChangeList;
      }
      set
      {
        __isset.AnimalChangeList = true;
        this._AnimalChangeList = value;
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

    /// <summary>
    /// One flag per field, false at first; each setter raises its flag and nothing here lowers it,
    /// so a field once assigned, even to null, stays marked.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool AchievementChangeList;
      public bool AnimalChangeList;
      public bool BingoChangeList;
      public bool MainQuestChangeList;
      public bool BarnChangeList;
      public bool MoneyChangeList;
      public bool SiloChangeList;
    }

    /// <summary>
    /// Fields are matched by ID, not position, so a sender may order them freely. Each case accepts
    /// only the wire type it expects and skips anything else, leaving that property and its flag
    /// untouched.
    /// </summary>
    public void Read(TProtocol ip)
    {
      // The increment sits outside the try, so the finally that decrements runs only once the
      // increment has succeeded.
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
                // No range check: any 32-bit code becomes an AnimalResult, named or not.
                Result = (AnimalResult)ip.ReadI32();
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
                  // Each list case starts from a new list, so a field ID repeated in one stream
                  // replaces the earlier list rather than adding to it: field 2 arriving with 3
                  // and then 1 elements leaves 1.
                  AchievementChangeList = new List<AchievementChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // The loop bound comes from the header; with a count of 0 no element is read,
                  // but ReadListEnd is still called.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    AchievementChangeBase _elem1 = new AchievementChangeBase();
                    _elem1.Read(ip);
                    AchievementChangeList.Add(_elem1);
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
                  // Animal changes follow the same steps: new list, header count, one nested Read
                  // per element, in stream order.
                  AnimalChangeList = new List<AnimalChangeBase>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    AnimalChangeBase _elem2 = new AnimalChangeBase();
                    _elem2.Read(ip);
                    AnimalChangeList.Add(_elem2);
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
                  // Bingo changes are read the same way into a new list.
                  BingoChangeList = new List<BingoChangeBase>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    BingoChangeBase _elem3 = new BingoChangeBase();
                    _elem3.Read(ip);
                    BingoChangeList.Add(_elem3);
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
                  // Main quest changes are read the same way into a new list.
                  MainQuestChangeList = new List<MainQuestChangeBase>();
                  TList _list4 = ip.ReadListBegin();
                  for (int _i4 = 0; _i4 < _list4.Count; ++_i4)
                  {
                    MainQuestChangeBase _elem4 = new MainQuestChangeBase();
                    _elem4.Read(ip);
                    MainQuestChangeList.Add(_elem4);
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
                  // Barn changes are read the same way into a new list.
                  BarnChangeList = new List<BarnChangeBase>();
                  TList _list5 = ip.ReadListBegin();
                  for (int _i5 = 0; _i5 < _list5.Count; ++_i5)
                  {
                    BarnChangeBase _elem5 = new BarnChangeBase();
                    _elem5.Read(ip);
                    BarnChangeList.Add(_elem5);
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
                  // Field 7 is decoded as AvatarMoneyChangeBase elements, the same type Write
                  // sends under this ID.
                  MoneyChangeList = new List<AvatarMoneyChangeBase>();
                  TList _list6 = ip.ReadListBegin();
                  for (int _i6 = 0; _i6 < _list6.Count; ++_i6)
                  {
                    AvatarMoneyChangeBase _elem6 = new AvatarMoneyChangeBase();
                    _elem6.Read(ip);
                    MoneyChangeList.Add(_elem6);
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
                  // Silo changes, field 8, are the last list and follow the same steps.
                  SiloChangeList = new List<SiloChangeBase>();
                  TList _list7 = ip.ReadListBegin();
                  for (int _i7 = 0; _i7 < _list7.Count; ++_i7)
                  {
                    SiloChangeBase _elem7 = new SiloChangeBase();
                    _elem7.Read(ip);
                    SiloChangeList.Add(_elem7);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // IDs other than 1 to 8 are skipped whole, nested lists and structs included, so the
            // fields after them still decode.
            default:
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          // Called for every field, skipped ones too, so each ReadFieldBegin has its matching end.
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
        TStruct struc = new TStruct("AnimalCollectAck");
        op.WriteStructBegin(struc);
        // One TField is reused for every field; Name, Type and ID are all reassigned before each
        // WriteFieldBegin, so nothing carries over from the field before.
        TField field = new TField();
        // Result is an enum with no null case, so only the flag decides; an unassigned result is
        // left out rather than written as 0.
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // For every list the null check covers a setter call with null; a non-null empty list is
        // still written, as a header with count 0.
        if (AchievementChangeList != null && __isset.AchievementChangeList)
        {
          field.Name = "AchievementChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // Every list here declares Struct elements; each element then writes itself through
            // its own Write.
            op.WriteListBegin(new TList(TType.Struct, AchievementChangeList.Count));
            foreach (AchievementChangeBase _iter8 in AchievementChangeList)
            {
              _iter8.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (AnimalChangeList != null && __isset.AnimalChangeList)
        {
          field.Name = "AnimalChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, AnimalChangeList.Count));
            foreach (AnimalChangeBase _iter9 in AnimalChangeList)
            {
              _iter9.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (BingoChangeList != null && __isset.BingoChangeList)
        {
          field.Name = "BingoChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, BingoChangeList.Count));
            foreach (BingoChangeBase _iter10 in BingoChangeList)
            {
              _iter10.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (MainQuestChangeList != null && __isset.MainQuestChangeList)
        {
          field.Name = "MainQuestChangeList";
          field.Type = TType.List;
          field.ID = 5;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MainQuestChangeList.Count));
            foreach (MainQuestChangeBase _iter11 in MainQuestChangeList)
            {
              _iter11.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (BarnChangeList != null && __isset.BarnChangeList)
        {
          field.Name = "BarnChangeList";
          field.Type = TType.List;
          field.ID = 6;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
            foreach (BarnChangeBase _iter12 in BarnChangeList)
            {
              _iter12.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Written under ID 7, which the case 7 reader decodes as AvatarMoneyChangeBase elements.
        if (MoneyChangeList != null && __isset.MoneyChangeList)
        {
          field.Name = "MoneyChangeList";
          field.Type = TType.List;
          field.ID = 7;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
            foreach (AvatarMoneyChangeBase _iter13 in MoneyChangeList)
            {
              _iter13.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (SiloChangeList != null && __isset.SiloChangeList)
        {
          field.Name = "SiloChangeList";
          field.Type = TType.List;
          field.ID = 8;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, SiloChangeList.Count));
            foreach (SiloChangeBase _iter14 in SiloChangeList)
            {
              _iter14.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Stop ends the struct for the reader's loop and is written even when every field was
        // skipped.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        // Runs on success and on exception alike, undoing the increment made before the try.
        op.DecrementRecursionDepth();
      }
    }
  }
}
