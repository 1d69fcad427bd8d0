/*
 * Holds two optional 32-bit integers, BarnCapacity as field 1 and BarnWareHouseRef as field 2, and
 * converts them to and from a Thrift struct. Each setter marks its field present. Write emits only
 * marked fields, in ID order. Read accepts fields in any order and keeps a value only when its
 * wire type is I32.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class BarnChangeCapacity : TBase
  {
    private int _BarnCapacity;
    private int _BarnWareHouseRef;

    public int BarnCapacity
    {
      get
      {
        return _BarnCapacity;
      }
      set
      {
        __isset.BarnCapacity = true;
        this._BarnCapacity = value;
      }
    }

    public int BarnWareHouseRef
    {
      get
      {
        return _BarnWareHouseRef;
      }
      set
      {
        __isset.BarnWareHouseRef = true;
        this._BarnWareHouseRef = value;
      }
    }

    /// <summary>
    /// Flags are never cleared, so once a field has been assigned or read, every later Write
    /// includes it.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool BarnCapacity;
      public bool BarnWareHouseRef;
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
          // Fields are matched by numeric ID, and an unknown ID such as 3 is skipped whole, so
          // extra fields from the sender do not break this reader.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                BarnCapacity = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                BarnWareHouseRef = ip.ReadI32();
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
        TStruct struc = new TStruct("BarnChangeCapacity");
        op.WriteStructBegin(struc);
        // One TField is reused, and each block sets Name, Type and ID before WriteFieldBegin, so
        // no values carry over from one field to the next.
        TField field = new TField();
        if (__isset.BarnCapacity)
        {
          field.Name = "BarnCapacity";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(BarnCapacity);
          op.WriteFieldEnd();
        }
        if (__isset.BarnWareHouseRef)
        {
          field.Name = "BarnWareHouseRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(BarnWareHouseRef);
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
