/*
 * Holds a feed count and a last-update time and converts them to and from a Thrift protocol stream
 * as a struct with field 1 (i32) and field 2 (i64). Each property setter raises a matching flag in
 * __isset, and Write emits only flagged fields, so a new instance with nothing assigned serializes
 * as an empty struct. Read assigns through the same setters, so every field found on the wire is
 * flagged and will be written back out. The time travels as DateTime.Ticks and is rebuilt with the
 * DateTime(long) constructor, which drops DateTimeKind.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AquariumFishFeedInfo : TBase
  {
    private int _AquariumFishFeedCount;
    private DateTime _AquariumFishFeedLastUpdateAt;

    public int AquariumFishFeedCount
    {
      get
      {
        return _AquariumFishFeedCount;
      }
      set
      {
        __isset.AquariumFishFeedCount = true;
        this._AquariumFishFeedCount = value;
      }
    }

    public DateTime AquariumFishFeedLastUpdateAt
    {
      get
      {
        return _AquariumFishFeedLastUpdateAt;
      }
      set
      {
        __isset.AquariumFishFeedLastUpdateAt = true;
        this._AquariumFishFeedLastUpdateAt = value;
      }
    }

    /// <summary>
    /// Presence flags, one per field; they start false and only the property setters change them,
    /// always to true, so nothing here can unmark a field once it is assigned.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool AquariumFishFeedCount;
      public bool AquariumFishFeedLastUpdateAt;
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
                AquariumFishFeedCount = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I64)
              {
                // A tick count outside the DateTime range makes this constructor throw, which ends
                // Read; the rebuilt value always has Kind Unspecified.
                AquariumFishFeedLastUpdateAt = new DateTime(ip.ReadI64());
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
        TStruct struc = new TStruct("AquariumFishFeedInfo");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.AquariumFishFeedCount)
        {
          field.Name = "AquariumFishFeedCount";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(AquariumFishFeedCount);
          op.WriteFieldEnd();
        }
        if (__isset.AquariumFishFeedLastUpdateAt)
        {
          field.Name = "AquariumFishFeedLastUpdateAt";
          field.Type = TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI64(AquariumFishFeedLastUpdateAt.Ticks);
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
