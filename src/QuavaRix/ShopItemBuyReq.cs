/*
 * Holds three 32-bit integers in fields 1 to 3 and converts them to and from a Thrift protocol.
 * Setters flag each field, and Read assigns matching fields through those setters until the stop
 * marker. Write emits only flagged fields, so an unassigned value is absent on the wire rather
 * than sent as zero.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class ShopItemBuyReq : ReqBase, TBase
  {
    private int _ItemRef;
    private int _ShopNo;
    private int _SlotNo;

    public int ItemRef
    {
      get
      {
        return _ItemRef;
      }
      set
      {
        __isset.ItemRef = true;
        this._ItemRef = value;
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

    public int SlotNo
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
    /// Because the fields are ints, the flag is the only record of whether a value was given;
    /// ItemRef left at 0 and ItemRef assigned 0 look the same through the getter but differ in the
    /// output.
    /// </summary>
    private Isset __isset;
    private struct Isset
    {
      public bool ItemRef;
      public bool ShopNo;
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
            case 1:
              // Both ID and wire type must match; an ID 1 arriving as, say, I64 is skipped and
              // ItemRef stays unassigned.
              if (field.Type == TType.I32)
              {
                ItemRef = ip.ReadI32();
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
            case 3:
              if (field.Type == TType.I32)
              {
                SlotNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            default:
              // Unknown IDs are skipped, so extra fields from a sender do not stop the read.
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
        TStruct struc = new TStruct("ShopItemBuyReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // Fields are written in ID order 1, 2, 3; with ItemRef 5, ShopNo 2 and SlotNo unset, the
        // struct holds fields 1 and 2 followed by the stop marker.
        if (__isset.ItemRef)
        {
          field.Name = "ItemRef";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(ItemRef);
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
        if (__isset.SlotNo)
        {
          field.Name = "SlotNo";
          field.Type = TType.I32;
          field.ID = 3;
          op.WriteFieldBegin(field);
          op.WriteI32(SlotNo);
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
