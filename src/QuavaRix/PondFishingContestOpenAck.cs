/*
 * Carries the reply to a pond fishing contest open: an enum Result code plus lists of achievement,
 * bingo, main quest and contest change records, read from and written to a Thrift protocol.
 * Setters record presence in the Isset flags. Write sends only flagged fields, and a list must
 * also be non-null. Read dispatches incoming fields by ID and wire type back through the setters
 * until the stop marker and skips the rest. Field numbering here is independent of the join reply:
 * BingoChangeList is ID 3 in this struct but ID 2 there.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class PondFishingContestOpenAck : AckBase, TBase
  {
    /// <summary>
    /// Defaults to the enum's zero value; since it cannot be null, only its flag governs whether
    /// Write sends it.
    /// </summary>
    private PondFishingContestResult _Result;
    private List<AchievementChangeBase> _AchievementChangeList;
    private List<BingoChangeBase> _BingoChangeList;
    private List<MainQuestChangeBase> _MainQuestChangeList;
    private List<PondFishingContestChangeBase> _PondFishingContestChangeList;

    public PondFishingContestResult Result
    {
      get
      {
        return _Result;
      }
      set
      {
        // Setting the flag on every assignment means even the default Result is written once
        // assigned, and a list set to null is flagged but then skipped by Write's null check.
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

    public List<PondFishingContestChangeBase> PondFishingContestChangeList
    {
      get
      {
        return _PondFishingContestChangeList;
      }
      set
      {
        __isset.PondFishingContestChangeList = true;
        this._PondFishingContestChangeList = value;
      }
    }

    /// <summary>
    /// These flags are the sole record of which fields are present; Read sets them but never resets
    /// them, so values from an earlier Read on the same instance persist when a later message omits
    /// them.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool AchievementChangeList;
      public bool BingoChangeList;
      public bool MainQuestChangeList;
      public bool PondFishingContestChangeList;
    }

    public void Read(TProtocol ip)
    {
      // The finally block guarantees the matching decrement even when an element read throws, so
      // the protocol's depth count stays correct for the next message.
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
              // A field numbered 1 arriving with a type other than I32 is skipped, leaving any
              // previous Result and flag in place.
              if (field.Type == TType.I32)
              {
                // No range check follows the cast, so an integer outside the enum's named members
                // is stored as is.
                Result = (PondFishingContestResult)ip.ReadI32();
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
                  // A new list replaces any earlier one through the setter, so a repeated field 2
                  // keeps only the elements of its last occurrence.
                  AchievementChangeList = new List<AchievementChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // The element count is read from the list header; a count of 0 leaves an empty
                  // but flagged list, which Write will send back as an empty list rather than
                  // omit.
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
                  BingoChangeList = new List<BingoChangeBase>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    BingoChangeBase _elem2 = new BingoChangeBase();
                    _elem2.Read(ip);
                    BingoChangeList.Add(_elem2);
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
                  MainQuestChangeList = new List<MainQuestChangeBase>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    MainQuestChangeBase _elem3 = new MainQuestChangeBase();
                    _elem3.Read(ip);
                    MainQuestChangeList.Add(_elem3);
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
                  PondFishingContestChangeList = new List<PondFishingContestChangeBase>();
                  TList _list4 = ip.ReadListBegin();
                  for (int _i4 = 0; _i4 < _list4.Count; ++_i4)
                  {
                    PondFishingContestChangeBase _elem4 = new PondFishingContestChangeBase();
                    _elem4.Read(ip);
                    PondFishingContestChangeList.Add(_elem4);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unrecognised IDs are consumed according to their declared wire type, keeping the
            // stream aligned on the next field header.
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
        TStruct struc = new TStruct("PondFishingContestOpenAck");
        op.WriteStructBegin(struc);
        // The single TField is refilled by each block; Name, Type and ID must all be set together
        // before WriteFieldBegin, or a field would go out with the previous field's values.
        TField field = new TField();
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // A list is written only when it is both flagged and non-null; the null check covers a
        // property explicitly assigned null.
        if (AchievementChangeList != null && __isset.AchievementChangeList)
        {
          field.Name = "AchievementChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The count written in the header is taken before enumerating; modifying the list
            // mid-write makes the foreach throw, so a header never disagrees with the elements
            // that follow.
            op.WriteListBegin(new TList(TType.Struct, AchievementChangeList.Count));
            foreach (AchievementChangeBase _iter5 in AchievementChangeList)
            {
              _iter5.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (BingoChangeList != null && __isset.BingoChangeList)
        {
          field.Name = "BingoChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, BingoChangeList.Count));
            foreach (BingoChangeBase _iter6 in BingoChangeList)
            {
              _iter6.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (MainQuestChangeList != null && __isset.MainQuestChangeList)
        {
          field.Name = "MainQuestChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, MainQuestChangeList.Count));
            foreach (MainQuestChangeBase _iter7 in MainQuestChangeList)
            {
              _iter7.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (PondFishingContestChangeList != null && __isset.PondFishingContestChangeList)
        {
          field.Name = "PondFishingContestChangeList";
          field.Type = TType.List;
          field.ID = 5;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, PondFishingContestChangeList.Count));
            foreach (PondFishingContestChangeBase _iter8 in PondFishingContestChangeList)
            {
              _iter8.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Terminates the field sequence so Read's loop can stop at this struct's boundary.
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
