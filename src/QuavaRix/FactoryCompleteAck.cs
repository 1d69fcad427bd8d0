/*
 * Holds the outcome of a factory completion as a FactoryResult code plus four lists of change
 * records for achievements, factories, main quests and side quests, and moves them across a Thrift
 * protocol. Read walks the incoming fields until the stop marker, building each list from its
 * length header and decoding every element with that element's own Read. Write emits the result
 * only when assigned, and each list only when assigned and not null, always in ascending field-ID
 * order followed by a stop marker. The __isset flags set by the property setters are the shared
 * state linking the two directions.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FactoryCompleteAck : AckBase, TBase
  {
    private FactoryResult _Result;
    private List<AchievementChangeBase> _AchievementChangeList;
    private List<FactoryChangeBase> _FactoryChangeList;
    private List<MainQuestChangeBase> _MainQuestChangeList;
    private List<SideQuestChangeBase> _SideQuestChangeList;

    public FactoryResult Result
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

    /// <summary>
    /// Only the setters raise these flags, so mutating a list returned by a getter does not touch
    /// them. The flag is already set once the list was assigned.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool AchievementChangeList;
      public bool FactoryChangeList;
      public bool MainQuestChangeList;
      public bool SideQuestChangeList;
    }

    public void Read(TProtocol ip)
    {
      // Balanced by the decrement in finally, so nested element reads count one level deeper and
      // the depth is restored even if decoding fails midway.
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
                // The integer is cast without a range check, so a value outside the defined
                // FactoryResult members is kept as that number.
                Result = (FactoryResult)ip.ReadI32();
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
                  // A new list replaces any earlier one, so if field 2 appears twice only the last
                  // occurrence survives. A header count of zero yields an empty but assigned list.
                  AchievementChangeList = new List<AchievementChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // Exactly the header's count of elements is read, in stream order. Each element
                  // is decoded as an AchievementChangeBase.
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
                  // Same pattern as field 2: a new list sized by the header, with each
                  // FactoryChangeBase element read by its own Read and order preserved.
                  FactoryChangeList = new List<FactoryChangeBase>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    FactoryChangeBase _elem2 = new FactoryChangeBase();
                    _elem2.Read(ip);
                    FactoryChangeList.Add(_elem2);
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
                  // Fields 4 and 5 follow the same pattern for main-quest and side-quest changes.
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
                  SideQuestChangeList = new List<SideQuestChangeBase>();
                  TList _list4 = ip.ReadListBegin();
                  for (int _i4 = 0; _i4 < _list4.Count; ++_i4)
                  {
                    SideQuestChangeBase _elem4 = new SideQuestChangeBase();
                    _elem4.Read(ip);
                    SideQuestChangeList.Add(_elem4);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Unknown IDs are skipped whole, which lets this reader accept input carrying fields
            // it does not define.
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
        TStruct struc = new TStruct("FactoryCompleteAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Result has no null state, so its flag alone decides whether field 1 is written.
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // An assigned but null list is left out rather than written as empty. An empty list is
        // written with count zero, so the reader sees an assigned empty list.
        if (AchievementChangeList != null && __isset.AchievementChangeList)
        {
          field.Name = "AchievementChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The list header declares struct elements and the exact count, which the reader
            // relies on to know how many elements follow.
            op.WriteListBegin(new TList(TType.Struct, AchievementChangeList.Count));
            foreach (AchievementChangeBase _iter5 in AchievementChangeList)
            {
              // Each element encodes itself through its own Write, in list order.
              _iter5.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (FactoryChangeList != null && __isset.FactoryChangeList)
        {
          field.Name = "FactoryChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FactoryChangeList.Count));
            foreach (FactoryChangeBase _iter6 in FactoryChangeList)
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
        if (SideQuestChangeList != null && __isset.SideQuestChangeList)
        {
          field.Name = "SideQuestChangeList";
          field.Type = TType.List;
          field.ID = 5;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, SideQuestChangeList.Count));
            foreach (SideQuestChangeBase _iter8 in SideQuestChangeList)
            {
              _iter8.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The stop marker ends the reader's field loop; without it Read would keep reading past
        // this struct.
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
