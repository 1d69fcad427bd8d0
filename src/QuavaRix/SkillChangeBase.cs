/*
 * Holds up to two optional nested structs, SkillChangeExp as field 1 and SkillChangeLevel as field
 * 2, over a Thrift protocol. Read creates each child when its field appears with type Struct and
 * lets the child decode itself from the same protocol. Write emits each child that is assigned and
 * non-null, wrapped in field markers. Either child, both, or neither may be present.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class SkillChangeBase : TBase
  {
    private SkillChangeExp _SkillChangeExp;
    private SkillChangeLevel _SkillChangeLevel;

    public SkillChangeExp SkillChangeExp
    {
      get
      {
        return _SkillChangeExp;
      }
      set
      {
        __isset.SkillChangeExp = true;
        this._SkillChangeExp = value;
      }
    }

    public SkillChangeLevel SkillChangeLevel
    {
      get
      {
        return _SkillChangeLevel;
      }
      set
      {
        __isset.SkillChangeLevel = true;
        this._SkillChangeLevel = value;
      }
    }

    /// <summary>
    /// Both flags may be true at once, and nothing here requires that exactly one child is present.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool SkillChangeExp;
      public bool SkillChangeLevel;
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
                // A fresh child is created on every read of field 1, so it replaces any earlier
                // one. Its own Read consumes the nested struct through to its stop marker.
                SkillChangeExp = new SkillChangeExp();
                SkillChangeExp.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                SkillChangeLevel = new SkillChangeLevel();
                SkillChangeLevel.Read(ip);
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
        TStruct struc = new TStruct("SkillChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // The null test matters because the setter flags the field even when it is given null. The
        // child's Write would otherwise be called on null.
        if (SkillChangeExp != null && __isset.SkillChangeExp)
        {
          field.Name = "SkillChangeExp";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          SkillChangeExp.Write(op);
          op.WriteFieldEnd();
        }
        if (SkillChangeLevel != null && __isset.SkillChangeLevel)
        {
          field.Name = "SkillChangeLevel";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          SkillChangeLevel.Write(op);
          op.WriteFieldEnd();
        }
        // The stop marker closes this struct, and the reading loop relies on it to end.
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
