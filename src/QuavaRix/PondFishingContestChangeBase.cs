/*
 * Bundles four kinds of contest change, each an optional nested struct in fields 1 to 4: an add, a
 * player join, a player rank and a player record. Read fills whichever of the four arrive and
 * leaves the rest null and unflagged. Write sends every slot that is both flagged and non-null, in
 * ID order. The code allows more than one slot at once, so a reader checks each property for null
 * to learn what the message carries.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class PondFishingContestChangeBase : TBase
  {
    private PondFishingContestChangeAdd _PondFishingContestChangeAdd;
    private PondFishingContestChangePlayerJoin _PondFishingContestChangePlayerJoin;
    private PondFishingContestChangePlayerRank _PondFishingContestChangePlayerRank;
    private PondFishingContestChangePlayerRecord _PondFishingContestChangePlayerRecord;

    public PondFishingContestChangeAdd PondFishingContestChangeAdd
    {
      get
      {
        return _PondFishingContestChangeAdd;
      }
      set
      {
        __isset.PondFishingContestChangeAdd = true;
        this._PondFishingContestChangeAdd = value;
      }
    }

    public PondFishingContestChangePlayerJoin PondFishingContestChangePlayerJoin
    {
      get
      {
        return _PondFishingContestChangePlayerJoin;
      }
      set
      {
        __isset.PondFishingContestChangePlayerJoin = true;
        this._PondFishingContestChangePlayerJoin = value;
      }
    }

    public PondFishingContestChangePlayerRank PondFishingContestChangePlayerRank
    {
      get
      {
        return _PondFishingContestChangePlayerRank;
      }
      set
      {
        __isset.PondFishingContestChangePlayerRank = true;
        this._PondFishingContestChangePlayerRank = value;
      }
    }

    public PondFishingContestChangePlayerRecord PondFishingContestChangePlayerRecord
    {
      get
      {
        return _PondFishingContestChangePlayerRecord;
      }
      set
      {
        __isset.PondFishingContestChangePlayerRecord = true;
        this._PondFishingContestChangePlayerRecord = value;
      }
    }

    /// <summary>
    /// There is one flag per slot, raised only by the property setters. The default struct leaves
    /// all four false, so a new instance writes an empty struct.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool PondFishingContestChangeAdd;
      public bool PondFishingContestChangePlayerJoin;
      public bool PondFishingContestChangePlayerRank;
      public bool PondFishingContestChangePlayerRecord;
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
              if (field.Type == TType.Struct)
              {
                // Each case creates the nested object before reading into it, so a slot gets a new
                // instance on every matching field, and a repeated ID keeps only the last one.
                PondFishingContestChangeAdd = new PondFishingContestChangeAdd();
                PondFishingContestChangeAdd.Read(ip);
              }
              else
              {
                // A slot whose wire type is not Struct is skipped and its property stays null,
                // while the other slots still decode.
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                PondFishingContestChangePlayerJoin = new PondFishingContestChangePlayerJoin();
                PondFishingContestChangePlayerJoin.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.Struct)
              {
                PondFishingContestChangePlayerRank = new PondFishingContestChangePlayerRank();
                PondFishingContestChangePlayerRank.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.Struct)
              {
                PondFishingContestChangePlayerRecord = new PondFishingContestChangePlayerRecord();
                PondFishingContestChangePlayerRecord.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // IDs above 4 are skipped by type, so a stream that carries an unknown change kind
              // decodes with all four properties null.
              TProtocolUtil.Skip(ip, field.Type);
              break;
          }
          ip.ReadFieldEnd();
        }
        ip.ReadStructEnd();
      }
      finally
      {
        // The depth is lowered in finally, so it stays balanced even when a nested Read throws
        // part way through.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("PondFishingContestChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // For example, with only PondFishingContestChangePlayerRank assigned, Write emits field 3
        // and the stop marker and nothing else.
        if (PondFishingContestChangeAdd != null && __isset.PondFishingContestChangeAdd)
        {
          field.Name = "PondFishingContestChangeAdd";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          // The work is handed to the nested struct's Write, so its encoding follows that type's
          // own presence rules.
          PondFishingContestChangeAdd.Write(op);
          op.WriteFieldEnd();
        }
        // Slots are checked independently, so setting both a join and a record writes fields 2 and
        // 4, in that order.
        if (PondFishingContestChangePlayerJoin != null && __isset.PondFishingContestChangePlayerJoin)
        {
          field.Name = "PondFishingContestChangePlayerJoin";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          PondFishingContestChangePlayerJoin.Write(op);
          op.WriteFieldEnd();
        }
        if (PondFishingContestChangePlayerRank != null && __isset.PondFishingContestChangePlayerRank)
        {
          field.Name = "PondFishingContestChangePlayerRank";
          field.Type = TType.Struct;
          field.ID = 3;
          op.WriteFieldBegin(field);
          PondFishingContestChangePlayerRank.Write(op);
          op.WriteFieldEnd();
        }
        if (PondFishingContestChangePlayerRecord != null && __isset.PondFishingContestChangePlayerRecord)
        {
          field.Name = "PondFishingContestChangePlayerRecord";
          field.Type = TType.Struct;
          field.ID = 4;
          op.WriteFieldBegin(field);
          PondFishingContestChangePlayerRecord.Write(op);
          op.WriteFieldEnd();
        }
        // The stop marker closes the field list even when no slot was written, so an empty change
        // still reads back as a valid struct.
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
