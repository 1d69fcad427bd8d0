/*
 * Holds a 32-bit FurnitureRef and a 16-bit SlotNo as a Thrift struct with field IDs 1 and 2. Each
 * setter flags its field in __isset. Read walks fields until the stop marker, assigns known IDs
 * through the setters and skips anything else. Write emits only flagged fields, in ID order, so a
 * value read from the wire round-trips, while a field never received stays zero and is left out
 * when written.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class Linoleum : TBase
  {
    private int _FurnitureRef;
    private short _SlotNo;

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

    public short SlotNo
    {
      get
      {
        return _SlotNo;
      }
      set
      {
        __isset.SlotNo = true;
        this._SlotNo = value;
      }
    }

    /// <summary>
    /// Presence flags, one per field, default to false, and nothing here clears them once set.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool FurnitureRef;
      public bool SlotNo;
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
            // Fields may arrive in any order, and a repeated ID overwrites the earlier value.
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
              if (field.Type == TType.I16)
              {
                SlotNo = ip.ReadI16();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // Unknown IDs are skipped by their declared type, so the reader stays aligned on the
              // next field header.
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
        TStruct struc = new TStruct("Linoleum");
        op.WriteStructBegin(struc);
        // One TField is reused; every branch sets Name, Type and ID before writing, so no value
        // leaks from one field to the next.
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
        if (__isset.SlotNo)
        {
          field.Name = "SlotNo";
          field.Type = TType.I16;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI16(SlotNo);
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
