/*
 * Carries a sale item reference and an expiry time and converts them to and from a Thrift stream,
 * with ExpireAt sent as a 64-bit tick count. Setters flag each assigned value. Read assigns
 * matching fields through those setters, and Write emits only flagged fields, ending with a stop
 * marker.
 */
using Thrift.Protocol;

namespace QuavaRix
{

  public class AvatarLevelChanceShop : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    private int _SaleItemRef;
    private System.DateTime _ExpireAt;
    private Isset __isset;

    public AvatarLevelChanceShop()
    {
    }

    public int SaleItemRef
    {
      get
      {
        return _SaleItemRef;
      }
      set
      {
        __isset.SaleItemRef = true;
        this._SaleItemRef = value;
      }
    }

    public System.DateTime ExpireAt
    {
      get
      {
        return _ExpireAt;
      }
      set
      {
        __isset.ExpireAt = true;
        this._ExpireAt = value;
      }
    }


    public void Read (Thrift.Protocol.TProtocol ip)
    {
      ip.IncrementRecursionDepth();
      try
      {
        TField field;
        ip.ReadStructBegin();
        while (true)
        {
          field = ip.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == Thrift.Protocol.TType.I32) {
                SaleItemRef = ip.ReadI32();
              } else { 
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.I64) {
                // The I64 is taken as DateTime ticks, so it must lie between 0 and
                // DateTime.MaxValue.Ticks or the DateTime constructor throws. The result has
                // DateTimeKind.Unspecified, whatever kind the written value had.
                ExpireAt = new System.DateTime(ip.ReadI64());
              } else { 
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

    public void Write(Thrift.Protocol.TProtocol op)
    {
      op.IncrementRecursionDepth();
      try
      {
        TStruct struc = new TStruct("AvatarLevelChanceShop");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (__isset.SaleItemRef) {
          field.Name = "SaleItemRef";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(SaleItemRef);
          op.WriteFieldEnd();
        }
        if (__isset.ExpireAt) {
          field.Name = "ExpireAt";
          field.Type = Thrift.Protocol.TType.I64;
          field.ID = 2;
          op.WriteFieldBegin(field);
          // Only Ticks goes on the wire, so the DateTime kind is not carried. For example, a
          // written value of 0 reads back as DateTime.MinValue.
          op.WriteI64(ExpireAt.Ticks);
          op.WriteFieldEnd();
        }
        // The stop marker ends the field list, and Read on the receiving side keeps looping until
        // it meets that marker.
        op.WriteFieldStop();
        op.WriteStructEnd();
      }
      finally
      {
        op.DecrementRecursionDepth();
      }
    }

    private struct Isset
    {
      public bool SaleItemRef;
      public bool ExpireAt;
    }

  }

} // QuavaRix
