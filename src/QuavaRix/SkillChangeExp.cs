/*
 * Holds one skill's experience update (a 64-bit delta, the skill type and a 32-bit new total) and
 * moves it to and from a Thrift protocol stream. Each property setter raises a matching flag in
 * the private Isset struct. Write emits only flagged fields, so a value never assigned is absent
 * from the stream rather than sent as zero. Read walks fields until the Stop marker and matches
 * each on both field ID and wire type. A field whose ID is unknown or whose type differs is
 * skipped whole, so the reader stays aligned with the next field header.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class SkillChangeExp : TBase
  {
    /// <summary>
    /// Kept as long while NewExp is int: field 1 travels as I64 and field 3 as I32, so the delta
    /// has the wider range.
    /// </summary>
    private long _DeltaExp;
    private QuavaRix.Blueprint.SkillType _SkillType;
    private int _NewExp;

    public long DeltaExp
    {
      get
      {
        return _DeltaExp;
      }
      set
      {
        __isset.DeltaExp = true;
        this._DeltaExp = value;
      }
    }

    public QuavaRix.Blueprint.SkillType SkillType
    {
      get
      {
        return _SkillType;
      }
      set
      {
        __isset.SkillType = true;
        this._SkillType = value;
      }
    }

    public int NewExp
    {
      get
      {
        return _NewExp;
      }
      set
      {
        __isset.NewExp = true;
        this._NewExp = value;
      }
    }

    /// <summary>
    /// Starts all false. Only a setter call raises a flag, even one assigning zero, and Read sets
    /// values through those same setters.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool DeltaExp;
      public bool SkillType;
      public bool NewExp;
    }

    public void Read(TProtocol ip)
    {
      // Paired with the decrement in finally, so the protocol's depth count returns to its prior
      // value even when a read throws partway.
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
              if (field.Type == TType.I64)
              {
                DeltaExp = ip.ReadI64();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                // The cast does not check the number against the enum's defined members, so an
                // unlisted value from the stream is stored unchanged.
                SkillType = (QuavaRix.Blueprint.SkillType)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                NewExp = ip.ReadI32();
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
        TStruct struc = new TStruct("SkillChangeExp");
        op.WriteStructBegin(struc);
        // One TField instance is reused; its name, type and ID are overwritten before each
        // WriteFieldBegin.
        TField field = new TField();
        if (__isset.DeltaExp)
        {
          field.Name = "DeltaExp";
          field.Type = TType.I64;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI64(DeltaExp);
          op.WriteFieldEnd();
        }
        if (__isset.SkillType)
        {
          field.Name = "SkillType";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32((int)SkillType);
          op.WriteFieldEnd();
        }
        if (__isset.NewExp)
        {
          field.Name = "NewExp";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(NewExp);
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
