/*
 * Wraps a single AdvertChangeState struct as field 1 so that advert changes can travel as list
 * elements, as in AdvertAbandonAck. Read allocates a new AdvertChangeState and lets it decode its
 * own fields from the same protocol; Write hands the protocol to that object between the field
 * begin and end markers. The presence flag raised by the setter gates the write.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class AdvertChangeBase : TBase
  {
    private AdvertChangeState _AdvertChangeState;

    public AdvertChangeState AdvertChangeState
    {
      get
      {
        return _AdvertChangeState;
      }
      set
      {
        __isset.AdvertChangeState = true;
        this._AdvertChangeState = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool AdvertChangeState;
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
              if (field.Type == TType.Struct)
              {
                // The new object is assigned before its Read runs, so the property and its flag
                // are set before the nested struct is decoded.
                AdvertChangeState = new AdvertChangeState();
                AdvertChangeState.Read(ip);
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
        TStruct struc = new TStruct("AdvertChangeBase");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A null state is left out even when its flag was raised by assigning null.
        if (AdvertChangeState != null && __isset.AdvertChangeState)
        {
          field.Name = "AdvertChangeState";
          field.Type = TType.Struct;
          field.ID = 1;
          op.WriteFieldBegin(field);
          AdvertChangeState.Write(op);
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
