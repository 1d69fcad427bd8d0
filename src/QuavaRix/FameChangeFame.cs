/*
 * Carries three ints, NewFameRef, OldFameRef and NewFamePoint, over a Thrift protocol under field
 * IDs 1, 2 and 3. Setters mark presence in __isset, Write emits only the marked fields in ID
 * order, and Read restores them through the setters until it reaches the Stop marker, skipping
 * unknown IDs and mismatched types.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class FameChangeFame : TBase
  {
    private int _NewFameRef;
    private int _OldFameRef;
    private int _NewFamePoint;

    public int NewFameRef
    {
      get
      {
        return _NewFameRef;
      }
      set
      {
        __isset.NewFameRef = true;
        this._NewFameRef = value;
      }
    }

    public int OldFameRef
    {
      get
      {
        return _OldFameRef;
      }
      set
      {
        __isset.OldFameRef = true;
        this._OldFameRef = value;
      }
    }

    public int NewFamePoint
    {
      get
      {
        return _NewFamePoint;
      }
      set
      {
        __isset.NewFamePoint = true;
        this._NewFamePoint = value;
      }
    }

    /// <summary>
    /// The flags only turn on, never off here, so a field assigned zero is written, and one never
    /// assigned, or skipped on read, is omitted.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool NewFameRef;
      public bool OldFameRef;
      public bool NewFamePoint;
    }

    public void Read(TProtocol ip)
    {
      // Restored in the finally block, so a nested failure leaves the depth balanced.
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
          // Every field must arrive as I32. Any other wire type for IDs 1 to 3 is skipped, and
          // that property keeps its earlier value and flag.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                NewFameRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                OldFameRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                // NewFamePoint here uses ID 3, while FameChangePoint carries a field of the same
                // name under ID 1, so the two cannot share a numbering.
                NewFamePoint = ip.ReadI32();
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
        TStruct struc = new TStruct("FameChangeFame");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.NewFameRef)
        {
          field.Name = "NewFameRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(NewFameRef);
          op.WriteFieldEnd();
        }
        if (__isset.OldFameRef)
        {
          field.Name = "OldFameRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(OldFameRef);
          op.WriteFieldEnd();
        }
        if (__isset.NewFamePoint)
        {
          field.Name = "NewFamePoint";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(NewFamePoint);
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
