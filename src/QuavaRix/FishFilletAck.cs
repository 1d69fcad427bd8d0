/*
 * Response that holds a FishResult code (ID 1) and four lists of change records for achievements,
 * keepnet, barn and silo (IDs 2 to 5), moved to and from a Thrift protocol. Each list element is a
 * struct whose own Read and Write do the nested work, so this class only frames each list with a
 * header and element count. Setters raise flags in Isset and Write sends only flagged fields; a
 * list must also be non-null to be written.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FishFilletAck : AckBase, TBase
  {
    /// <summary>
    /// Stored as an enum but carried on the wire as a plain I32.
    /// </summary>
    private FishResult _Result;
    private List<AchievementChangeBase> _AchievementChangeList;
    private List<FishKeepnetChangeBase> _FishKeepnetChangeList;
    private List<BarnChangeBase> _BarnChangeList;
    private List<SiloChangeBase> _SiloChangeList;

    public FishResult Result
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

    public List<FishKeepnetChangeBase> FishKeepnetChangeList
    {
      get
      {
        return _FishKeepnetChangeList;
      }
      set
      {
        __isset.FishKeepnetChangeList = true;
        this._FishKeepnetChangeList = value;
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

    /// <summary>
    /// A list flag can be true while the list itself is null, and Write treats that case as absent.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool AchievementChangeList;
      public bool FishKeepnetChangeList;
      public bool BarnChangeList;
      public bool SiloChangeList;
    }

    public void Read(TProtocol ip)
    {
      // Balanced by the decrement in finally, so the depth count is restored even when a nested
      // element read throws.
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
                // The cast does not check the value against FishResult's named members, so any
                // 32-bit integer received is stored as is; for example, 999 becomes
                // (FishResult)999.
                Result = (FishResult)ip.ReadI32();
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
                  // A fresh list is allocated on each occurrence of field 2, discarding any list
                  // assigned or read earlier rather than appending to it.
                  AchievementChangeList = new List<AchievementChangeBase>();
                  // The header gives the element count and the loop reads exactly that many
                  // structs; a count of 0 yields an empty, non-null list that is still flagged as
                  // set.
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    // Each element gets its own instance, filled by its Read from the current
                    // stream position.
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
                  // Lists 3 to 5 follow the same pattern as list 2: replace the list, read Count
                  // structs, then close the list.
                  FishKeepnetChangeList = new List<FishKeepnetChangeBase>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    FishKeepnetChangeBase _elem2 = new FishKeepnetChangeBase();
                    _elem2.Read(ip);
                    FishKeepnetChangeList.Add(_elem2);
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
        TStruct struc = new TStruct("FishFilletAck");
        op.WriteStructBegin(struc);
        // One TField is reused; each block resets Name, Type and ID before writing its header.
        TField field = new TField();
        if (__isset.Result)
        {
          field.Name = "Result";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // Converts the enum back to its underlying integer, the inverse of the cast in Read.
          op.WriteI32((int)Result);
          op.WriteFieldEnd();
        }
        // Both checks are needed: the flag says the property was assigned, and the null check
        // keeps a null assignment from being dereferenced below.
        if (AchievementChangeList != null && __isset.AchievementChangeList)
        {
          field.Name = "AchievementChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header always declares Struct elements with the current Count. An empty list
            // therefore writes a header with count 0 and no elements, and a reader gets an empty
            // list rather than a missing field.
            op.WriteListBegin(new TList(TType.Struct, AchievementChangeList.Count));
            // The list must stay unchanged during the write: foreach throws if it is modified, and
            // the count is already in the header.
            foreach (AchievementChangeBase _iter5 in AchievementChangeList)
            {
              _iter5.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (FishKeepnetChangeList != null && __isset.FishKeepnetChangeList)
        {
          field.Name = "FishKeepnetChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FishKeepnetChangeList.Count));
            foreach (FishKeepnetChangeBase _iter6 in FishKeepnetChangeList)
            {
              _iter6.Write(op);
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
            foreach (BarnChangeBase _iter7 in BarnChangeList)
            {
              _iter7.Write(op);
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
            foreach (SiloChangeBase _iter8 in SiloChangeList)
            {
              _iter8.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // The stop marker closes the struct so the reader's field loop terminates.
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
