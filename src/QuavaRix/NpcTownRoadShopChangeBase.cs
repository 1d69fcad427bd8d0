/*
 * Wraps one optional NpcTownRoadShopChangeItemSellingState for Thrift transport. When field 1
 * arrives as a struct, Read creates a fresh nested object and lets it read its own fields. Write
 * hands the nested object the same protocol, so its depth accounting nests inside this one's. The
 * field is written only when it was assigned through the setter and is non-null.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class NpcTownRoadShopChangeBase : TBase
  {
    private NpcTownRoadShopChangeItemSellingState _NpcTownRoadShopChangeItemSellingState;

    public NpcTownRoadShopChangeItemSellingState NpcTownRoadShopChangeItemSellingState
    {
      get
      {
        return _NpcTownRoadShopChangeItemSellingState;
      }
      set
      {
        __isset.NpcTownRoadShopChangeItemSellingState = true;
        this._NpcTownRoadShopChangeItemSellingState = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool NpcTownRoadShopChangeItemSellingState;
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
              // Each occurrence builds a new instance, so a nested object from an earlier Read on
              // this instance is replaced, not merged.
              if (field.Type == TType.Struct)
              {
                NpcTownRoadShopChangeItemSellingState = new NpcTownRoadShopChangeItemSellingState();
                NpcTownRoadShopChangeItemSellingState.Read(ip);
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
      // Incremented before the nested Write, so depth grows by one for each struct level; the
      // finally restores it even if writing throws.
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("NpcTownRoadShopChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (NpcTownRoadShopChangeItemSellingState != null && __isset.NpcTownRoadShopChangeItemSellingState)
        {
          field.Name = "NpcTownRoadShopChangeItemSellingState";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          NpcTownRoadShopChangeItemSellingState.Write(op);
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
