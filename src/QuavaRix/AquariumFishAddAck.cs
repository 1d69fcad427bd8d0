/*
 * Carries a result code plus lists of aquarium, keepnet and main quest changes and an optional
 * fish reward, as fields 1 to 5 of a Thrift struct. Setters flag presence in __isset. Write sends
 * a field only when it is flagged and, for the four reference fields, non-null. Read walks
 * incoming fields until Stop, rebuilds each list element and the reward struct through their own
 * Read, and assigns through the setters, so a record that was read writes back the same fields.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AquariumFishAddAck : AckBase, TBase
  {
    private AquariumResult _Result;
    private List<AquariumChangeBase> _AquariumChangeList;
    private List<FishKeepnetChangeBase> _FishKeepnetChangeList;
    private AquariumFishRewardInfo _FishRewardInfo;
    private List<MainQuestChangeBase> _MainQuestChangeList;

    public AquariumResult Result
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

    public List<AquariumChangeBase> AquariumChangeList
    {
      get
      {
        return _AquariumChangeList;
      }
      set
      {
        __isset.AquariumChangeList = true;
        this._AquariumChangeList = value;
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

    public AquariumFishRewardInfo FishRewardInfo
    {
      get
      {
        return _FishRewardInfo;
      }
      set
      {
        __isset.FishRewardInfo = true;
        this._FishRewardInfo = value;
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

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool AquariumChangeList;
      public bool FishKeepnetChangeList;
      public bool FishRewardInfo;
      public bool MainQuestChangeList;
    }

    /// <summary>
    /// Field IDs decide the slot, not the order, so fields may arrive in any sequence. A repeated
    /// ID overwrites the earlier value, and a known ID with an unexpected wire type is skipped like
    /// an unknown one. Fields that are not present keep this instance's prior values.
    /// </summary>
    public void Read(TProtocol ip)
    {
      // The depth counter is decremented in finally, so an exception from a nested element Read
      // leaves the protocol's count balanced.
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
                Result = (AquariumResult)ip.ReadI32();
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
                  // A list header with count 0 gives an empty, flagged list, which Write later
                  // sends as an empty list rather than leaving field 2 out.
                  AquariumChangeList = new List<AquariumChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    AquariumChangeBase _elem1 = new AquariumChangeBase();
                    _elem1.Read(ip);
                    AquariumChangeList.Add(_elem1);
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
                  // Field 3 holds FishKeepnetChangeBase elements. The loop reads exactly the
                  // header's count, so a header of 4 consumes four element bodies before
                  // ReadListEnd.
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
              if (field.Type == TType.Struct)
              {
                // The reward struct is assigned before its Read runs, so even if that Read throws,
                // FishRewardInfo is already non-null and flagged.
                FishRewardInfo = new AquariumFishRewardInfo();
                FishRewardInfo.Read(ip);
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
                  // Field 5 is read the same way into a new MainQuestChangeBase list, replacing
                  // any list this instance held.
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
        TStruct struc = new TStruct("AquariumFishAddAck");
        op.WriteStructBegin(struc);
        // A single TField is reused; each block below sets Name, Type and ID afresh before
        // WriteFieldBegin.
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
        // This block is skipped when the list is null even if its flag is set, so assigning null
        // removes field 2 from the output.
        if (AquariumChangeList != null && __isset.AquariumChangeList)
        {
          field.Name = "AquariumChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header announces struct elements and the list's Count, so for 3 entries the
            // reader expects exactly three struct bodies. Every element must therefore be
            // non-null, and the list must not change while the foreach runs.
            op.WriteListBegin(new TList(TType.Struct, AquariumChangeList.Count));
            foreach (AquariumChangeBase _iter4 in AquariumChangeList)
            {
              _iter4.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Fields are written in ID order 1 to 5, though Read accepts them in any order.
        if (FishKeepnetChangeList != null && __isset.FishKeepnetChangeList)
        {
          field.Name = "FishKeepnetChangeList";
          field.Type = TType.List;
          field.ID = 3;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FishKeepnetChangeList.Count));
            foreach (FishKeepnetChangeBase _iter5 in FishKeepnetChangeList)
            {
              _iter5.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (FishRewardInfo != null && __isset.FishRewardInfo)
        {
          field.Name = "FishRewardInfo";
          field.Type = TType.Struct;
          field.ID = 4;
          op.WriteFieldBegin(field);
          FishRewardInfo.Write(op);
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
            foreach (MainQuestChangeBase _iter6 in MainQuestChangeList)
            {
              _iter6.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Stop closes the struct; without it, the reader's loop would treat whatever follows as
        // another field header.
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
