/*
 * Carries three optional numbers as a Thrift struct with IDs 1 to 3: ArtifactRef and
 * DeltaItemCount as 32-bit ints, and NewItemCount as a 16-bit short. Each setter records its field
 * in Isset. Write emits the flagged fields in ID order followed by a stop marker, and Read loops
 * until that marker, assigning through the setters. The mixed widths must match on both sides,
 * because Read checks each ID's wire type before accepting it.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class ArtifactItemChangeCount : TBase
  {
    private int _ArtifactRef;
    private int _DeltaItemCount;
    /// <summary>
    /// Only -32768 to 32767 fit. An unchecked int-to-short cast by a caller wraps, so 40000 would
    /// be stored as 40000 - 65536 = -25536.
    /// </summary>
    private short _NewItemCount;

    public int ArtifactRef
    {
      get
      {
        return _ArtifactRef;
      }
      set
      {
        __isset.ArtifactRef = true;
        this._ArtifactRef = value;
      }
    }

    public int DeltaItemCount
    {
      get
      {
        return _DeltaItemCount;
      }
      set
      {
        __isset.DeltaItemCount = true;
        this._DeltaItemCount = value;
      }
    }

    public short NewItemCount
    {
      get
      {
        return _NewItemCount;
      }
      set
      {
        __isset.NewItemCount = true;
        this._NewItemCount = value;
      }
    }

    /// <summary>
    /// Each flag is set only by its property setter, so Write treats a value read from input and
    /// one assigned in code alike.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool ArtifactRef;
      public bool DeltaItemCount;
      public bool NewItemCount;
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
                ArtifactRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                DeltaItemCount = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              // If a peer sends field 3 as I32, it is skipped. NewItemCount keeps its old value (0
              // on a new object) and its flag stays false, so Write then leaves it out.
              if (field.Type == TType.I16)
              {
                NewItemCount = ip.ReadI16();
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

    /// <summary>
    /// Numbers have no null case, so only the flags decide what is written, and an assigned 0 is
    /// still sent.
    /// </summary>
    public void Write(TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("ArtifactItemChangeCount");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.ArtifactRef)
        {
          field.Name = "ArtifactRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ArtifactRef);
          op.WriteFieldEnd();
        }
        if (__isset.DeltaItemCount)
        {
          field.Name = "DeltaItemCount";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(DeltaItemCount);
          op.WriteFieldEnd();
        }
        if (__isset.NewItemCount)
        {
          field.Name = "NewItemCount";
          field.Type = TType.I16;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI16(NewItemCount);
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
