/*
 * Carries a skill's new experience total, its skill type and its new level, and serializes them
 * with Thrift. Setters raise Isset flags, and Write sends only flagged fields. Read accepts fields
 * in any order and skips any whose ID or wire type does not match.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class SkillChangeLevel : TBase
  {
    private int _NewExp;
    private QuavaRix.Blueprint.SkillType _SkillType;
    /// <summary>
    /// The level travels as I16 in field 3. If a stream carries it as I32, Read skips it, leaving
    /// NewLevel at zero with its flag unset.
    /// </summary>
    private short _NewLevel;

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

    public short NewLevel
    {
      get
      {
        return _NewLevel;
      }
      set
      {
        __isset.NewLevel = true;
        this._NewLevel = value;
      }
    }

    /// <summary>
    /// Lets a default value be told apart from an assigned one. For example, setting NewLevel = 0
    /// raises its flag, so Write still sends field 3 holding 0.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool NewExp;
      public bool SkillType;
      public bool NewLevel;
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
          // If an ID repeats in the stream, the later value overwrites the earlier one through the
          // setter and the flag stays set.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                NewExp = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                SkillType = (QuavaRix.Blueprint.SkillType)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I16)
              {
                NewLevel = ip.ReadI16();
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
        TStruct struc = new TStruct("SkillChangeLevel");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Fields are emitted in ascending ID order, 1 to 3, each only if flagged. WriteFieldStop
        // then closes the struct even when none were written.
        if (__isset.NewExp)
        {
          field.Name = "NewExp";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(NewExp);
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
        if (__isset.NewLevel)
        {
          field.Name = "NewLevel";
          field.Type = TType.I16;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI16(NewLevel);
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
