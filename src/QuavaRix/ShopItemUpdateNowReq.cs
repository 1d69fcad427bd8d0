/*
 * Carries two integers, CostCrystal under field ID 1 and ShopNo under field ID 2, through a Thrift
 * protocol. Values reach the wire only after their setter has run, and Read restores them through
 * those setters. A field missing from the input therefore stays at its default and remains
 * unflagged.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class ShopItemUpdateNowReq : ReqBase, TBase
  {
    private int _CostCrystal;
    private int _ShopNo;

    public int CostCrystal
    {
      get
      {
        return _CostCrystal;
      }
      set
      {
        // Assigning 0 still sets the flag, so 0 is sent explicitly instead of being dropped.
        __isset.CostCrystal = true;
        this._CostCrystal = value;
      }
    }

    public int ShopNo
    {
      get
      {
        return _ShopNo;
      }
      set
      {
        __isset.ShopNo = true;
        this._ShopNo = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool CostCrystal;
      public bool ShopNo;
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
          // ShopNo uses ID 2 in this struct but ID 1 in ShopItemRewardCollectReq, because IDs are
          // defined per struct. Reader and writer here must agree on this mapping.
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.I32)
              {
                CostCrystal = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                ShopNo = ip.ReadI32();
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
      // Incremented before writing and decremented in finally, so the protocol's depth count is
      // restored even when a write throws.
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("ShopItemUpdateNowReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.CostCrystal)
        {
          field.Name = "CostCrystal";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(CostCrystal);
          op.WriteFieldEnd();
        }
        if (__isset.ShopNo)
        {
          field.Name = "ShopNo";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(ShopNo);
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
