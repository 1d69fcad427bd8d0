/*
 * Carries an achievement reference and a group reference as Thrift 32-bit integers under field IDs
 * 1 and 2. Setters flag fields, Read decodes through the setters, and Write sends only flagged
 * fields. A request with only GroupRef assigned therefore goes out without field 1.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  /// <summary>
  /// Read and Write touch only the two fields declared here, so nothing from ReqBase is encoded.
  /// </summary>
  public class AchievementRewardCollectReq : ReqBase, TBase
  {
    private int _AchievementRef;
    private int _GroupRef;

    public int AchievementRef
    {
      get
      {
        return _AchievementRef;
      }
      set
      {
        __isset.AchievementRef = true;
        this._AchievementRef = value;
      }
    }

    public int GroupRef
    {
      get
      {
        return _GroupRef;
      }
      set
      {
        __isset.GroupRef = true;
        this._GroupRef = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool AchievementRef;
      public bool GroupRef;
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
                // Accepted only as I32; any other wire type under ID 1 is skipped, and
                // AchievementRef stays unset.
                AchievementRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                GroupRef = ip.ReadI32();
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
        // Lowered in finally, so a failed read still leaves the depth counter balanced.
        ip.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("AchievementRewardCollectReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Example: AchievementRef = 40 and GroupRef = 3 produce field 1 (40), field 2 (3) and then
        // Stop.
        if (__isset.AchievementRef)
        {
          field.Name = "AchievementRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(AchievementRef);
          op.WriteFieldEnd();
        }
        if (__isset.GroupRef)
        {
          field.Name = "GroupRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(GroupRef);
          op.WriteFieldEnd();
        }
        // The Stop marker ends the struct, and Read's loop relies on it.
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
