/*
 * Carries a request that names one cloth collection by a 32-bit reference sent as Thrift field 1.
 * The setter raises a flag that Write checks, so an unassigned reference is left off the wire.
 * Read assigns through the setter, so the flag shows the field arrived.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class ClothCollectionRewardCollectReq : ReqBase, TBase
  {
    private int _CollectionRef;

    public int CollectionRef
    {
      get
      {
        return _CollectionRef;
      }
      set
      {
        __isset.CollectionRef = true;
        this._CollectionRef = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool CollectionRef;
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
                // A received 0 still sets the flag, which is how it differs from a reference never
                // sent.
                CollectionRef = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // Other IDs, and a field 1 with a non-I32 type, are skipped without error.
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
        TStruct struc = new TStruct("ClothCollectionRewardCollectReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Example: a fresh instance writes only the stop marker.
        if (__isset.CollectionRef)
        {
          field.Name = "CollectionRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(CollectionRef);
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
