/*
 * Carries a PaymentInfo struct and an integer SaleItemRef, and converts them to and from a Thrift
 * protocol stream. Each property setter raises a matching flag in the private Isset struct. Read
 * assigns through those setters, so fields found on the wire become flagged. Write emits only
 * flagged fields, so which fields are present survives a read-then-write round trip.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class SaleItemPaymentCollectReq : ReqBase, TBase
  {
    private PaymentInfo _PaymentInfo;
    private int _SaleItemRef;

    public PaymentInfo PaymentInfo
    {
      get
      {
        return _PaymentInfo;
      }
      set
      {
        // Setting the property flags it even when the value is null, but Write still leaves out a
        // null PaymentInfo because it also checks for null.
        __isset.PaymentInfo = true;
        this._PaymentInfo = value;
      }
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

    private Isset __isset;
    private struct Isset
    {
      public bool PaymentInfo;
      public bool SaleItemRef;
    }

    public void Read(TProtocol ip)
    {
      // Counts nesting depth on the protocol. The finally block undoes the count, so it stays
      // balanced even when reading throws.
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
              // A field with ID 1 but a different wire type is skipped, and PaymentInfo keeps
              // whatever it held before instead of the read failing.
              if (field.Type == TType.Struct)
              {
                PaymentInfo = new PaymentInfo();
                PaymentInfo.Read(ip);
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                SaleItemRef = ip.ReadI32();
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
        TStruct struc = new TStruct("SaleItemPaymentCollectReq");
        op.WriteStructBegin(struc);
        TField field = new TField();
        if (PaymentInfo != null && __isset.PaymentInfo)
        {
          field.Name = "PaymentInfo";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          PaymentInfo.Write(op);
          op.WriteFieldEnd();
        }
        // SaleItemRef is a value type, so only its flag decides whether it is written: an assigned
        // 0 is written, and an unassigned value never is.
        if (__isset.SaleItemRef)
        {
          field.Name = "SaleItemRef";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32(SaleItemRef);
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
