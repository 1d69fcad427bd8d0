/*
 * Holds a result code and five lists of change records and converts them to and from a Thrift
 * protocol stream, with the result at field ID 1 and the lists at IDs 2 to 6. Every property
 * setter raises a matching flag in the private Isset struct, and Write emits only flagged fields,
 * so a caller must assign a property, even an empty list, for it to go on the wire. Read walks
 * field headers until Stop and assigns through the same setters, so a decoded object writes back
 * the fields it received.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FacilityCompleteAck : AckBase, TBase
  {
    /// <summary>
    /// The enum result travels as a 32-bit integer in field ID 1 and is cast back on read.
    /// </summary>
    private FacilityResult _Result;
    /// <summary>
    /// A list that is null or never assigned is left out by Write, but an assigned empty list is
    /// written with a count of zero.
    /// </summary>
    private List<FacilityChangeBase> _FacilityChangeList;
    private List<FieldPointChangeBase> _FieldPointChangeList;
    private List<MainQuestChangeBase> _MainQuestChangeList;
    private List<SideQuestChangeBase> _SideQuestChangeList;
    private List<BarnChangeBase> _BarnChangeList;

    public FacilityResult Result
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

    public List<FacilityChangeBase> FacilityChangeList
    {
      get
      {
        return _FacilityChangeList;
      }
      set
      {
        __isset.FacilityChangeList = true;
        this._FacilityChangeList = value;
      }
    }

    public List<FieldPointChangeBase> FieldPointChangeList
    {
      get
      {
        return _FieldPointChangeList;
      }
      set
      {
        __isset.FieldPointChangeList = true;
        this._FieldPointChangeList = value;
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
    /// The flags start false in each new instance and are never cleared once a setter raises them.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool FacilityChangeList;
      public bool FieldPointChangeList;
      public bool MainQuestChangeList;
      public bool SideQuestChangeList;
      public bool BarnChangeList;
    }

    /// <summary>
    /// Fields absent from the input keep their earlier value and flag, so an instance read twice
    /// can hold data from the first read.
    /// </summary>
    public void Read(TProtocol ip)
    {
      // The element Read calls below run while this increment is in effect; the matching decrement
      // sits in finally so an exception still restores the count.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          // Stop carries no ID or value, so the loop must break here before the switch treats it
          // as a field.
          if (field.Type == TType.Stop)
          {
            break;
          }
          switch (field.ID)
          {
            case 1:
              // The ID alone is not relied on: a field 1 of any type other than I32 is skipped and
              // Result stays unset, which keeps the reader aligned on the next header.
              if (field.Type == TType.I32)
              {
                Result = (FacilityResult)ip.ReadI32();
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
                  // A new list replaces any earlier one, so if field ID 2 appears twice only the
                  // second occurrence's elements remain.
                  FacilityChangeList = new List<FacilityChangeBase>();
                  // For a count of 3 the loop runs with _i1 at 0, 1 and 2, and each pass builds a
                  // fresh FacilityChangeBase that consumes its own nested struct.
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    FacilityChangeBase _elem1 = new FacilityChangeBase();
                    _elem1.Read(ip);
                    FacilityChangeList.Add(_elem1);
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
                  FieldPointChangeList = new List<FieldPointChangeBase>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    FieldPointChangeBase _elem2 = new FieldPointChangeBase();
                    _elem2.Read(ip);
                    FieldPointChangeList.Add(_elem2);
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
            case 6:
              if (field.Type == TType.List)
              {
                {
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
            // Unknown IDs are skipped by type, so input carrying fields beyond ID 6 still decodes.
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

    /// <summary>
    /// A default-constructed instance writes only the struct begin, Stop and end.
    /// </summary>
    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("FacilityCompleteAck");
        op.WriteStructBegin(struc);
        // One TField is reused for every header, so each block below must set Name, Type and ID
        // before WriteFieldBegin.
        TField field = new TField();
        // Result is a value type with no null state, so only the flag decides; an unassigned
        // result is left out rather than written as zero.
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // Both checks are needed: assigning null raises the flag, and reading Count on a null list
        // would throw a NullReferenceException.
        if (FacilityChangeList != null && __isset.FacilityChangeList)
        {
          field.Name = "FacilityChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The count is written before any element, so a list of 2 yields a header of 2
            // followed by exactly two nested structs for Read's loop to consume.
            op.WriteListBegin(new TList(TType.Struct, FacilityChangeList.Count));
            foreach (FacilityChangeBase _iter6 in FacilityChangeList)
            {
              _iter6.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (FieldPointChangeList != null && __isset.FieldPointChangeList)
        {
          field.Name = "FieldPointChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FieldPointChangeList.Count));
            foreach (FieldPointChangeBase _iter7 in FieldPointChangeList)
            {
              _iter7.Write(op);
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
            foreach (MainQuestChangeBase _iter8 in MainQuestChangeList)
            {
              _iter8.Write(op);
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
            foreach (SideQuestChangeBase _iter9 in SideQuestChangeList)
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
        // Stop is what ends the loop in Read; without it a reader would take the following bytes
        // as more field headers.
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
