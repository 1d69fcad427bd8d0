/*
 * One ranked participant record holding rank, a list of fish sizes, nickname, player id, a
 * rewarded flag and a fame amount, as Thrift fields 1 to 6. Setters raise flags in __isset that
 * Write consults. The two reference fields, FishSizeList and Nickname, must also be non-null to be
 * sent. Unlike the other lists in these messages, the size list holds plain I32 values read and
 * written inline, not nested structs.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class PondFishingPlayer : TBase
  {
    private int _Rank;
    private List<int> _FishSizeList;
    private string _Nickname;
    private long _PlayerId;
    private bool _Rewarded;
    private int _RewardFame;

    public int Rank
    {
      get
      {
        return _Rank;
      }
      set
      {
        __isset.Rank = true;
        this._Rank = value;
      }
    }

    public List<int> FishSizeList
    {
      get
      {
        return _FishSizeList;
      }
      set
      {
        __isset.FishSizeList = true;
        this._FishSizeList = value;
      }
    }

    public string Nickname
    {
      get
      {
        return _Nickname;
      }
      set
      {
        __isset.Nickname = true;
        this._Nickname = value;
      }
    }

    public long PlayerId
    {
      get
      {
        return _PlayerId;
      }
      set
      {
        __isset.PlayerId = true;
        this._PlayerId = value;
      }
    }

    public bool Rewarded
    {
      get
      {
        return _Rewarded;
      }
      set
      {
        __isset.Rewarded = true;
        this._Rewarded = value;
      }
    }

    public int RewardFame
    {
      get
      {
        return _RewardFame;
      }
      set
      {
        __isset.RewardFame = true;
        this._RewardFame = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Rank;
      public bool FishSizeList;
      public bool Nickname;
      public bool PlayerId;
      public bool Rewarded;
      public bool RewardFame;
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
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                Rank = ip.ReadI32();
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
                  // The list is rebuilt on every arrival of field 2, so sizes from a repeated
                  // field replace the earlier ones instead of appending.
                  FishSizeList = new List<int>();
                  TList _list1 = ip.ReadListBegin();
                  // For a header count of 3 the loop reads three I32 values in sequence, so 12,
                  // 30, 7 become [12, 30, 7] in wire order; no sorting or bounds check is applied.
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    int _elem1 = ip.ReadI32();
                    FishSizeList.Add(_elem1);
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
              if (field.Type == TType.String)
              {
                Nickname = ip.ReadString();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I64)
              {
                PlayerId = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.Bool)
              {
                // Only a wire type of Bool is accepted. Otherwise Rewarded stays false and
                // unflagged, the same as a record where it was never sent.
                Rewarded = ip.ReadBool();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I32)
              {
                RewardFame = ip.ReadI32();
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
        TStruct struc = new TStruct("PondFishingPlayer");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.Rank)
        {
          field.Name = "Rank";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(Rank);
          op.WriteFieldEnd();
        }
        // An assigned empty list passes both checks and is written with count 0, while a null list
        // is omitted even if the setter was called.
        if (FishSizeList != null && __isset.FishSizeList)
        {
          field.Name = "FishSizeList";
          field.Type = TType.List;
          field.ID = 2;
          op.WriteFieldBegin(field);
          {
            // Elements are declared I32 in the header, matching the ReadI32 loop on the reading
            // side. The count goes first so the reader knows how many values follow.
            op.WriteListBegin(new TList(TType.I32, FishSizeList.Count));
            foreach (int _iter2 in FishSizeList)
            {
              op.WriteI32(_iter2);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (Nickname != null && __isset.Nickname)
        {
          field.Name = "Nickname";
          field.Type = TType.String;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteString(Nickname);
          op.WriteFieldEnd();
        }
        if (__isset.PlayerId)
        {
          field.Name = "PlayerId";
          field.Type = TType.I64;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI64(PlayerId);
          op.WriteFieldEnd();
        }
        // A false Rewarded is still written once flagged, so the receiver sees an explicit false
        // rather than an absent field.
        if (__isset.Rewarded)
        {
          field.Name = "Rewarded";
          field.Type = TType.Bool;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteBool(Rewarded);
          op.WriteFieldEnd();
        }
        // RewardFame follows the same rule as Rank: it is sent whenever flagged, including 0 or
        // negative values.
        if (__isset.RewardFame)
        {
          field.Name = "RewardFame";
          field.Type = TType.I32;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI32(RewardFame);
          op.WriteFieldEnd();
        }
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        // This runs on every exit path, keeping the depth count balanced even when a write fails
        // partway.
        op.DecrementRecursionDepth();
      }
    }
  }
}
