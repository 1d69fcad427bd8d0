/*
 * Carries a result code, a list of aquarium changes and an optional fish reward, read from and
 * written to a Thrift protocol. Setters record presence in __isset. Write emits a field only when
 * its flag is set and, for the list and struct fields, when the reference is also non-null. Nested
 * AquariumChangeBase and AquariumFishRewardInfo values serialise themselves through their own Read
 * and Write, which are called inside this struct's field framing.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AquariumCompleteAck : AckBase, TBase
  {
    private AquariumResult _Result;
    private List<AquariumChangeBase> _AquariumChangeList;
    private AquariumFishRewardInfo _FishRewardInfo;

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
        // Assigning null still sets the flag, but the null check in Write then leaves field 2 out,
        // so a reader sees it as absent.
        __isset.AquariumChangeList = true;
        this._AquariumChangeList = value;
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

    private Isset __isset;
    private struct Isset
    {
      public bool Result;
      public bool AquariumChangeList;
      public bool FishRewardInfo;
    }

    public void Read(TProtocol ip)
    {
      // The increment here and the decrement in finally keep the protocol's depth count balanced,
      // even when a nested Read throws part way through.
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
                  // A fresh list replaces any earlier one, so a repeated field 2 keeps only its
                  // last occurrence. A count of zero yields an empty, flagged list rather than
                  // null, and Write sends that empty list back.
                  AquariumChangeList = new List<AquariumChangeBase>();
                  TList _list1 = ip.ReadListBegin();
                  // Each of the header's Count elements is read as an AquariumChangeBase struct.
                  // For a header of 3, three element bodies are consumed before ReadListEnd.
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
              if (field.Type == TType.Struct)
              {
                FishRewardInfo = new AquariumFishRewardInfo();
                FishRewardInfo.Read(ip);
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
        TStruct struc = new TStruct("AquariumCompleteAck");
        op.WriteStructBegin(struc);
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
        if (AquariumChangeList != null && __isset.AquariumChangeList)
        {
          field.Name = "AquariumChangeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // The header declares struct elements and the current Count. Every element must be
            // non-null, because each one writes itself. The list must not change during the
            // foreach, or it throws InvalidOperationException after the header is already written.
            op.WriteListBegin(new TList(TType.Struct, AquariumChangeList.Count));
            foreach (AquariumChangeBase _iter2 in AquariumChangeList)
            {
              _iter2.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (FishRewardInfo != null && __isset.FishRewardInfo)
        {
          field.Name = "FishRewardInfo";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          FishRewardInfo.Write(op);
          op.WriteFieldEnd();
        }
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
