/*
 * Describes a ranked avatar for Thrift transfer: a gender from the Blueprint enum, an outfit
 * struct and a town id. Read dispatches on field IDs 1 to 3 and hands the outfit to
 * AvatarOutfit.Read. Write emits only flagged fields, and also requires the outfit to be non-null.
 * FameRankingRankerAck carries one of these as its Ranker field.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FameRankingRanker : TBase
  {
    /// <summary>
    /// On the wire this enum is a plain I32.
    /// </summary>
    private QuavaRix.Blueprint.Gender _Gender;
    private AvatarOutfit _Outfit;
    private long _TownId;

    public QuavaRix.Blueprint.Gender Gender
    {
      get
      {
        return _Gender;
      }
      set
      {
        __isset.Gender = true;
        this._Gender = value;
      }
    }

    public AvatarOutfit Outfit
    {
      get
      {
        return _Outfit;
      }
      set
      {
        __isset.Outfit = true;
        this._Outfit = value;
      }
    }

    public long TownId
    {
      get
      {
        return _TownId;
      }
      set
      {
        __isset.TownId = true;
        this._TownId = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Gender;
      public bool Outfit;
      public bool TownId;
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
                // Gender is stored from any 32-bit value without checking it against the defined
                // enum members.
                Gender = (QuavaRix.Blueprint.Gender)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                // Read fills the outfit after it is assigned; a repeated field 2 replaces the
                // previous outfit object.
                Outfit = new AvatarOutfit();
                Outfit.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I64)
              {
                TownId = ip.ReadI64();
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
        TStruct struc = new TStruct("FameRankingRanker");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Fields are written in ID order 1, 2, 3; Read does not depend on that order, because it
        // dispatches on ID.
        if (__isset.Gender)
        {
          field.Name = "Gender";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Gender);
          op.WriteFieldEnd();
        }
        // An outfit set to null is flagged but skipped here.
        if (Outfit != null && __isset.Outfit)
        {
          field.Name = "Outfit";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          Outfit.Write(op);
          op.WriteFieldEnd();
        }
        // TownId is written as soon as its flag is set, even when its value is 0.
        if (__isset.TownId)
        {
          field.Name = "TownId";
          field.Type = TType.I64;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI64(TownId);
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
