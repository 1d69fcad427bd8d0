/*
 * Wraps two nested structs for Thrift serialization: an AvatarFishingChangeGrade under field ID 1
 * and an AvatarFishingChangeRewardGrade under ID 2. Read builds a new child for each struct-typed
 * field and passes the same protocol to that child's Read. The child consumes its own fields up to
 * its stop marker, and then this loop resumes. Write mirrors this by calling each child's Write
 * between the field header and footer.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AvatarFishingChangeBase : TBase
  {
    private AvatarFishingChangeGrade _AvatarFishingChangeGrade;
    private AvatarFishingChangeRewardGrade _AvatarFishingChangeRewardGrade;

    public AvatarFishingChangeGrade AvatarFishingChangeGrade
    {
      get
      {
        return _AvatarFishingChangeGrade;
      }
      set
      {
        __isset.AvatarFishingChangeGrade = true;
        this._AvatarFishingChangeGrade = value;
      }
    }

    public AvatarFishingChangeRewardGrade AvatarFishingChangeRewardGrade
    {
      get
      {
        return _AvatarFishingChangeRewardGrade;
      }
      set
      {
        __isset.AvatarFishingChangeRewardGrade = true;
        this._AvatarFishingChangeRewardGrade = value;
      }
    }

    /// <summary>
    /// These flags alone do not decide what Write emits, because each struct field also needs a
    /// non-null child to be sent.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool AvatarFishingChangeGrade;
      public bool AvatarFishingChangeRewardGrade;
    }

    public void Read(TProtocol ip)
    {
      // Raised before any read and lowered in finally, so each level of nesting adds one to the
      // protocol's depth count. The count is restored even when a child's Read throws.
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
                // A new object is made each time, so a repeated field 1 in the stream replaces the
                // earlier child instead of merging into it.
                AvatarFishingChangeGrade = new AvatarFishingChangeGrade();
                AvatarFishingChangeGrade.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.Struct)
              {
                AvatarFishingChangeRewardGrade = new AvatarFishingChangeRewardGrade();
                AvatarFishingChangeRewardGrade.Read(ip);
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
        TStruct struc = new TStruct("AvatarFishingChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Assigning null through the setter still raises the flag. The null test is what keeps
        // such a child out of the output, and the field is simply omitted.
        if (AvatarFishingChangeGrade != null && __isset.AvatarFishingChangeGrade)
        {
          field.Name = "AvatarFishingChangeGrade";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          AvatarFishingChangeGrade.Write(op);
          op.WriteFieldEnd();
        }
        if (AvatarFishingChangeRewardGrade != null && __isset.AvatarFishingChangeRewardGrade)
        {
          field.Name = "AvatarFishingChangeRewardGrade";
          field.Type = TType.Struct;
          field.ID = 2;
          op.WriteFieldBegin(field);
          AvatarFishingChangeRewardGrade.Write(op);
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
