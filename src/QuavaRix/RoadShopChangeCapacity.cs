/*
 * Holds a single Capacity value, an I16 under field ID 1, and converts it to and from a Thrift
 * struct. RoadShopChangeBase nests it as field 1.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class RoadShopChangeCapacity : TBase
  {
    /// <summary>
    /// Carried as an I16, so the range is -32768 to 32767; the class itself applies no further
    /// bounds.
    /// </summary>
    private short _Capacity;

    public short Capacity
    {
      get
      {
        return _Capacity;
      }
      set
      {
        __isset.Capacity = true;
        this._Capacity = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool Capacity;
    }

    /// <summary>
    /// Only field 1 with type I16 sets Capacity; anything else is skipped. An input lacking that
    /// field leaves Capacity at its previous value with its flag unchanged.
    /// </summary>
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
              if (field.Type == TType.I16)
              {
                Capacity = ip.ReadI16();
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
        TStruct struc = new TStruct("RoadShopChangeCapacity");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A Capacity of 0 is written only if it was assigned; an untouched instance writes just
        // the stop marker.
        if (__isset.Capacity)
        {
          field.Name = "Capacity";
          field.Type = TType.I16;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI16(Capacity);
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
