/*
 * Describes one skill entry as a skill-kind enum, a 16-bit level and a 32-bit experience value
 * under Thrift IDs 1 to 3. Each setter flags its value. Read matches each incoming field on both
 * ID and exact wire type, and Write sends the flagged fields with those same types, so the two
 * sides stay symmetric.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AvatarSkill : TBase
  {
    private QuavaRix.Blueprint.SkillType _SkillType;
    private short _SkillLevel;
    private int _SkillExp;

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

    public short SkillLevel
    {
      get
      {
        return _SkillLevel;
      }
      set
      {
        __isset.SkillLevel = true;
        this._SkillLevel = value;
      }
    }

    public int SkillExp
    {
      get
      {
        return _SkillExp;
      }
      set
      {
        __isset.SkillExp = true;
        this._SkillExp = value;
      }
    }

    /// <summary>
    /// The flags start out all false, so a freshly constructed instance writes only the Stop
    /// marker.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool SkillType;
      public bool SkillLevel;
      public bool SkillExp;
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
                // The enum cast accepts any int unchecked.
                SkillType = (QuavaRix.Blueprint.SkillType)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              // The level is expected as I16. A field 2 typed I32 does not match, so it is skipped
              // and SkillLevel stays unset.
              if (field.Type == TType.I16)
              {
                // The value's range is that of short, -32768 to 32767.
                SkillLevel = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                SkillExp = ip.ReadI32();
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
        // Restores the depth count even when a read throws partway through the struct.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("AvatarSkill");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Fields are written in ID order 1, 2, 3, but Read does not depend on that order because
        // it dispatches on ID.
        if (__isset.SkillType)
        {
          field.Name = "SkillType";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32((int)SkillType);
          op.WriteFieldEnd();
        }
        if (__isset.SkillLevel)
        {
          field.Name = "SkillLevel";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Must stay I16 to match the type test in Read; a level sent as I32 would be skipped
          // there.
          op.WriteI16(SkillLevel);
          op.WriteFieldEnd();
        }
        if (__isset.SkillExp)
        {
          field.Name = "SkillExp";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(SkillExp);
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
