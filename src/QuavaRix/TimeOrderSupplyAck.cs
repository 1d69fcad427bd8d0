/*
 * Reads and writes, over a Thrift protocol, an acknowledgement that pairs a result code (ID 1)
 * with five lists of change records. The lists are time order changes (ID 2), avatar level changes
 * (3), avatar money changes (4), silo changes (5) and barn changes (6). Each list field is read by
 * taking the count from its header and letting each element read itself from the shared protocol.
 * It is written as a count header followed by each element's own Write. Time order changes sit at
 * ID 2 here but at ID 6 in TimeOrderCloseAck, so field IDs are not interchangeable between the two
 * types.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class TimeOrderSupplyAck : AckBase, TBase
  {
    private TimeOrderResult _Result;
    /// <summary>
    /// Each list stays null until it is assigned or read, and a null list is never written.
    /// </summary>
    private List<TimeOrderChangeBase> _TimeOrderChangeList;
    /// <summary>
    /// The property is named LevelChangeList while its element type is AvatarLevelChangeBase. The
    /// name written on the wire is the property name.
    /// </summary>
    private List<AvatarLevelChangeBase> _LevelChangeList;
    private List<AvatarMoneyChangeBase> _MoneyChangeList;
    private List<SiloChangeBase> _SiloChangeList;
    private List<BarnChangeBase> _BarnChangeList;

    public TimeOrderResult Result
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

    public List<TimeOrderChangeBase> TimeOrderChangeList
    {
      get
      {
        return _TimeOrderChangeList;
      }
      set
      {
        __isset.TimeOrderChangeList = true;
        // The flag is raised even when value is null, and the stored reference is the caller's own
        // list, not a copy.
        this._TimeOrderChangeList = value;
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

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool TimeOrderChangeList;
      public bool LevelChangeList;
      public bool MoneyChangeList;
      public bool SiloChangeList;
      public bool BarnChangeList;
    }

    public void Read(TProtocol ip)
    {
      // The counter is restored in finally, so a failure in any nested element's Read leaves the
      // protocol's depth where it started.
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
          // Field order in the input does not matter, because each field is dispatched by its ID,
          // so ID 6 may arrive before ID 1.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                // There is no range check: any int32 is cast straight to TimeOrderResult.
                Result = (TimeOrderResult)ip.ReadI32();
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
                  // Replacing the list rather than appending to it means a repeated ID 2 keeps
                  // only its last occurrence.
                  TimeOrderChangeList = new List<TimeOrderChangeBase>();
                  // The count comes from the list header. For example, a header of (Struct, 2)
                  // creates two TimeOrderChangeBase objects, each reading its own nested fields
                  // before the next one begins.
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    TimeOrderChangeBase _elem1 = new TimeOrderChangeBase();
                    _elem1.Read(ip);
                    TimeOrderChangeList.Add(_elem1);
                  }
                  ip.ReadListEnd();
                }
              }
              else
              {
                // Any non-list type under ID 2 is skipped whole, so the property keeps its earlier
                // value and flag.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.List)
              {
                {
                  // Every list field is handled the same way; only the element type and the target
                  // property differ.
                  LevelChangeList = new List<AvatarLevelChangeBase>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    AvatarLevelChangeBase _elem2 = new AvatarLevelChangeBase();
                    _elem2.Read(ip);
                    LevelChangeList.Add(_elem2);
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
                  MoneyChangeList = new List<AvatarMoneyChangeBase>();
                  TList _list3 = ip.ReadListBegin();
                  for (int _i3 = 0; _i3 < _list3.Count; ++_i3)
                  {
                    AvatarMoneyChangeBase _elem3 = new AvatarMoneyChangeBase();
                    _elem3.Read(ip);
                    MoneyChangeList.Add(_elem3);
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
                  BarnChangeList = new List<BarnChangeBase>();
                  TList _list5 = ip.ReadListBegin();
                  for (int _i5 = 0; _i5 < _list5.Count; ++_i5)
                  {
                    BarnChangeBase _elem5 = new BarnChangeBase();
                    // Elements are read in order, so each list index matches the element's
                    // position in the stream.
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
            default:
              // Unknown IDs are skipped according to their type, so input with extra fields still
              // decodes the known ones.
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
        TStruct struc = new TStruct("TimeOrderSupplyAck");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Result is a value type, so only its flag decides whether it is written.
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // The null check covers a list property that was assigned null, since that assignment
        // still sets the flag.
        if (TimeOrderChangeList != null && __isset.TimeOrderChangeList)
        {
          field.Name = "TimeOrderChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The declared count is read from Count at this moment and must match the number of
            // elements the foreach then writes.
            op.WriteListBegin(new TList(TType.Struct, TimeOrderChangeList.Count));
            foreach (TimeOrderChangeBase _iter6 in TimeOrderChangeList)
            {
              _iter6.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (LevelChangeList != null && __isset.LevelChangeList)
        {
          field.Name = "LevelChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, LevelChangeList.Count));
            foreach (AvatarLevelChangeBase _iter7 in LevelChangeList)
            {
              _iter7.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (MoneyChangeList != null && __isset.MoneyChangeList)
        {
          field.Name = "MoneyChangeList";
          field.Type = TType.List;
          field.ID = 4;
          op.WriteFieldBegin(field);
          {
            // Money changes are written after level changes, following ascending field ID.
            op.WriteListBegin(new TList(TType.Struct, MoneyChangeList.Count));
            foreach (AvatarMoneyChangeBase _iter8 in MoneyChangeList)
            {
              _iter8.Write(op);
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
            // An empty list still writes a header with count 0, and the reader turns that into an
            // empty, non-null list.
            foreach (SiloChangeBase _iter9 in SiloChangeList)
            {
              _iter9.Write(op);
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
            foreach (BarnChangeBase _iter10 in BarnChangeList)
            {
              _iter10.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Writing the stop marker after the last present field lets Read's loop end. With nothing
        // set, the struct consists of the stop marker alone.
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
