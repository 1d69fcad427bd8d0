/*
 * Carries a BoatRef int32 (field 1) and a BoxNo int16 (field 2), and moves them to and from a
 * Thrift protocol. The setters flag presence, and Read sets each field that arrives with the
 * expected type while skipping others. Write emits only flagged fields, then a Stop marker. The
 * wire layout matches BoatBoxSupplyReq field for field; only the struct name passed to
 * WriteStructBegin differs.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace QuavaRix
{
  public class BoatBoxSupplyHelpReq : ReqBase, TBase
  {
    private int _BoatRef;
    private short _BoxNo;
    private Isset __isset;

    public int BoatRef
    {
      get
      {
        return this._BoatRef;
      }
      set
      {
        this.__isset.BoatRef = true;
        this._BoatRef = value;
      }
    }

    public short BoxNo
    {
      get
      {
        return this._BoxNo;
      }
      set
      {
        this.__isset.BoxNo = true;
        this._BoxNo = value;
      }
    }

    public void Read(TProtocol iprot)
    {
      iprot.IncrementRecursionDepth();
      try
      {
        iprot.ReadStructBegin();
        while (true)
        {
          TField field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop)
            break;
          switch (field.ID)
          {
            case 1:
              // A field 1 whose wire type is not I32 is skipped. BoatRef keeps its previous value,
              // which is 0 and unflagged on a new instance.
              if (field.Type == TType.I32)
              {
                this.BoatRef = iprot.ReadI32();
                break;
              }
              TProtocolUtil.Skip(iprot, field.Type);
              break;
            case 2:
              if (field.Type == TType.I16)
              {
                this.BoxNo = iprot.ReadI16();
                break;
              }
              TProtocolUtil.Skip(iprot, field.Type);
              break;
            default:
              TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          // Runs after both the read and the skip paths, so framing stays consistent whichever
          // branch was taken.
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    public void Write(TProtocol oprot)
    {
      oprot.IncrementRecursionDepth();
      try
      {
        TStruct tstruct = new TStruct(nameof (BoatBoxSupplyHelpReq));
        oprot.WriteStructBegin(tstruct);
        // Presence, not value, decides output: a BoxNo explicitly set to 0 is written, while one
        // never set is omitted.
        if (this.__isset.BoatRef)
        {
          TField field = new TField();
          field.Name = "BoatRef";
          field.Type = TType.I32;
          field.ID = (short) 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteI32(this.BoatRef);
          oprot.WriteFieldEnd();
        }
        if (this.__isset.BoxNo)
        {
          TField field = new TField();
          field.Name = "BoxNo";
          field.Type = TType.I16;
          field.ID = (short) 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteI16(this.BoxNo);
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
      public bool BoatRef;
      public bool BoxNo;
    }
  }
}
