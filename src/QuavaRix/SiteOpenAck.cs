/*
 * Carries a SiteOpenResult and four optional lists of change records, for levels, barn, site and
 * achievements, across a Thrift protocol under field IDs 1 to 5. Read loops until the stop marker,
 * decodes each known ID through its setter and skips anything else. Each list element is a struct
 * that decodes and encodes itself on the same protocol. Write emits the result when flagged and
 * each list only when it is flagged and non-null, then closes with the stop marker.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class SiteOpenAck : AckBase, TBase
  {
    private SiteOpenResult _Result;
    private List<AvatarLevelChangeBase> _LevelChangeList;
    private List<BarnChangeBase> _BarnChangeList;
    private List<SiteChangeBase> _SiteChangeList;
    private List<AchievementChangeBase> _AchievementChangeList;

    public SiteOpenResult Result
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

    public List<SiteChangeBase> SiteChangeList
    {
      get
      {
        return _SiteChangeList;
      }
      set
      {
        __isset.SiteChangeList = true;
        this._SiteChangeList = value;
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

    /// <summary>
    /// One flag per property, set by each setter, including the setters called from Read. Nothing
    /// here clears them, so a property once assigned is written on every later Write.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool LevelChangeList;
      public bool BarnChangeList;
      public bool SiteChangeList;
      public bool AchievementChangeList;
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
          // IDs 1 to 5 map to the five properties. Each case checks the wire type first, so a
          // mismatched field is skipped instead of misread. Fields may arrive in any order, and
          // any of them may be absent.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                // The integer is cast to SiteOpenResult with no check, so values outside the
                // defined members are kept unchanged.
                Result = (SiteOpenResult)ip.ReadI32();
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
                  // A new list replaces any previous one, and the header's Count drives the loop.
                  // For a count of 2, two AvatarLevelChangeBase instances are created and each
                  // reads its own struct from the stream.
                  LevelChangeList = new List<AvatarLevelChangeBase>();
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
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.List)
              {
                {
                  // Field 3 follows the same pattern with BarnChangeBase elements, and the count
                  // read from this list's own header governs the loop.
                  BarnChangeList = new List<BarnChangeBase>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    BarnChangeBase _elem2 = new BarnChangeBase();
                    _elem2.Read(ip);
                    BarnChangeList.Add(_elem2);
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
                  // Field 4 uses SiteChangeBase, so each element in turn reads its optional nested
                  // SiteChangeAdd. This adds a further level to the recursion depth.
                  SiteChangeList = new List<SiteChangeBase>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    SiteChangeBase _elem3 = new SiteChangeBase();
                    _elem3.Read(ip);
                    SiteChangeList.Add(_elem3);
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
                  // Field 5 holds AchievementChangeBase elements. If the wire type is not List,
                  // the whole field is skipped and AchievementChangeList keeps its previous value.
                  AchievementChangeList = new List<AchievementChangeBase>();
                  TList _list4 = ip.ReadListBegin();
                  for (int _i4 = 0; _i4 < _list4.Count; ++_i4)
                  {
                    AchievementChangeBase _elem4 = new AchievementChangeBase();
                    _elem4.Read(ip);
                    AchievementChangeList.Add(_elem4);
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
        TStruct struc = new TStruct("SiteOpenAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Result is emitted once assigned, even when its integer value is 0, because only the flag
        // is checked.
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // Each list is written only when it is both assigned and non-null. Otherwise a null
        // assigned through the setter would throw on Count.
        if (LevelChangeList != null && __isset.LevelChangeList)
        {
          field.Name = "LevelChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header records element type Struct and the current count. For two entries it
            // writes a count of 2, and then each entry writes its own struct.
            op.WriteListBegin(new TList(TType.Struct, LevelChangeList.Count));
            foreach (AvatarLevelChangeBase _iter5 in LevelChangeList)
            {
              _iter5.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (BarnChangeList != null && __isset.BarnChangeList)
        {
          field.Name = "BarnChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, BarnChangeList.Count));
            foreach (BarnChangeBase _iter6 in BarnChangeList)
            {
              _iter6.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (SiteChangeList != null && __isset.SiteChangeList)
        {
          field.Name = "SiteChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, SiteChangeList.Count));
            foreach (SiteChangeBase _iter7 in SiteChangeList)
            {
              _iter7.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (AchievementChangeList != null && __isset.AchievementChangeList)
        {
          field.Name = "AchievementChangeList";
          field.Type = TType.List;
          field.ID = 5;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, AchievementChangeList.Count));
            foreach (AchievementChangeBase _iter8 in AchievementChangeList)
            {
              _iter8.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Read stops at this marker, so it must follow the last field.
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
