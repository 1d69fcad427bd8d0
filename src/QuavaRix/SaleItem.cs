/*
 * Describes one sale entry: an ID, a SaleItemCategory, a Payment amount, three integer costs and
 * an optional RewardItem cost, moved through Thrift's TProtocol. The existing comments tie Payment
 * to recharge items and the costs to chests, but the code does not check them against Category, so
 * any combination can be set, read and written. Setters flag each assignment in Isset. Read
 * decodes fields 1 to 7 through those setters, and Write emits the flagged fields in ID order.
 * CostTicket is the only nested struct and uses RewardItem's own Read and Write.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;
using QuavaRix.Blueprint;

namespace QuavaRix
{
  /// <summary>
  /// Summary: 销售项
  /// </summary>
  public class SaleItem : TBase
  {
    private int _ID;
    /// <summary>
    /// Summary: ID
    /// </summary>
    public int ID
    {
      get
      {
        return _ID;
      }
      set
      {
        // Every setter flags its field on any assignment, including 0, which is how Write tells an
        // explicit zero from a value that was never set.
        __isset.ID = true;
        this._ID = value;
      }
    }

    private SaleItemCategory _Category;
    /// <summary>
    /// Summary: 销售项目分类
    /// </summary>
    /// <seealso cref="SaleItemCategory"/>
    public SaleItemCategory Category
    {
      get
      {
        return _Category;
      }
      set
      {
        // No check ties the chosen category to which cost or payment fields are filled in.
        __isset.Category = true;
        this._Category = value;
      }
    }

    private int _Payment;
    /// <summary>
    /// Summary: 充值获得(充值类型专用)
    /// </summary>
    public int Payment
    {
      get
      {
        return _Payment;
      }
      set
      {
        __isset.Payment = true;
        this._Payment = value;
      }
    }

    private int _CostCoin;
    /// <summary>
    /// Summary: 花费铜钱(宝箱专用)
    /// </summary>
    public int CostCoin
    {
      get
      {
        return _CostCoin;
      }
      set
      {
        __isset.CostCoin = true;
        this._CostCoin = value;
      }
    }

    private int _CostCrystal;
    /// <summary>
    /// Summary: 花费水晶(宝箱专用)
    /// </summary>
    public int CostCrystal
    {
      get
      {
        return _CostCrystal;
      }
      set
      {
        __isset.CostCrystal = true;
        this._CostCrystal = value;
      }
    }

    private int _CostHeart;
    /// <summary>
    /// Summary: 花费心能(宝箱专用)
    /// </summary>
    public int CostHeart
    {
      get
      {
        return _CostHeart;
      }
      set
      {
        __isset.CostHeart = true;
        this._CostHeart = value;
      }
    }

    private RewardItem _CostTicket;
    /// <summary>
    /// Summary: 花费门票(宝箱专用)
    /// </summary>
    public RewardItem CostTicket
    {
      get
      {
        return _CostTicket;
      }
      set
      {
        // Assigning null still sets the flag; the null check in Write then keeps field 7 off the
        // wire.
        __isset.CostTicket = true;
        this._CostTicket = value;
      }
    }

    /// <summary>
    /// All flags start false, so a new SaleItem writes as an empty struct until its properties are
    /// assigned.
    /// </summary>
    private Isset __isset;

    #region Nested type: Isset

    private struct Isset
    {
      public bool ID;
      public bool Category;
      public bool Payment;
      public bool CostCoin;
      public bool CostCrystal;
      public bool CostHeart;
      public bool CostTicket;
    }

    #endregion

    public void Read(TProtocol ip)
    {
      // Paired with the decrement in finally, so a failure while reading the nested RewardItem
      // still restores the depth count.
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        // Fields may come in any order. A field missing from the input leaves the existing value
        // and flag as they were, so reading into a reused instance can mix old and new values.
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
                ID = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                // The cast accepts any 32-bit number, including ones that match no
                // SaleItemCategory member.
                Category = (SaleItemCategory)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 3:
              if (field.Type == TType.I32)
              {
                Payment = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Each cost field is decoded only when its wire type is I32; otherwise it is skipped
            // and the property keeps its earlier value.
            case 4:
              if (field.Type == TType.I32)
              {
                CostCoin = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 5:
              if (field.Type == TType.I32)
              {
                CostCrystal = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 6:
              if (field.Type == TType.I32)
              {
                CostHeart = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 7:
              // Only a Struct-typed field 7 is decoded. A new RewardItem replaces any earlier one
              // and fills itself from the stream before the outer loop goes on.
              if (field.Type == TType.Struct)
              {
                CostTicket = new RewardItem();
                CostTicket.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // Unknown IDs are skipped, so a sender with more fields than 1 to 7 still parses.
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
        TStruct struc = new TStruct("SaleItem");
        op.WriteStructBegin(struc);
        // One TField object is reused across all seven blocks; each block sets Name, Type and ID
        // before writing.
        TField field = new TField();
        if (__isset.ID)
        {
          field.Name = "ID";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ID);
          op.WriteFieldEnd();
        }
        if (__isset.Category)
        {
          field.Name = "Category";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32((int)Category);
          op.WriteFieldEnd();
        }
        if (__isset.Payment)
        {
          field.Name = "Payment";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(Payment);
          op.WriteFieldEnd();
        }
        // Costs are written independently. For example, with CostCoin = 100 and CostCrystal never
        // set, only field 4 is written, and a fresh reader leaves CostCrystal at 0 with its flag
        // clear.
        if (__isset.CostCoin)
        {
          field.Name = "CostCoin";
          field.Type = TType.I32;
          field.ID = 4;
          op.WriteFieldBegin(field);
          op.WriteI32(CostCoin);
          op.WriteFieldEnd();
        }
        if (__isset.CostCrystal)
        {
          field.Name = "CostCrystal";
          field.Type = TType.I32;
          field.ID = 5;
          op.WriteFieldBegin(field);
          op.WriteI32(CostCrystal);
          op.WriteFieldEnd();
        }
        if (__isset.CostHeart)
        {
          field.Name = "CostHeart";
          field.Type = TType.I32;
          field.ID = 6;
          op.WriteFieldBegin(field);
          op.WriteI32(CostHeart);
          op.WriteFieldEnd();
        }
        // Unlike the integer fields, the reference field needs both a non-null value and a set
        // flag before it is written.
        if (CostTicket != null && __isset.CostTicket)
        {
          field.Name = "CostTicket";
          field.Type = TType.Struct;
          field.ID = 7;
          op.WriteFieldBegin(field);
          CostTicket.Write(op);
          op.WriteFieldEnd();
        }
        // The Stop marker ends the reader's loop and must come after every field.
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
