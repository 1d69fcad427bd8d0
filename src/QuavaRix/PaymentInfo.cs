/*
 * Carries a payment record as a Thrift struct: an integer reference under ID 1 and four strings
 * for market code, order ID, receipt data and signature under IDs 2 to 5. Setters flag each field
 * as assigned. Write sends PaymentRef whenever it is flagged, including 0, but sends each string
 * only when it is flagged and non-empty. Read assigns through the setters, so decoded fields
 * become flagged, and skips unknown IDs and mismatched types.
 */
namespace QuavaRix
{
  /// <summary>
  ///  決済情報 
  /// </summary>
  public class PaymentInfo : Thrift.Protocol.TBase
  {
    private int _PaymentRef;
    private string _MarketCode;
    private string _OrderId;
    private string _ReceiptData;
    private string _Signature;
    /// <summary>
    /// No constructor is declared, so a new instance starts with all flags false and writes an
    /// empty struct.
    /// </summary>
    private Isset __isset;

    /// <summary>
    ///  決済商品 
    /// </summary>
    public int PaymentRef
    {
      get
      {
        return _PaymentRef;
      }
      set
      {
        // Any assignment raises the flag, so PaymentRef = 0 is still written as I32 field 1.
        __isset.PaymentRef = true;
        this._PaymentRef = value;
      }
    }

    /// <summary>
    ///  マーケットコード 
    /// </summary>
    public string MarketCode
    {
      get
      {
        return _MarketCode;
      }
      set
      {
        // A null or empty assignment also raises the flag, but Write omits such a string and the
        // receiving side sees null.
        __isset.MarketCode = true;
        this._MarketCode = value;
      }
    }

    /// <summary>
    ///  注文トランザクションID 
    /// </summary>
    public string OrderId
    {
      get
      {
        return _OrderId;
      }
      set
      {
        __isset.OrderId = true;
        this._OrderId = value;
      }
    }

    /// <summary>
    ///  領収証データ 
    /// </summary>
    public string ReceiptData
    {
      get
      {
        return _ReceiptData;
      }
      set
      {
        __isset.ReceiptData = true;
        this._ReceiptData = value;
      }
    }

    /// <summary>
    ///  領収証データに対する署名 
    /// </summary>
    public string Signature
    {
      get
      {
        return _Signature;
      }
      set
      {
        __isset.Signature = true;
        this._Signature = value;
      }
    }

    /// <summary>
    /// Fields absent from the stream keep their current values, so an unsent string stays null on a
    /// fresh instance.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == Thrift.Protocol.TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              // IDs and wire types mirror Write: ID 1 as I32 and IDs 2 to 5 as String, and
              // anything else is skipped.
              if (field.Type == Thrift.Protocol.TType.I32) {
                PaymentRef = iprot.ReadI32();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == Thrift.Protocol.TType.String) {
                MarketCode = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 3:
              if (field.Type == Thrift.Protocol.TType.String) {
                OrderId = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 4:
              if (field.Type == Thrift.Protocol.TType.String) {
                ReceiptData = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 5:
              if (field.Type == Thrift.Protocol.TType.String) {
                Signature = iprot.ReadString();
              } else { 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      // The recursion-depth count is restored in finally, so an exception from the protocol does
      // not leave it raised.
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("PaymentInfo");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        if (__isset.PaymentRef) {
          field.Name = "PaymentRef";
          field.Type = Thrift.Protocol.TType.I32;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(PaymentRef);
          oprot.WriteFieldEnd();
        }
        // For example, MarketCode = "" with its flag set fails the IsNullOrEmpty test, so field 2
        // is left out and a reader's MarketCode stays null.
        if (!string.IsNullOrEmpty(MarketCode) && __isset.MarketCode) {
          field.Name = "MarketCode";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(MarketCode);
          oprot.WriteFieldEnd();
        }
        if (!string.IsNullOrEmpty(OrderId) && __isset.OrderId) {
          field.Name = "OrderId";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(OrderId);
          oprot.WriteFieldEnd();
        }
        // Each string is guarded on its own, so ReceiptData can be sent without Signature, and the
        // reader then holds one non-null string and one null.
        if (!string.IsNullOrEmpty(ReceiptData) && __isset.ReceiptData) {
          field.Name = "ReceiptData";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 4;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(ReceiptData);
          oprot.WriteFieldEnd();
        }
        if (!string.IsNullOrEmpty(Signature) && __isset.Signature) {
          field.Name = "Signature";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 5;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Signature);
          oprot.WriteFieldEnd();
        }
        // The Stop marker closes the struct and ends the field loop in Read.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally
      {
        oprot.DecrementRecursionDepth();
      }
    }

    private struct Isset
    {
      public bool PaymentRef;
      public bool MarketCode;
      public bool OrderId;
      public bool ReceiptData;
      public bool Signature;
    }
  }
}
