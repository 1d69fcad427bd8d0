/*
 * Wraps a single PaymentFirstEventChangeState under field ID 1 of a Thrift struct and hands the
 * inner fields to that type's own Read and Write. The setter flags the field as assigned, and
 * Write emits it only when it is flagged and non-null. Read builds a new inner object whenever ID
 * 1 arrives with struct type.
 */
namespace QuavaRix
{
  public class PaymentFirstEventChangeBase : Thrift.Protocol.TBase
  {
    private PaymentFirstEventChangeState _PaymentFirstEventChangeState;
    private Isset __isset;

    public PaymentFirstEventChangeBase() {
    }

    public PaymentFirstEventChangeState PaymentFirstEventChangeState
    {
      get
      {
        return _PaymentFirstEventChangeState;
      }
      set
      {
        // Assigning null still raises the flag, and the null test in Write keeps the field out.
        __isset.PaymentFirstEventChangeState = true;
        this._PaymentFirstEventChangeState = value;
      }
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      // The depth count rises here and again inside the nested Read, and the finally block
      // restores it even when decoding throws.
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
              // A non-struct ID 1 is skipped, leaving any earlier state object in place.
              if (field.Type == Thrift.Protocol.TType.Struct) {
                PaymentFirstEventChangeState = new PaymentFirstEventChangeState();
                PaymentFirstEventChangeState.Read(iprot);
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("PaymentFirstEventChangeBase");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Both conditions are required, because the flag alone would call Write on a null
        // reference.
        if (PaymentFirstEventChangeState != null && __isset.PaymentFirstEventChangeState) {
          field.Name = "PaymentFirstEventChangeState";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          PaymentFirstEventChangeState.Write(oprot);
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
      public bool PaymentFirstEventChangeState;
    }
  }
}
