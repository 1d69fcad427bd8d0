/*
 * Describes one aquarium placed on a grid: its reference, grid position, facing direction, state,
 * build time, the fish and fish tanks it holds and its fish reward info. Scalars travel as I32 or
 * I64 fields, the position and reward info as nested structs, and the fish and tanks as lists of
 * nested structs, each object decoding and encoding itself through the same protocol. Every setter
 * raises a presence flag, and Write emits only flagged fields, skipping reference-typed ones that
 * are null. Read fills properties through those setters, so decoded fields are flagged for a later
 * Write.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

namespace QuavaRix
{
  public class Aquarium : TBase
  {
    private int _AquariumRef;
    private GrPos _Pos;
    private QuavaRix.Blueprint.Direction _Direction;
    private AquariumState _State;
    /// <summary>
    /// Kept as a DateTime but sent as its ticks; see field 5 in Read and Write.
    /// </summary>
    private DateTime _BuildAt;
    private List<Fish> _FishList;
    private List<FishTank> _FishTankList;
    private AquariumFishRewardInfo _FishRewardInfo;

    public int AquariumRef
    {
      get
      {
        return _AquariumRef;
      }
      set
      {
        __isset.AquariumRef = true;
        this._AquariumRef = value;
      }
    }

    public GrPos Pos
    {
      get
      {
        return _Pos;
      }
      set
      {
        __isset.Pos = true;
        this._Pos = value;
      }
    }

    public QuavaRix.Blueprint.Direction Direction
    {
      get
      {
        return _Direction;
      }
      set
      {
        __isset.Direction = true;
        this._Direction = value;
      }
    }

    public AquariumState State
    {
      get
      {
        return _State;
      }
      set
      {
        __isset.State = true;
        this._State = value;
      }
    }

    public DateTime BuildAt
    {
      get
      {
        return _BuildAt;
      }
      set
      {
        __isset.BuildAt = true;
        this._BuildAt = value;
      }
    }

    public List<Fish> FishList
    {
      get
      {
        return _FishList;
      }
      set
      {
        __isset.FishList = true;
        this._FishList = value;
      }
    }

    public List<FishTank> FishTankList
    {
      get
      {
        return _FishTankList;
      }
      set
      {
        __isset.FishTankList = true;
        this._FishTankList = value;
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

    /// <summary>
    /// Flags start false and only setters raise them; reading into a reused instance leaves fields
    /// the stream lacks at their old values and flags.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool AquariumRef;
      public bool Pos;
      public bool Direction;
      public bool State;
      public bool BuildAt;
      public bool FishList;
      public bool FishTankList;
      public bool FishRewardInfo;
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
              // Every case checks the wire type before reading; a mismatch is skipped with
              // TProtocolUtil.Skip so the following fields still decode, and the property is left
              // alone.
              if (field.Type == TType.I32)
              {
                AquariumRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                // A new GrPos is made for each incoming field 2 and decodes its own fields; the
                // earlier Pos object is replaced, not updated.
                Pos = new GrPos();
                Pos.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                // Direction and State are plain int casts with no range check, so values with no
                // named member pass through and are written back as the same number.
                Direction = (QuavaRix.Blueprint.Direction)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I32)
              {
                State = (AquariumState)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I64)
              {
                // Ticks are 100-nanosecond units: 864,000,000,000 is exactly one day after
                // DateTime.MinValue. The result has Unspecified kind, and a count outside
                // DateTime's range makes the constructor throw.
                BuildAt = new DateTime(ip.ReadI64());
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
                  // The fish and tank lists are each rebuilt from scratch; a header count of 0
                  // still leaves a non-null empty list with its flag set.
                  FishList = new List<Fish>();
                  TList _list1 = ip.ReadListBegin();
                  for (int _i1 = 0; _i1 < _list1.Count; ++_i1)
                  {
                    Fish _elem1 = new Fish();
                    _elem1.Read(ip);
                    FishList.Add(_elem1);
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
                  FishTankList = new List<FishTank>();
                  TList _list2 = ip.ReadListBegin();
                  for (int _i2 = 0; _i2 < _list2.Count; ++_i2)
                  {
                    FishTank _elem2 = new FishTank();
                    _elem2.Read(ip);
                    FishTankList.Add(_elem2);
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
              if (field.Type == TType.Struct)
              {
                // Same replace-then-decode steps as Pos, for the reward info struct.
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
        TStruct struc = new TStruct("Aquarium");
        op.WriteStructBegin(struc);
        // Reused for each field; all three members are reset before every WriteFieldBegin.
        TField field = new TField();
        if (__isset.AquariumRef)
        {
          field.Name = "AquariumRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(AquariumRef);
          op.WriteFieldEnd();
        }
        // Pos needs both checks because null can be assigned through the setter, which still
        // raises the flag.
        if (Pos != null && __isset.Pos)
        {
          field.Name = "Pos";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          Pos.Write(op);
          op.WriteFieldEnd();
        }
        // Enum fields are written whenever flagged, a value of 0 included.
        if (__isset.Direction)
        {
          field.Name = "Direction";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Direction);
          op.WriteFieldEnd();
        }
        if (__isset.State)
        {
          field.Name = "State";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32((int)State);
          op.WriteFieldEnd();
        }
        if (__isset.BuildAt)
        {
          field.Name = "BuildAt";
          field.Type = TType.I64;
          field.ID = 5;
          op.WriteFieldBegin(field);
          // Only Ticks is sent, so DateTime.Kind is lost: a Utc and a Local value with equal ticks
          // encode the same.
          op.WriteI64(BuildAt.Ticks);
          op.WriteFieldEnd();
        }
        if (FishList != null && __isset.FishList)
        {
          field.Name = "FishList";
          field.Type = TType.List;
          field.ID = 6;
          op.WriteFieldBegin(field);
          {
            // The header count is taken from the list as it stands; each Fish then writes itself
            // as a nested struct.
            op.WriteListBegin(new TList(TType.Struct, FishList.Count));
            foreach (Fish _iter3 in FishList)
            {
              _iter3.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        if (FishTankList != null && __isset.FishTankList)
        {
          field.Name = "FishTankList";
          field.Type = TType.List;
          field.ID = 7;
          op.WriteFieldBegin(field);
          {
            op.WriteListBegin(new TList(TType.Struct, FishTankList.Count));
            foreach (FishTank _iter4 in FishTankList)
            {
              _iter4.Write(op);
            }
            op.WriteListEnd();
          }
          op.WriteFieldEnd();
        }
        // Reward info is the last field and is left out when null or never assigned.
        if (FishRewardInfo != null && __isset.FishRewardInfo)
        {
          field.Name = "FishRewardInfo";
          field.Type = TType.Struct;
          field.ID = 8;
          op.WriteFieldBegin(field);
          FishRewardInfo.Write(op);
          op.WriteFieldEnd();
        }
        // Stop closes the struct; without it the reader's loop would go on reading into whatever
        // follows.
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
