/*
 * Records a count update for one furniture reference as five Thrift fields: the reference itself,
 * two 32-bit deltas and two 16-bit new totals, one each for unused and used. Read decodes each
 * field by ID after checking its wire type, and Write emits every field whose setter has been
 * called, in ID order 1 to 5. Nothing here checks that a delta agrees with the new total; each
 * value travels independently.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FurnitureItemChangeCount : TBase
  {
    private int _FurnitureRef;
    /// <summary>
    /// Deltas are 32-bit while the matching new counts are 16-bit, so a delta can hold values the
    /// count fields cannot, such as 40000.
    /// </summary>
    private int _DeltaUnusedCount;
    private short _NewUnusedCount;
    private short _NewUsedCount;
    private int _DeltaUsedCount;

    public int FurnitureRef
    {
      get
      {
        return _FurnitureRef;
      }
      set
      {
        __isset.FurnitureRef = true;
        this._FurnitureRef = value;
      }
    }

    public int DeltaUnusedCount
    {
      get
      {
        return _DeltaUnusedCount;
      }
      set
      {
        __isset.DeltaUnusedCount = true;
        this._DeltaUnusedCount = value;
      }
    }

    public short NewUnusedCount
    {
      get
      {
        return _NewUnusedCount;
      }
      set
      {
        __isset.NewUnusedCount = true;
        this._NewUnusedCount = value;
      }
    }

    public short NewUsedCount
    {
      get
      {
        return _NewUsedCount;
      }
      set
      {
        __isset.NewUsedCount = true;
        this._NewUsedCount = value;
      }
    }

    public int DeltaUsedCount
    {
      get
      {
        return _DeltaUsedCount;
      }
      set
      {
        __isset.DeltaUsedCount = true;
        this._DeltaUsedCount = value;
      }
    }

    /// <summary>
    /// Flags make a set zero distinct from an untouched field: assigning DeltaUsedCount = 0 causes
    /// field 5 to be written, while leaving it untouched omits it.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool FurnitureRef;
      public bool DeltaUnusedCount;
      public bool NewUnusedCount;
      public bool NewUsedCount;
      public bool DeltaUsedCount;
    }

    public void Read(TProtocol ip)
    {
      // Paired with the decrement in finally, so the counter returns to its prior value whether
      // decoding ends at the stop marker or by an exception.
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
          // Fields may arrive in any order. The switch assigns by ID, so field 5 arriving before
          // field 1 decodes the same.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                FurnitureRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                DeltaUnusedCount = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              // A sender that writes field 3 as I32 instead of I16 has it skipped, leaving
              // NewUnusedCount at 0 with its flag still false.
              if (field.Type == TType.I16)
              {
                NewUnusedCount = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 4:
              if (field.Type == TType.I16)
              {
                NewUsedCount = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I32)
              {
                DeltaUsedCount = ip.ReadI32();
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
        TStruct struc = new TStruct("FurnitureItemChangeCount");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.FurnitureRef)
        {
          field.Name = "FurnitureRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(FurnitureRef);
          op.WriteFieldEnd();
        }
        if (__isset.DeltaUnusedCount)
        {
          field.Name = "DeltaUnusedCount";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(DeltaUnusedCount);
          op.WriteFieldEnd();
        }
        if (__isset.NewUnusedCount)
        {
          field.Name = "NewUnusedCount";
          field.Type = TType.I16;
          field.ID = 3;
          op.WriteFieldBegin(field);
          // WriteI16 takes a short, so NewUnusedCount is limited to -32768 through 32767 on the
          // wire.
          op.WriteI16(NewUnusedCount);
          op.WriteFieldEnd();
        }
        if (__isset.NewUsedCount)
        {
          field.Name = "NewUsedCount";
          field.Type = TType.I16;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI16(NewUsedCount);
          op.WriteFieldEnd();
        }
        if (__isset.DeltaUsedCount)
        {
          field.Name = "DeltaUsedCount";
          field.Type = TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI32(DeltaUsedCount);
          op.WriteFieldEnd();
        }
        // The stop marker is what ends the reading loop, and every struct written here is closed
        // with it, even when no field was set.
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
