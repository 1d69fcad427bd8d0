/*
 * Reports a new state for one box, identified by its number; both fields are read and written as
 * I32 through a Thrift protocol. Setters flag each field, Read assigns values through them, and
 * Write sends only the flagged fields.
 */
using System;
using Thrift.Protocol;

namespace QuavaRix
{
  public class GachaChangeState : TBase
  {
    /// <summary>
    /// BoxNo is an int here, sent as I32, while GachaBox and GachaPickAck carry box numbers as a
    /// short over I16. A field 1 arriving as I16 is skipped by Read.
    /// </summary>
    private int _BoxNo;
    private GachaBoxState _BoxState;

    public int BoxNo
    {
      get
      {
        return _BoxNo;
      }
      set
      {
        __isset.BoxNo = true;
        this._BoxNo = value;
      }
    }

    public GachaBoxState BoxState
    {
      get
      {
        return _BoxState;
      }
      set
      {
        __isset.BoxState = true;
        this._BoxState = value;
      }
    }

    private Isset __isset;
    private struct Isset
    {
      public bool BoxNo;
      public bool BoxState;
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
              if (field.Type == TType.I32)
              {
                BoxNo = ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.I32)
              {
                // The value is cast without a range check, so an undefined state number is kept
                // and written back as is.
                BoxState = (GachaBoxState)ip.ReadI32();
              }
              else
              {
                TProtocolUtil.Skip(ip, field.Type);
              }
              break;
            // Any other field ID is skipped, leaving both properties untouched.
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
        TStruct struc = new TStruct("GachaChangeState");
        op.WriteStructBegin(struc);
        TField field = new TField();
        // A BoxNo of 0 is written only if the setter was called. Otherwise field 1 is absent, and
        // Read on the receiving side leaves BoxNo at 0 and unflagged.
        if (__isset.BoxNo)
        {
          field.Name = "BoxNo";
          field.Type = TType.I32;
          field.ID = 1;
          op.WriteFieldBegin(field);
          op.WriteI32(BoxNo);
          op.WriteFieldEnd();
        }
        if (__isset.BoxState)
        {
          field.Name = "BoxState";
          field.Type = TType.I32;
          field.ID = 2;
          op.WriteFieldBegin(field);
          op.WriteI32((int)BoxState);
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
