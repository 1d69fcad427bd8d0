/*
 * Carries one boolean, PaymentFirst, as field ID 1 of a Thrift struct. The setter marks it
 * assigned so Write sends it. An instance whose value was never assigned writes only the Stop
 * marker, and a reader then sees false, the same value as an explicitly sent false.
 */
namespace QuavaRix
{
  /// <summary>
  ///  Payment first event change state 
  /// </summary>
  public class PaymentFirstEventChangeState : Thrift.Protocol.TBase
  {
    private bool _PaymentFirst;
    private Isset __isset;

    public PaymentFirstEventChangeState()
    {
    }

    /// <summary>
    ///  決済導入促進イベント発生中フラグ 
    /// </summary>
    public bool PaymentFirst
    {
      get
      {
        return _PaymentFirst;
      }
      set
      {
        // Assigning false still raises the flag, so an explicit false is written, unlike an
        // untouched instance.
        __isset.PaymentFirst = true;
        this._PaymentFirst = value;
      }
    }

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
              // Only the Bool wire type is accepted, and any other type for ID 1 is skipped with
              // PaymentFirst unchanged.
              if (field.Type == Thrift.Protocol.TType.Bool) {
                PaymentFirst = iprot.ReadBool();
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
      oprot.IncrementRecursionDepth();
      try
      {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("PaymentFirstEventChangeState");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Unlike the string and struct fields elsewhere, a bool has no emptiness check, so the
        // flag alone decides whether it is sent.
        if (__isset.PaymentFirst) {
          field.Name = "PaymentFirst";
          field.Type = Thrift.Protocol.TType.Bool;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteBool(PaymentFirst);
          oprot.WriteFieldEnd();
        }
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
      public bool PaymentFirst;
    }
  }
}
